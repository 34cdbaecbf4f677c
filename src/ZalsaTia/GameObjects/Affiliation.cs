using System;

namespace ZalsaTia.GameObjects
{
    /// <summary>
    /// Affiliation
    /// </summary>
    class Affiliation : BaseObject
    {
        /// <summary>
        ///Initializes a new instance of the <see cref="Affiliation"/> class.
        /// </summary>        
        public Affiliation(Int32 memoryAddress) : base(memoryAddress) { }

        /// <summary>
        /// Gets or sets the parent club address.
        /// </summary>
        /// <value>
        /// The parent club address.
        /// </value>
        public Int32 ParentClubAddress
        {
            get
            {
                // Both club fields hold raw addresses of Club objects. ParentClub and FeederClub
                // wrap and unwrap them.
                return ProcessMemory.ReadInt32(MemoryAddress + ObjectOffsets.BaseOffset);
            }
            set
            {
                ProcessMemory.WriteInt32(value, MemoryAddress + ObjectOffsets.BaseOffset);
            }
        }

        /// <summary>
        /// Gets or sets the feeder club address.
        /// </summary>
        /// <value>
        /// The feeder club address.
        /// </value>
        public Int32 FeederClubAddress
        {
            get
            {
                return ProcessMemory.ReadInt32(MemoryAddress + ObjectOffsets.SecondOffset);
            }
            set
            {
                ProcessMemory.WriteInt32(value, MemoryAddress + ObjectOffsets.SecondOffset);
            }
        }

        /// <summary>
        /// Gets or sets the parent club.
        /// </summary>
        /// <value>
        /// The parent club.
        /// </value>
        public Club ParentClub
        {
            get
            {
                // Each read makes a new wrapper, so two reads give separate objects over the same
                // address.
                return new Club(this.ParentClubAddress);
            }
            set
            {
                // value must not be null; only its address is stored.
                ParentClubAddress = value.MemoryAddress;
            }
        }

        /// <summary>
        /// Gets or sets the feeder club.
        /// </summary>
        /// <value>
        /// The feeder club.
        /// </value>
        public Club FeederClub
        {
            get
            {
                return new Club(this.FeederClubAddress);
            }
            set
            {
                FeederClubAddress = value.MemoryAddress;
            }
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public AffiliationType Type
        {
            get
            {
                // Type is stored as one byte, so enum values above 255 lose their high bits when
                // written.
                return (AffiliationType)ProcessMemory.ReadByte(MemoryAddress + ObjectOffsets.SeventhOffset);
            }
            set
            {
                ProcessMemory.WriteByte((Byte)value, MemoryAddress + ObjectOffsets.SeventhOffset);
            }
        }

        /// <summary>
        /// Gets or sets the get benefits.
        /// </summary>
        /// <value>
        /// The get benefits.
        /// </value>
        public Int32 GetBenefits
        {
            get
            {
                return ProcessMemory.ReadInt32(MemoryAddress + ObjectOffsets.FourthOffset);
            }
            set
            {
                ProcessMemory.WriteInt32(value, MemoryAddress + ObjectOffsets.FourthOffset);
            }
        }

        /// <summary>
        /// Gets or sets the start date.
        /// </summary>
        /// <value>
        /// The start date.
        /// </value>
        public DateTime StartDate
        {
            get
            {
                return ProcessMemory.ReadDate(MemoryAddress + ObjectOffsets.FifthOffset);
            }
            set
            {
                ProcessMemory.WriteDate(value, MemoryAddress + ObjectOffsets.FifthOffset);
            }
        }

        /// <summary>
        /// Gets or sets the annual payment.
        /// </summary>
        /// <value>
        /// The annual payment.
        /// </value>
        public Int32 AnnualPayment
        {
            get
            {
                // The game keeps the amount in its own currency. Both getter and setter convert,
                // so callers work in the currency in use.
                return ZalsaTia.Converters.CurrencyConverter.ConvertToUsedCurrency(ProcessMemory.ReadInt32(MemoryAddress + ObjectOffsets.ThirdOffset), false);
            }
            set
            {
                ProcessMemory.WriteInt32(ZalsaTia.Converters.CurrencyConverter.ConvertToGameCurrency(value, false), MemoryAddress + ObjectOffsets.ThirdOffset);
            }
        }
    }
}
