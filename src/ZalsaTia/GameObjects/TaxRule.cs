/*
 * Wraps one tax rule record in another process's memory. Each field sits at a ScreenLayout offset
 * from the base address: lower and upper bounds and a cap as currency amounts, a year, a tax type
 * byte, a person type byte and a float rate. The three currency fields are converted through
 * CurrencyConverter on every read and write, between the stored game amount and the currency shown
 * to users. TimeFrame and DivisionLevel are ordinary in-object values with no memory behind them.
 */
namespace ZalsaTia.GameObjects
{
    using ZalsaTia.Converters;
    using System.Collections.Generic;



    internal class TaxRule : BaseObject
    {
        public TaxRule(int memoryAddress) : base(memoryAddress) { }
        public static List<KeyValuePair<TaxType, string>> TaxTypesList
        {
            get
            {
                List<KeyValuePair<TaxType, string>> list = new List<KeyValuePair<TaxType, string>>();
                var types = System.Enum.GetValues(typeof(TaxType));
                foreach (var item in types)
                {
                    item.ToString();
                }
                return list;
            }
        }

        public static List<KeyValuePair<TaxPersonType, string>> TaxPersonTypesList
        {
            get
            {
                List<KeyValuePair<TaxPersonType, string>> list = new List<KeyValuePair<TaxPersonType, string>>();
                var types = System.Enum.GetValues(typeof(TaxPersonType));
                foreach (var item in types)
                {
                    item.ToString();
                }
                return list;
            }
        }



        /// <summary>
        /// Read converts the stored 32-bit game amount to the displayed currency, and write
        /// converts back. Both directions pass the same false flag, as do the other two amounts.
        /// </summary>
        public int LowerAmount
        {
            get
            {
                return CurrencyConverter.ConvertToUsedCurrency(ProcessMemory.ReadInt32(MemoryAddress + ScreenLayout.originX), false);
            }
            set
            {
                ProcessMemory.WriteInt32(CurrencyConverter.ConvertToGameCurrency(value, false), MemoryAddress + ScreenLayout.originX);
            }
        }

        public int UpperAmount
        {
            get
            {
                return CurrencyConverter.ConvertToUsedCurrency(ProcessMemory.ReadInt32(MemoryAddress + ScreenLayout.originY), false);
            }
            set
            {
                ProcessMemory.WriteInt32(CurrencyConverter.ConvertToGameCurrency(value, false), MemoryAddress + ScreenLayout.originY);
            }
        }

        public int CappedAmount
        {
            get
            {
                return CurrencyConverter.ConvertToUsedCurrency(ProcessMemory.ReadInt32(MemoryAddress + ScreenLayout.cellWidth), false);
            }
            set
            {
                ProcessMemory.WriteInt32(CurrencyConverter.ConvertToGameCurrency(value, false), MemoryAddress + ScreenLayout.cellWidth);
            }
        }

        /// <summary>
        /// Year is a raw 16-bit value with no conversion.
        /// </summary>
        public short Year
        {
            get
            {
                return ProcessMemory.ReadInt16(MemoryAddress + ScreenLayout.cellHeight);
            }
            set
            {
                ProcessMemory.WriteInt16(value, MemoryAddress + ScreenLayout.cellHeight);
            }
        }

        public TaxType Type
        {
            get
            {
                // The byte is cast straight to TaxType, so a byte that matches no enum member
                // still gives a TaxType value rather than an error.
                return (TaxType)ProcessMemory.ReadByte(MemoryAddress + ScreenLayout.marginLeft);
            }
            set
            {
                ProcessMemory.WriteByte((byte)value, MemoryAddress + ScreenLayout.marginLeft);
            }
        }

        public TaxPersonType PersonType
        {
            get
            {
                // Same as Type: a plain cast on read, and on write the (byte) cast keeps only the
                // low byte of the enum value.
                return (TaxPersonType)ProcessMemory.ReadByte(MemoryAddress + ScreenLayout.marginTop);
            }
            set
            {
                ProcessMemory.WriteByte((byte)value, MemoryAddress + ScreenLayout.marginTop);
            }
        }

        /// <summary>
        /// The rate is a 32-bit float, read and written unscaled.
        /// </summary>
        public float Percentage
        {
            get
            {
                return ProcessMemory.ReadSingle(MemoryAddress + ScreenLayout.padding);
            }
            set
            {
                ProcessMemory.WriteSingle(value, MemoryAddress + ScreenLayout.padding);
            }
        }

        /// <summary>
        /// TimeFrame and DivisionLevel are never read from or written to process memory, so a new
        /// TaxRule starts both at 0.
        /// </summary>
        public int TimeFrame { get; set; }
        public int DivisionLevel { get; set; }
    }
}
