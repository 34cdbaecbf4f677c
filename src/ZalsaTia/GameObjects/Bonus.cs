/*
 * Reads and writes one bonus record in game memory: a type byte at TimingOffsets.TimeO and an
 * amount at TimingOffsets.TimeN. The amount passes through CurrencyConverter in both directions,
 * so callers work in the currency in use while memory keeps the game's own.
 */
using ZalsaTia.Converters;
using System;

namespace ZalsaTia.GameObjects
{
    internal class Bonus : BaseObject
    {
        public Bonus(int memoryAddress) : base(memoryAddress)
        {

        }

        public BonusType Type
        {
            get
            {
                return (BonusType)ProcessMemory.ReadByte(this.MemoryAddress + TimingOffsets.TimeO);
            }

            set
            {
                // The enum is cast to one byte, so only type values 0–255 can be stored.
                ProcessMemory.WriteByte((byte)value, this.MemoryAddress + TimingOffsets.TimeO);
            }
        }

        public Int32 Value
        {
            get
            {
                return CurrencyConverter.ConvertToUsedCurrency(ProcessMemory.ReadInt32(this.MemoryAddress + TimingOffsets.TimeN), false);
            }

            set
            {
                ProcessMemory.WriteInt32(CurrencyConverter.ConvertToGameCurrency(value, false), this.MemoryAddress + TimingOffsets.TimeN);
            }
        }
    }
}
