/*
 * Fourteen signed-byte tactical values, read from and written to memory directly. Each property
 * reads MemoryAddress plus its own OffsetTable3 slot with ProcessMemory.ReadSByte on every get,
 * and writes with WriteSByte on every set, so nothing is cached. The constructor only passes the
 * address on to BaseObject.
 */
namespace ZalsaTia.GameObjects
{
    internal class CoachTacticalAttributes : BaseObject
    {
        public CoachTacticalAttributes(int memoryAddress) : base(memoryAddress) { }

        /// <summary>
        /// The setter passes the value before the address, the reverse of the getter's argument
        /// order. An sbyte holds -128 to 127, and an unchecked cast of 200 gives -56.
        /// </summary>
        public sbyte Attacking { get => ProcessMemory.ReadSByte(MemoryAddress + OffsetTable3.Slot11); set => ProcessMemory.WriteSByte(value, MemoryAddress + OffsetTable3.Slot11); }
        public sbyte Depth { get => ProcessMemory.ReadSByte(MemoryAddress + OffsetTable3.Slot31); set => ProcessMemory.WriteSByte(value, MemoryAddress + OffsetTable3.Slot31); }
        public sbyte Directness { get => ProcessMemory.ReadSByte(MemoryAddress + OffsetTable3.Slot33); set => ProcessMemory.WriteSByte(value, MemoryAddress + OffsetTable3.Slot33); }
        public sbyte Flamboyancy { get => ProcessMemory.ReadSByte(MemoryAddress + OffsetTable3.Slot34); set => ProcessMemory.WriteSByte(value, MemoryAddress + OffsetTable3.Slot34); }
        public sbyte Flexibility { get => ProcessMemory.ReadSByte(MemoryAddress + OffsetTable3.Slot35); set => ProcessMemory.WriteSByte(value, MemoryAddress + OffsetTable3.Slot35); }
        public sbyte FreeRoles { get => ProcessMemory.ReadSByte(MemoryAddress + OffsetTable3.Slot36); set => ProcessMemory.WriteSByte(value, MemoryAddress + OffsetTable3.Slot36); }
        /// <summary>
        /// Slot numbers do not follow declaration order; Marking's Slot26 falls between Attacking's
        /// Slot11 and Depth's Slot31. Each slot must stay paired with its own property.
        /// </summary>
        public sbyte Marking { get => ProcessMemory.ReadSByte(MemoryAddress + OffsetTable3.Slot26); set => ProcessMemory.WriteSByte(value, MemoryAddress + OffsetTable3.Slot26); }
        public sbyte OffSide { get => ProcessMemory.ReadSByte(MemoryAddress + OffsetTable3.Slot45); set => ProcessMemory.WriteSByte(value, MemoryAddress + OffsetTable3.Slot45); }
        public sbyte Pressing { get => ProcessMemory.ReadSByte(MemoryAddress + OffsetTable3.Slot48); set => ProcessMemory.WriteSByte(value, MemoryAddress + OffsetTable3.Slot48); }
        public sbyte SittingBack { get => ProcessMemory.ReadSByte(MemoryAddress + OffsetTable3.Slot50); set => ProcessMemory.WriteSByte(value, MemoryAddress + OffsetTable3.Slot50); }
        public sbyte Tempo { get => ProcessMemory.ReadSByte(MemoryAddress + OffsetTable3.Slot53); set => ProcessMemory.WriteSByte(value, MemoryAddress + OffsetTable3.Slot53); }
        public sbyte UseOfPlaymaker { get => ProcessMemory.ReadSByte(MemoryAddress + OffsetTable3.Slot54); set => ProcessMemory.WriteSByte(value, MemoryAddress + OffsetTable3.Slot54); }
        public sbyte UseOfSubstitutions { get => ProcessMemory.ReadSByte(MemoryAddress + OffsetTable3.Slot55); set => ProcessMemory.WriteSByte(value, MemoryAddress + OffsetTable3.Slot55); }
        public sbyte Width { get => ProcessMemory.ReadSByte(MemoryAddress + OffsetTable3.Slot56); set => ProcessMemory.WriteSByte(value, MemoryAddress + OffsetTable3.Slot56); }
    }
}
