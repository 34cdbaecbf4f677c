/*
 * Wraps a club's finance record in the game's memory. Most money fields are 32-bit values at
 * OffsetTable2 offsets, passed through CurrencyConverter on each read and write. Balance goes
 * through a FinanceValueAccessor bound to this instance instead. IsValid compares the record's
 * leading int with a value from the active game version. Dates, ticket prices and other fields are
 * plain reads and writes at their offsets, so every property shows the live game state.
 */
using System;
using ZalsaTia;

namespace ZalsaTia.GameObjects
{
    using ZalsaTia.Converters;

    class Finances : BaseObject
    {
        /// <summary>
        /// Created in the constructor and bound to this object; Balance uses it for reading and
        /// writing, so it is set before any property is used.
        /// </summary>
        private FinanceValueAccessor tmp = null;
        public Finances(Int32 memoryAddress) : base(memoryAddress) { tmp = new FinanceValueAccessor(this); }
        /// <summary>
        /// Reads the club pointer at +8 and wraps it in a new Club on every call.
        /// </summary>
        public Club Club { get { return new Club(ProcessMemory.ReadInt32(MemoryAddress + 8)); } }
        public bool IsValid
        {
            get
            {
                // Valid when the leading int equals the version's MinPossibleValue. A
                // MinPossibleValue of -1 switches the check off, so every record passes.
                var _test = ProcessMemory.ReadInt32(MemoryAddress);
                if (_test == GameSession2.GetInstance().GetSource().GetVersion().MinPossibleValue || GameSession2.GetInstance().GetSource().GetVersion().MinPossibleValue == -1)
                    return true;
                return false;
            }
        }
		
		public Int32 Balance
        {
            get
            {
                return tmp.ReadUsedCurrency();
            }
            set
            {
                 tmp.WriteCurrency(value);
            }
        }

        [InternationalizedName("TransferBudgetRemain")]
        public Int32 RemainingTransferBudget { get { return CurrencyConverter.ConvertToUsedCurrency(ProcessMemory.ReadInt32(MemoryAddress + OffsetTable2.offsetByte6), false); } set { ProcessMemory.WriteInt32(CurrencyConverter.ConvertToGameCurrency(value, false), MemoryAddress + OffsetTable2.offsetByte6); } }

        [InternationalizedName("TransferBudgetSeason")]
        public Int32 SeasonTransferBudget { get { return CurrencyConverter.ConvertToUsedCurrency(ProcessMemory.ReadInt32(MemoryAddress + OffsetTable2.offsetByte7), false); } set { ProcessMemory.WriteInt32(CurrencyConverter.ConvertToGameCurrency(value, false), MemoryAddress + OffsetTable2.offsetByte7); } }

        [InternationalizedName("PercentageAvaiable")]
        public SByte TransferRevenueMadeAvailable { get { return ProcessMemory.ReadSByte(MemoryAddress + OffsetTable2.offsetByte8); } set { ProcessMemory.WriteSByte(value, MemoryAddress + OffsetTable2.offsetByte8); } }

        public Int32 WageBudget { get { return CurrencyConverter.ConvertToUsedCurrency(ProcessMemory.ReadInt32(MemoryAddress + OffsetTable2.offsetShort1), false); } set { ProcessMemory.WriteInt32(CurrencyConverter.ConvertToGameCurrency(value, false), MemoryAddress + OffsetTable2.offsetShort1); } }
        /// <summary>
        /// Read-only; the used wage total is only reported.
        /// </summary>
        public Int32 WageBudgetUsed { get { return CurrencyConverter.ConvertToUsedCurrency(ProcessMemory.ReadInt32(MemoryAddress + OffsetTable2.offsetShort3), false); } }
        public Int32 MaxWage { get { return CurrencyConverter.ConvertToUsedCurrency(ProcessMemory.ReadInt32(MemoryAddress + OffsetTable2.offsetShort10), true); } set { ProcessMemory.WriteInt32(CurrencyConverter.ConvertToGameCurrency(value, true), MemoryAddress + OffsetTable2.offsetShort10); } }

        public virtual Byte SugarDaddy { get { var sd = ProcessMemory.ReadByte(MemoryAddress + OffsetTable2.offsetByte4); return sd; } set { ProcessMemory.WriteByte(value, MemoryAddress + OffsetTable2.offsetByte4); } }

        [InternationalizedName("TransfersEmbargo/StartDate")]
        public virtual DateTime EmbargoStartDate { get { return ProcessMemory.ReadDate(MemoryAddress + OffsetTable2.offsetByte2); } set { ProcessMemory.WriteDate(value, MemoryAddress + OffsetTable2.offsetByte2); } }
        [InternationalizedName("TransfersEmbargo/EndDate")]
        public virtual DateTime EmbargoEndDate { get { return ProcessMemory.ReadDate(MemoryAddress + OffsetTable2.offsetByte3); } set { ProcessMemory.WriteDate(value, MemoryAddress + OffsetTable2.offsetByte3); } }
        [InternationalizedName("TransfersEmbargo.AppealDate")]
        public virtual DateTime EmbargoAppealDate { get { return ProcessMemory.ReadDate(MemoryAddress + OffsetTable2.offsetShort6); } set { ProcessMemory.WriteDate(value, MemoryAddress + OffsetTable2.offsetShort6); } }
        /// <summary>
        /// The two ticket prices and the yearly stadium rental are stored and returned raw, without
        /// CurrencyConverter, unlike the budget fields above.
        /// </summary>
        public virtual Single AverageMatchTicketPrice { get { return ProcessMemory.ReadSingle(MemoryAddress + OffsetTable2.offsetShort7); } set { ProcessMemory.WriteSingle(value, MemoryAddress + OffsetTable2.offsetShort7); } }
        public virtual Single AverageSeasonTicketPrice { get { return ProcessMemory.ReadSingle(MemoryAddress + OffsetTable2.offsetShort8); } set { ProcessMemory.WriteSingle(value, MemoryAddress + OffsetTable2.offsetShort8); } }
        public virtual Int32 StadiumRentalPerYear { get { return ProcessMemory.ReadInt32(MemoryAddress + OffsetTable2.offsetShort9); } set { ProcessMemory.WriteInt32(value, MemoryAddress + OffsetTable2.offsetShort9); } }
        /// <summary>
        /// An offset below zero means the field is not available for this version. The getter then
        /// returns 0 and the setter writes nothing.
        /// </summary>
        public virtual Byte CorporateFacilities { get { if (OffsetTable2.offsetShort5 > -1) return ProcessMemory.ReadByte(MemoryAddress + OffsetTable2.offsetShort5); return 0; } set { if (OffsetTable2.offsetShort5 > -1) ProcessMemory.WriteByte(value, MemoryAddress + OffsetTable2.offsetShort5); } }

        /// <summary>
        /// Returns the same leading int that IsValid compares with the version value.
        /// </summary>
        public Int32 getFlag()
        {
            var _flag = ProcessMemory.ReadInt32(MemoryAddress);
            return _flag;
        }
    }
}
