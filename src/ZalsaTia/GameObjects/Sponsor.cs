/*
 * Wraps a sponsorship record in game memory, reading and writing its type, end date and value live
 * at LayoutSizes offsets from MemoryAddress, with the value converted between game and displayed
 * currency in each direction.
 */
using System;

namespace ZalsaTia.GameObjects
{
    internal class Sponsor : BaseObject
    {
        public Sponsor(int memoryAddress) : base(memoryAddress)
        {
        }

        /// <summary>
        /// Sponsor Type
        /// </summary>
        public SponsorType Type
        {
            get => (SponsorType)ProcessMemory.ReadByte(MemoryAddress + LayoutSizes.TrailerSize);
            set => ProcessMemory.WriteByte((byte)value, MemoryAddress + LayoutSizes.TrailerSize);
        }

        /// <summary>
        /// Sponsor EndDate
        /// </summary>
        public virtual DateTime EndDate
        {
            get => ProcessMemory.ReadDate(MemoryAddress + LayoutSizes.FooterSize);
            set => ProcessMemory.WriteDate(value, MemoryAddress + LayoutSizes.FooterSize);
        }

        /// <summary>
        /// Sponsor TotalValue
        /// </summary>
        public int Value
        {
            // Amounts are held in game currency; reading converts them to the displayed currency,
            // writing converts back, and both directions pass the same false flag.
            get => Converters.CurrencyConverter.ConvertToUsedCurrency(ProcessMemory.ReadInt32(MemoryAddress + LayoutSizes.HeaderSize), false);
            set => ProcessMemory.WriteInt32(Converters.CurrencyConverter.ConvertToGameCurrency(value, false), MemoryAddress + LayoutSizes.HeaderSize);
        }

    }
}
