/*
 * Wraps a contract record in the game's memory and maps its fields to read/write properties. Money
 * passes through CurrencyConverter and dates through ProcessMemory. Unhappiness entries, clauses
 * and bonuses are each reached through a pointer field whose record count ProcessMemory derives,
 * and fresh wrapper lists are built on every access. The named bonus properties search that bonus
 * list. ContractClassType guesses the contract kind by comparing the record's leading int with
 * nearby memory. AddNewClausule fills the next spare clause slot, copying the flag of an existing
 * clause.
 */
using System.Collections.Generic;
using System;
using ZalsaTia.Converters;

namespace ZalsaTia.GameObjects
{
    class Contract : BaseObject
    {
        public Contract(Int32 memoryAddress) : base(memoryAddress) { }
        /// <summary>
        /// Only -1 marks a missing contract; zero and every other address count as present.
        /// </summary>
        public bool IsNull { get { if (MemoryAddress == -1) return true; return false; } }
        [ShowInGUI(false)]
        public Int32 TeamPointer { get { return ProcessMemory.ReadInt32(MemoryAddress + TimingOffsets.TimeB); } set { ProcessMemory.WriteInt32WithEndian(value, MemoryAddress + TimingOffsets.TimeB, false); } }
        [ShowInGUI(false)]
        public Int32 PersonPointer { get { return ProcessMemory.ReadInt32(MemoryAddress + TimingOffsets.TimeA); } set { ProcessMemory.WriteInt32WithEndian(value, MemoryAddress + TimingOffsets.TimeA, false); } }
        /// <summary>
        /// Builds a new Team from the stored pointer on each call and returns that team's club.
        /// </summary>
        public AbstractClub Club { get { var team = new Team(TeamPointer); return team.Club; } }
        /// <summary>
        /// Recomputed from the expiry date and the current game date on every read; assigning it
        /// has no effect.
        /// </summary>
        public Int32 MonthsLeft { get { return DateTimeExtensions.MonthsBetween(this.ContractExpiryDate, GameSession2.GetGameDate()); } set { } }
        public DateTime ContractExpiryDate { get { return ProcessMemory.ReadDate(MemoryAddress + TimingOffsets.TimeE); } set { ProcessMemory.WriteDate(value, MemoryAddress + TimingOffsets.TimeE); } }
        public DateTime ContractStarted { get { return ProcessMemory.ReadDate(MemoryAddress + TimingOffsets.TimeD); } set { ProcessMemory.WriteDate(value, MemoryAddress + TimingOffsets.TimeD); } }
        public int AppearanceBonus
        {
            get
            {
                // Returns 0 when no bonus of this type exists. The setter changes an existing
                // entry only and cannot create one.
                var firstOrDefault = this.Bonus.Find(p => p.Type == BonusType.AppearanceFee);
                if (firstOrDefault != null) return firstOrDefault.Value;
                return 0;
            }
            set
            {
                var firstOrDefault = this.Bonus.Find(p => p.Type == BonusType.AppearanceFee);
                if (firstOrDefault != null) firstOrDefault.Value = value;
            }
        }
        public int GoalBonus
        {
            get
            {
                Bonus firstOrDefault = this.Bonus.Find(p => p.Type == BonusType.GoalBonus);
                if (firstOrDefault != null) return firstOrDefault.Value;
                return 0;
            }
            set
            {
                Bonus firstOrDefault = this.Bonus.Find(p => p.Type == BonusType.GoalBonus);
                if (firstOrDefault != null) firstOrDefault.Value = value;
            }
        }
        public int CleanSheetBonus
        {
            get
            {
                Bonus firstOrDefault = this.Bonus.Find(p => p.Type == BonusType.CleanSheetBonus);
                if (firstOrDefault != null) return firstOrDefault.Value;
                return 0;
            }
            set
            {
                Bonus firstOrDefault = this.Bonus.Find(p => p.Type == BonusType.CleanSheetBonus);
                if (firstOrDefault != null) firstOrDefault.Value = value;
            }

        }
        /// <summary>
        /// Wages pass true to the converter, as Finances.MaxWage does, while AgreedPrice and
        /// LoanMonthlyFee pass false.
        /// </summary>
        public int WagePerWeek { get { return CurrencyConverter.ConvertToUsedCurrency(ProcessMemory.ReadInt32(MemoryAddress + TimingOffsets.TimeC), true); } set { ProcessMemory.WriteInt32(CurrencyConverter.ConvertToGameCurrency(value, true), MemoryAddress + TimingOffsets.TimeC); } }
        public Byte ContractType { get { return ProcessMemory.ReadByte(MemoryAddress + TimingOffsets.TimeK); } set { ProcessMemory.WriteByte(value, MemoryAddress + TimingOffsets.TimeK); } }
        public TeamStatus TeamStatus { get { return (TeamStatus)ProcessMemory.ReadByte(MemoryAddress + TimingOffsets.TimeF); } set { ProcessMemory.WriteByte((Byte)value, MemoryAddress + TimingOffsets.TimeF); } }
        [ShowInGUI(false)]
        public Byte rawTransferStatus { get { return ProcessMemory.ReadByte(MemoryAddress + TimingOffsets.TimeH); } }
        public TransferStatus TransferStatus
        {
            get
            {
                Byte TransferLoanFlags = ProcessMemory.ReadByte(MemoryAddress + TimingOffsets.TimeH);
                return GameObjects.TransferStatus.getPlayerTransfStatus(TransferLoanFlags);
            }
            set
            {
                // Returns early when neither the transfer nor the loan part changes, so memory is
                // not rewritten needlessly. Otherwise the current byte goes to
                // setPlayerTransfStatus, which computes the byte to write from it and the new
                // value.
                var tmp = TransferStatus;
                if (value.Transfer == tmp.Transfer && value.Loan == tmp.Loan)
                {
                    return; // We didn't actually change anything so we don't need to update it.
                }
                Byte TransferLoanFlags = ProcessMemory.ReadByte(MemoryAddress + TimingOffsets.TimeH);
                var result = GameObjects.TransferStatus.setPlayerTransfStatus(value, TransferLoanFlags);
                ProcessMemory.WriteByte(result, MemoryAddress + TimingOffsets.TimeH);
            }
        }
        public Int32 AgreedPrice { get { return CurrencyConverter.ConvertToUsedCurrency(ProcessMemory.ReadInt32(MemoryAddress + TimingOffsets.TimeL), false); } set { ProcessMemory.WriteInt32(CurrencyConverter.ConvertToGameCurrency(value, false), MemoryAddress + TimingOffsets.TimeL); } }
        [ShowInGUI(false)]
        public Int32 LoanMonthlyFee { get { return CurrencyConverter.ConvertToUsedCurrency(ProcessMemory.ReadInt32(MemoryAddress + TimingOffsets.TimeR), false); } set { ProcessMemory.WriteInt32(CurrencyConverter.ConvertToGameCurrency(value, false), MemoryAddress + TimingOffsets.TimeR); } }
        public SByte Happiness { get { return ProcessMemory.ReadSByte(MemoryAddress + TimingOffsets.TimeI); } set { ProcessMemory.WriteSByte(value, MemoryAddress + TimingOffsets.TimeI); } }
        private Int32 UnhappinessAddress { get { return ProcessMemory.ReadInt32(MemoryAddress + TimingOffsets.TimeG); } }
        public Byte NumberOfUnhappinessMotives
        {
            // Entries are 4 bytes wide because each one is a pointer to a PlayerUnhappiness. The
            // setter acts only when 0 is assigned while entries exist. It then sets every entry's
            // EndDate to the current game date rather than removing entries. Any other value is
            // ignored.
            get { return (Byte)ProcessMemory.GetRecordCount(MemoryAddress + TimingOffsets.TimeG, 4); }
            set
            {
                if (value == 0 && NumberOfUnhappinessMotives > 0)
                {
                    List<PlayerUnhappiness> unhappyness = Unhappiness;
                    foreach (PlayerUnhappiness u in unhappyness)
                        u.EndDate = GameSession2.GetGameDate();

                }

            }
        }
        public Byte NumberOfCurrentUnhappinessMotives
        {
            get
            {
                // Counts entries still in force. An entry is skipped when its end date is not
                // 1900-01-01 and is on or before the current game date. An end date three days
                // before the game date is skipped; 1900-01-01, or a date after the game date, is
                // counted. A null list gives 0.
                Byte total = 0;
                List<PlayerUnhappiness> unhappyness = Unhappiness;
                if (unhappyness != null)
                {
                    foreach (PlayerUnhappiness u in unhappyness)
                    {
                        if (!u.EndDate.Equals(new DateTime(1900, 01, 01)) && (GameSession2.GetGameDate().Subtract(u.EndDate).Ticks >= 0))
                            continue;
                        total++;
                    }
                }
                return total;
            }
            set { }
        }

        /// <summary>
        /// Hard limit of 100 issues, it's preety reasorable, buy if/when we find how this works
        /// then we will respect the game limit.
        /// </summary>
        public virtual List<PlayerUnhappiness> Unhappiness
        {
            get
            {
                // Returns null when the count reaches 100 or the pointer field is not positive.
                // Each slot holds a pointer that is read and wrapped, unlike clauses and bonuses,
                // which are wrapped in place.
                int count = NumberOfUnhappinessMotives;
                if (count < 100)
                {
                    Int32 adr = UnhappinessAddress;
                    if (adr > 0)
                    {
                        List<PlayerUnhappiness> unhappiness = new List<PlayerUnhappiness>();
                        for (int i = 0; i < count; i++)
                        {
                            int uAdr = ProcessMemory.ReadInt32(adr + (4 * i));
                            unhappiness.Add(new PlayerUnhappiness(uAdr));
                        }
                        return unhappiness;
                    }
                }
                return null;
            }
        }
        public SByte SquadNumber { get { return ProcessMemory.ReadSByte(MemoryAddress + TimingOffsets.TimeJ); } set { ProcessMemory.WriteSByte(value, MemoryAddress + TimingOffsets.TimeJ); } }
        public JobType JobType { get { return (JobType)ProcessMemory.ReadByte(MemoryAddress + TimingOffsets.TimeM); } set { ProcessMemory.WriteByte((Byte)value, MemoryAddress + TimingOffsets.TimeM); } }
        public string Job { get { var sq = string.Empty + JobType; int a = 0; if (!Int32.TryParse(sq, out a))sq = JobType.ToString(); sq = Converters.StringUtilities.UpperCaseSplit(sq, ",");  return sq; } }
        [ShowInGUI(false)]
        private Int32 ClausulesAddress { get { return ProcessMemory.ReadInt32(MemoryAddress + TimingOffsets.TimeQ); } }
        /// <summary>
        /// The setter ignores the assigned value and always moves the record pointer to the current
        /// count plus one, so each assignment adds exactly one slot. AddNewClausule relies on this
        /// through its increment.
        /// </summary>
        [ShowInGUI(false)]
        public Byte NumberOfClausules { get { return (Byte)ProcessMemory.GetRecordCount(MemoryAddress + TimingOffsets.TimeQ, 12); } set { ProcessMemory.SetRecordPointer(MemoryAddress + TimingOffsets.TimeQ, NumberOfClausules + 1, 12); } }
        /// <summary>
        /// Capacity of the clause area in 12-byte records, derived from its bounds; AddNewClausule
        /// will not go past it.
        /// </summary>
        [ShowInGUI(false)]
        public Byte MaxClausules { get { return (Byte)ProcessMemory.GetCountFromBounds(MemoryAddress + TimingOffsets.TimeQ, 12); } }
		/// <summary>
        /// Hard limit of 100 issues, it's preety reasorable, buy if/when we find how this works
        /// then we will respect the game limit.
        /// </summary>
        public virtual List<Clausule> Clausules
        {
            get
            {
                // Clauses are inline 12-byte records, so the third clause starts at the base
                // address plus 24. Returns null for 100 or more records or a non-positive base.
                int count = NumberOfClausules;
                if (count < 100)
                {
                    Int32 adr = ClausulesAddress;
                    if (adr > 0)
                    {
                        List<Clausule> clausules = new List<Clausule>();
                        for (int i = 0; i < count; i++) { clausules.Add(new Clausule(adr + (12 * i))); }
                        return clausules;
                    }
                }
                return null;
            }
        }
        private Int32 BonusAddress { get { return ProcessMemory.ReadInt32(MemoryAddress + TimingOffsets.TimeP); } }
        [ShowInGUI(false)]
        public Byte NumberOfBonus { get { return (Byte)ProcessMemory.GetRecordCount(MemoryAddress + TimingOffsets.TimeP, 12); } set { ProcessMemory.WriteByte(value, MemoryAddress + TimingOffsets.TimeP + 4); } }
        /// <summary>
        /// Hard limit of 10 issues, it's preety reasorable, buy if/when we find how this works
        /// then we will respect the game limit.
        /// </summary>
        public virtual List<Bonus> Bonus
        {
            get
            {
                // Same layout as clauses, but the cap is 10 records; at 10 or more, or with a
                // non-positive base, the result is null.
                int count = NumberOfBonus;
                if (count < 10)
                {
                    Int32 adr = BonusAddress;
                    if (adr > 0)
                    {
                        List<Bonus> bonuses = new List<Bonus>();
                        for (int i = 0; i < count; i++) { bonuses.Add(new Bonus(adr + (12 * i))); }
                        return bonuses;
                    }
                }
                return null;
            }
        }
        private Int32 Flag { get { return ProcessMemory.ReadInt32(MemoryAddress); } }
        /// <summary>
        /// Each test matches when the leading int equals a neighbouring int, or has the same upper
        /// 16 bits. Shift binds tighter than XOR, so the comparison is flag2 ^ (neighbour &gt;&gt;
        /// 16). For example, a flag of 0x00AB1234 and a neighbour of 0x00AB9999 share 0xAB, so the
        /// XOR is 0. Normal is tested first, at +/- TimeS. Loan is tested next, at +/- TimeT.
        /// Affiliated is tested last, forward at TimeU but backward still at TimeT. The first match
        /// wins.
        /// </summary>
        internal ClassType ContractClassType
        {
            get
            {
                var flag = Flag;
                var flag2 = flag >> 16;
                var tmpAddy = ProcessMemory.ReadInt32(MemoryAddress + TimingOffsets.TimeS);
                var tmpAddyLast = ProcessMemory.ReadInt32(MemoryAddress - TimingOffsets.TimeS);
                if (tmpAddy == flag || (flag2 ^ tmpAddy >> 16) == 0 || tmpAddyLast == flag || (flag2 ^ tmpAddyLast >> 16) == 0)
                {
                    return ClassType.NormalContract;
                }
                tmpAddy = ProcessMemory.ReadInt32(MemoryAddress + TimingOffsets.TimeT);
                tmpAddyLast = ProcessMemory.ReadInt32(MemoryAddress - TimingOffsets.TimeT);
                if (tmpAddy == flag || (flag2 ^ tmpAddy >> 16) == 0 || tmpAddyLast == flag || (flag2 ^ tmpAddyLast >> 16) == 0)
                {
                    return ClassType.LoanContract;
                }
                tmpAddy = ProcessMemory.ReadInt32(MemoryAddress + TimingOffsets.TimeU);
                tmpAddyLast = ProcessMemory.ReadInt32(MemoryAddress - TimingOffsets.TimeT);
                if (tmpAddy == flag || (flag2 ^ tmpAddy >> 16) == 0 || tmpAddyLast == flag || (flag2 ^ tmpAddyLast >> 16) == 0)
                {
                    return ClassType.AffiliatedClubContract;
                }
                return ClassType.Unknown;

            }
        }
        public virtual Clausule AddNewClausule()
        {
            Int32 _flag;
            Clausule _clausule;
            // Holds the current clause count, which is also the index of the next free 12-byte
            // slot.
            Int32 _clausulesAdr = NumberOfClausules;
            if (_clausulesAdr < MaxClausules)
            {
                Int32 _clausulesBaseAdr = ClausulesAddress;
                Int32 _clausuleAddress = _clausulesBaseAdr + (12 * _clausulesAdr);

                // The flag comes from this contract's first clause. Failing that, it comes from
                // the first player in DataLoader.Players whose contract has a clause list.
                _flag = 0;
                _clausule = null;
                if (Clausules.Count > 0)
                {
                    _clausule = Clausules[0];
                    if (_clausule != null)
                    {
                        _flag = _clausule.Flag;
                    }
                }
                if (_clausule == null)
                {
                    var _p = DataLoader.Players.Find(p => p.HasContract && p.Contract != null && p.Contract.Clausules != null);
                    if (_p != null)
                    {
                        _clausule = _p.Contract.Clausules[0];
                        if (_clausule != null)
                        {
                            _flag = _clausule.Flag;
                        }
                    }
                }
                // With no usable flag, nothing is written and null is returned. Otherwise the flag
                // is written into the new slot before the count grows, so the slot is filled
                // before it becomes visible as a clause.
                if (_flag > 0)
                {
                    var _newClausule = new Clausule(_clausuleAddress);
                    _newClausule.Flag = _flag;
                    NumberOfClausules++;
                    return _newClausule;
                }
                return null;
            }
            return null;
        }
    }
}
