/*
 * Gives access to one unhappiness record in the game's process memory. Each property reads or
 * writes its field at MemoryAddress plus a SizeLimits offset on every get and set, so nothing is
 * cached and every read shows the current memory. The record holds two dates, an int reason and a
 * one-byte type.
 */
using System;

namespace ZalsaTia.GameObjects
{
    internal class PlayerUnhappiness : BaseObject
    {
        public PlayerUnhappiness(int memoryAddress) : base(memoryAddress)
        {
        }

        #region Fields

        public virtual DateTime InitDate
        {
            get { return ProcessMemory.ReadDate(MemoryAddress + SizeLimits.SmallStep); }
            set { ProcessMemory.WriteDate(value, MemoryAddress + SizeLimits.SmallStep); }
        }

        public virtual DateTime EndDate
        {
            get { return ProcessMemory.ReadDate(MemoryAddress + SizeLimits.MediumStep); }
            set { ProcessMemory.WriteDate(value, MemoryAddress + SizeLimits.MediumStep); }
        }

        /// <summary>
        /// The raw int at this offset, returned without interpretation.
        /// </summary>
        public int Reason
        {
            get { return ProcessMemory.ReadInt32(MemoryAddress + SizeLimits.LargeStep); }
            set { ProcessMemory.WriteInt32(value, MemoryAddress + SizeLimits.LargeStep); }
        }

        /// <summary>
        /// Stored as a single signed byte. Any byte value is cast straight to the enum, even if no
        /// named member matches it. On write, the (sbyte) cast keeps only the low byte in the
        /// default unchecked context.
        /// </summary>
        public UnhappinessType Type
        {
            get { return (UnhappinessType) ProcessMemory.ReadSByte(MemoryAddress + SizeLimits.MaxStep); }
            set { ProcessMemory.WriteSByte((sbyte) value, MemoryAddress + SizeLimits.MaxStep); }
        }
#endregion
    }
}
