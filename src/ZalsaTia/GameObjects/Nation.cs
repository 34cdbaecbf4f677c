/*
 * Wraps records that live in another process's memory as objects: each instance holds only a base
 * address, and almost every property reads or writes a fixed offset from it through ProcessMemory
 * at the moment it is used, so values are live rather than cached. Nation combines scalar fields
 * with several pointer-plus-count lists, building one wrapper per element at base + i * stride.
 * NationTransferPreference and NonTacticalAttributes are small fixed-layout record views, and
 * Official is a person record whose nation and city of birth are reached through stored pointers.
 * Nation.isValid and Official.isValid are plausibility checks on raw values, meant to run before a
 * wrapper built from an arbitrary address is trusted.
 */
using System;
using System.Collections.Generic;

namespace ZalsaTia.GameObjects
{
    /// <summary>
    /// A nation record. It adds the nation's own fields and lists to AbstractClub, and its isValid
    /// extends the base check with a continent check and attendance range checks.
    /// </summary>
    internal class Nation : AbstractClub
    {
        public Nation(int memoryAddress) : base(memoryAddress) {}
        /// <summary>
        /// Pointer slot for the capital city. A value of 0 means no capital, as Capital below
        /// relies on. The setter writes through WriteInt32WithEndian with false, not the plain
        /// WriteInt32 used elsewhere.
        /// </summary>
        int CapitalAddress
        {
            get { return ProcessMemory.ReadInt32(MemoryAddress + InjurySetup.NationOffset); }
            set { ProcessMemory.WriteInt32WithEndian(value, MemoryAddress + InjurySetup.NationOffset, false); }
        }
        /// <summary>
        /// A zero pointer yields null. Any other value is wrapped in a new City on every read,
        /// without checking that it points at a real city.
        /// </summary>
        public City Capital { get => CapitalAddress == 0 ? null : new City(CapitalAddress); }
        int ContinentAddress { get => ProcessMemory.ReadInt32(MemoryAddress + InjurySetup.TeamOffset); }
        public Continent Continent
        {
            get
            {
                // Any exception thrown while building the Continent wrapper is swallowed, and the
                // property returns null instead.
                try { return new Continent(ContinentAddress); }
                catch { return null; }
            }
        }
        public CountryDevelopment Development
        {
            // Casting the raw byte to the enum does no range check, so a byte that matches no
            // CountryDevelopment member comes back as an unnamed enum value.
            get { return (CountryDevelopment)ProcessMemory.ReadByte(MemoryAddress + InjurySetup.ContractOffset); }
            set { ProcessMemory.WriteByte((byte)value, MemoryAddress + InjurySetup.ContractOffset); }
        }
        public byte Economy
        {
            get { return ProcessMemory.ReadByte(MemoryAddress + InjurySetup.AgeOffset); }
            set { ProcessMemory.WriteByte(value, MemoryAddress + InjurySetup.AgeOffset); }
        }
        public CountryEUMember EuroMember
        {
            get
            {
                // Derived, read-only value: Yes only when some agreement's Agreement.ID equals 1.
                // If no agreement matches, or Agreements returns null because the count is
                // implausible, the result is No.
                if (Agreements?.Find(p => p.Agreement.ID == 1) != null) return CountryEUMember.Yes;
                else return CountryEUMember.No;
            }
        }
        public byte FIFAPosition
        {
            get { return ProcessMemory.ReadByte(MemoryAddress + InjurySetup.StatOffset); }
            set { ProcessMemory.WriteByte(value, MemoryAddress + InjurySetup.StatOffset); }
        }
        public int FIFAScore
        {
            // Stored as a 16-bit value and widened to int on read, so only values that fit in 16
            // bits survive a round trip.
            get { return ProcessMemory.ReadInt16(MemoryAddress + InjurySetup.RatingOffset); }
            set { ProcessMemory.WriteInt16(value, MemoryAddress + InjurySetup.RatingOffset); }
        }
        public CountryImportance Importance
        {
            get { return (CountryImportance)ProcessMemory.ReadByte(MemoryAddress + InjurySetup.WageOffset); }
            set { ProcessMemory.WriteByte((byte)value, MemoryAddress + InjurySetup.WageOffset); }
        }
        public byte LeagueImportancy
        {
            get { return ProcessMemory.ReadByte(MemoryAddress + InjurySetup.ValueOffset); }
            set { ProcessMemory.WriteByte(value, MemoryAddress + InjurySetup.ValueOffset); }
        }
        /// <summary>
        /// Signed byte, so stored values above 127 read back as negatives.
        /// </summary>
        public sbyte YearsToGainNationality
        {
            get { return ProcessMemory.ReadSByte(MemoryAddress + InjurySetup.PositionOffset); }
            set { ProcessMemory.WriteSByte(value, MemoryAddress + InjurySetup.PositionOffset); }
        }
        public GainNationalityType GainNationalityType
        {
            get { return (GainNationalityType)ProcessMemory.ReadSByte(MemoryAddress + InjurySetup.GainNationalityTypeOffset); }
            set { ProcessMemory.WriteSByte((sbyte)value, MemoryAddress + InjurySetup.GainNationalityTypeOffset); }
        }
        /// <summary>
        /// The kit count is a byte 4 bytes past the slot that holds the kits array pointer
        /// (KitsAddress below).
        /// </summary>
        byte NumberOfKits { get => ProcessMemory.ReadByte(MemoryAddress + LayoutOffsets.layoutSlot07 + 4); }
        int KitsAddress { get => ProcessMemory.ReadInt32(MemoryAddress + LayoutOffsets.layoutSlot07); }
        public Kit[] Kits
        {
            get
            {
                var numOfKits = NumberOfKits;
                // A count of 5 or more is treated as a bad read and yields null. A count of 0
                // gives an empty array.
                if (numOfKits < 5)
                {
                    var kits = new Kit[numOfKits];
                    var addr = KitsAddress;
                    // Kits are 24 bytes apart. For example, with three kits and a pointer A, the
                    // wrappers sit at A, A+24 and A+48.
                    for (int i = 0; i < numOfKits; i++) kits[i] = new Kit(addr + i * 24);
                    return kits;
                }
                return null;
            }
        }
        /// <summary>
        /// Counted as 12-byte records by GetRecordCount, then truncated to a byte.
        /// </summary>
        public byte NumberOfLanguages { get => (byte)ProcessMemory.GetRecordCount(MemoryAddress + InjurySetup.RootOffset, 12); }
        public int LanguagesAddress { get => ProcessMemory.ReadInt32(MemoryAddress + InjurySetup.RootOffset); }
        public LanguageKnowledge[] Languages
        {
            get
            {
                var numOfLang = NumberOfLanguages;
                // Counts of 100 or more are taken as garbage, and the getter returns null rather
                // than an array.
                if (numOfLang < 100)
                {
                    var langs = new LanguageKnowledge[numOfLang];
                    // Unlike the other lists in this class, the first language record starts 4
                    // bytes past the pointed-to address. For example, pointer P with two languages
                    // gives P+4 and P+16.
                    var addr = LanguagesAddress + 4;
                    for (int i = 0; i < numOfLang; i++) langs[i] = new LanguageKnowledge(addr + i * 12);
                    return langs;
                }
                return null;
            }
        }
        public int NumberOfAgreements
        {
            // An offset of -1 marks the field as absent, so the count reads as 0. The setter does
            // nothing in that case and otherwise passes the value to SetRecordPointer cast to a
            // byte, with a 4-byte record size.
            get { return InjurySetup.AgreementsOffset != -1 ? ProcessMemory.GetRecordCount(MemoryAddress + InjurySetup.AgreementsOffset, 4) : 0; }
            set
            {
                if (InjurySetup.AgreementsOffset != -1) ProcessMemory.SetRecordPointer(MemoryAddress + InjurySetup.AgreementsOffset, (byte)value, 4);
            }
        }
        public List<AgreementInfo> Agreements
        {
            get
            {
                var numOfAgreements = NumberOfAgreements;
                // Counts of 200 or more are treated as an invalid read and give null. EuroMember
                // relies on the ?. check to handle that null.
                if (numOfAgreements < 200)
                {
                    var addr = ProcessMemory.ReadInt32(MemoryAddress + InjurySetup.AgreementsOffset);
                    var agreements = new List<AgreementInfo>();
                    for (int i = 0; i < numOfAgreements; i++)
                    {
                        // Each AgreementInfo wraps the 4-byte slot itself (addr + i*4), whereas
                        // NationsTreatedAsUE below dereferences its slots.
                        var agreement = new AgreementInfo(addr + i * 4);
                        agreements.Add(agreement);
                    }
                    return agreements;
                }
                return null;
            }
        }
        public int NumberOfNationsTreatedAsUE
        {
            get { return InjurySetup.TreatedAsUEOffset != -1 ? ProcessMemory.GetRecordCount(MemoryAddress + InjurySetup.TreatedAsUEOffset, 4) : 0; }
            set
            {
                if (InjurySetup.TreatedAsUEOffset != -1) ProcessMemory.SetRecordPointer(MemoryAddress + InjurySetup.TreatedAsUEOffset, (byte)value, 4);
            }
        }
        public List<TreatedAsUEInfo> NationsTreatedAsUE
        {
            get
            {
                var numOfNations = NumberOfNationsTreatedAsUE;
                if (numOfNations < 200)
                {
                    var addr = ProcessMemory.ReadInt32(MemoryAddress + InjurySetup.TreatedAsUEOffset);
                    var treatedAsUE = new List<TreatedAsUEInfo>();
                    for (int i = 0; i < numOfNations; i++)
                    {
                        // Here the 4-byte slots hold pointers: each slot is read with ReadInt32,
                        // and the wrapper is built at the address it contains, not at the slot.
                        var treated = new TreatedAsUEInfo(ProcessMemory.ReadInt32(addr + i * 4));
                        treatedAsUE.Add(treated);
                    }
                    return treatedAsUE;
                }
                return null;
            }
        }
        /// <summary>
        /// Read-only count. Unlike the agreements and treated-as-UE counts above, it has no setter.
        /// </summary>
        public int NumberOfEuroCoefficients
        {
            get { return InjurySetup.EuroCoefficientsOffset != -1 ? ProcessMemory.GetRecordCount(MemoryAddress + InjurySetup.EuroCoefficientsOffset, 4) : 0; }
        }
        public List<EuroCoefficient> EuroCoefficients
        {
            get
            {
                var numOfCoefficients = NumberOfEuroCoefficients;
                if (numOfCoefficients < 200)
                {
                    var addr = ProcessMemory.ReadInt32(MemoryAddress + InjurySetup.EuroCoefficientsOffset);
                    var coefficients = new List<EuroCoefficient>();
                    for (int i = 0; i < numOfCoefficients; i++)
                    {
                        // Same shape as Agreements: the wrapper is built at the slot address, with
                        // a 4-byte stride and a limit of 200.
                        var coefficient = new EuroCoefficient(addr + i * 4);
                        coefficients.Add(coefficient);
                    }
                    return coefficients;
                }
                return null;
            }
        }
        /// <summary>
        /// Virtual, so a subclass can supply its own count. The 12 passed here is the same record
        /// size used as the stride in NationTransferPreferences.
        /// </summary>
        public virtual byte NumberOfNationTransferPreferences { get => (byte)ProcessMemory.GetRecordCount(MemoryAddress + InjurySetup.NationTransferPreferencesOffset, 12); }
        public List<NationTransferPreference> NationTransferPreferences
        {
            get
            {
                var preferences = new List<NationTransferPreference>();
                var numOfEntries = NumberOfNationTransferPreferences;
                // Unlike the lists above, an implausible count (100 or more) gives an empty list,
                // not null, so callers never see null from this or the next two transfer lists.
                if (numOfEntries < 100)
                {
                    var addr = ProcessMemory.ReadInt32(MemoryAddress + InjurySetup.NationTransferPreferencesOffset);
                    for (int i = 0; i < numOfEntries; i++) 
                        preferences.Add(new NationTransferPreference(addr + 12 * i));
                }
                return preferences;
            }
        }
        /// <summary>
        /// Continent preference records are 8 bytes. The same size is used for both the count and
        /// the stride below.
        /// </summary>
        public virtual byte NumberOfContinentTransferPreferences { get => (byte)ProcessMemory.GetRecordCount(MemoryAddress + InjurySetup.ContinentTransferPreferencesOffset, 8); }
        public List<ContinentTransferPreference> ContinentTransferPreferences
        {
            get
            {
                var preferences = new List<ContinentTransferPreference>();
                var numOfEntries = NumberOfContinentTransferPreferences;
                if (numOfEntries < 100)
                {
                    var addr = ProcessMemory.ReadInt32(MemoryAddress + InjurySetup.ContinentTransferPreferencesOffset);
                    for (int i = 0; i < numOfEntries; i++)
                        preferences.Add(new ContinentTransferPreference(addr + 8 * i));
                }
                return preferences;
            }
        }
        /// <summary>
        /// Region preferences also use 8-byte records, for both counting and stepping.
        /// </summary>
        public virtual byte NumberOfRegionTransferPreferences { get => (byte)ProcessMemory.GetRecordCount(MemoryAddress + InjurySetup.RegionTransferPreferencesOffset, 8); }
        public List<RegionTransferPreference> RegionTransferPreferences
        {
            get
            {
                var preferences = new List<RegionTransferPreference>();
                var numOfEntries = NumberOfRegionTransferPreferences;
                if (numOfEntries < 100)
                {
                    var addr = ProcessMemory.ReadInt32(MemoryAddress + InjurySetup.RegionTransferPreferencesOffset);
                    for (int i = 0; i < numOfEntries; i++)
                        preferences.Add(new RegionTransferPreference(addr + 8 * i));
                }
                return preferences;
            }
        }
        /// <summary>
        /// Tax rules use 24-byte records. For example, the third rule sits at pointer + 48.
        /// </summary>
        public virtual byte NumberOfTaxRules { get => (byte)ProcessMemory.GetRecordCount(MemoryAddress + InjurySetup.TaxRulesOffset, 24); }
        public List<TaxRule> TaxRules
        {
            get
            {
                var rules = new List<TaxRule>();
                var numOfEntries = NumberOfTaxRules;
                // Counts of 100 or more give an empty list, as with the transfer preferences.
                if (numOfEntries < 100)
                {
                    var addr = ProcessMemory.ReadInt32(MemoryAddress + InjurySetup.TaxRulesOffset);
                    for (int i = 0; i < numOfEntries; i++)
                        rules.Add(new TaxRule(addr + 24 * i));
                }
                return rules;
            }
        }
        public short YearAffiliatedFIFA
        {
            // Years are stored as signed 16-bit values.
            get => ProcessMemory.ReadInt16(MemoryAddress + InjurySetup.YearAffiliatedFIFAOffset);
            set => ProcessMemory.WriteInt16(value, MemoryAddress + InjurySetup.YearAffiliatedFIFAOffset);
        }
        public short YearAffiliatedToFederation
        {
            get => ProcessMemory.ReadInt16(MemoryAddress + InjurySetup.YearAffiliatedToFederationOffset);
            set => ProcessMemory.WriteInt16(value, MemoryAddress + InjurySetup.YearAffiliatedToFederationOffset);
        }
        public short YearAssociationFormed
        {
            get => ProcessMemory.ReadInt16(MemoryAddress + InjurySetup.YearAssociationFormedOffset);
            set => ProcessMemory.WriteInt16(value, MemoryAddress + InjurySetup.YearAssociationFormedOffset);
        }
        public sbyte FaPatience
        {
            get => ProcessMemory.ReadSByte(MemoryAddress + InjurySetup.FaPatienceOffset);
            set => ProcessMemory.WriteSByte(value, MemoryAddress + InjurySetup.FaPatienceOffset);
        }
        public byte YouthRating
        {
            // An offset of 0 or less means the field is absent: the getter returns 0 and the
            // setter writes nothing. This uses a > 0 test, not the != -1 test used for the list
            // offsets.
            get => InjurySetup.YouthRatingOffset > 0 ? ProcessMemory.ReadByte(MemoryAddress + InjurySetup.YouthRatingOffset) : (byte)0;
            set { if (InjurySetup.YouthRatingOffset > 0) ProcessMemory.WriteByte(value, MemoryAddress + InjurySetup.YouthRatingOffset); }
        }
        public byte ForgeinManagerLikelihood
        {
            get => ProcessMemory.ReadByte(MemoryAddress + InjurySetup.ForeignManagerLikelihoodOffset);
            set => ProcessMemory.WriteByte(value, MemoryAddress + InjurySetup.ForeignManagerLikelihoodOffset);
        }
        public byte FaFinancialPower
        {
            // Same absent-field rule as YouthRating: a non-positive offset reads as 0 and ignores
            // writes.
            get => InjurySetup.FaFinancialPowerOffset > 0 ? ProcessMemory.ReadByte(MemoryAddress + InjurySetup.FaFinancialPowerOffset) : (byte)0;
            set { if (InjurySetup.FaFinancialPowerOffset > 0) ProcessMemory.WriteByte(value, MemoryAddress + InjurySetup.FaFinancialPowerOffset); }
        }
        /// <summary>
        /// Valid only when the base check passes, the continent is valid, and the average, minimum
        /// and maximum attendance all lie within 0 to 1,000,000 inclusive. For example, an average
        /// of 1,000,001 makes the nation invalid even if everything else passes.
        /// </summary>
        internal override bool isValid()
        {
            if (base.isValid())
            {
                var cont = Continent;
                if (cont.isValid())
                {
                    var att = AverageAttendance;
                    var minAtt = MinimumAttendance;
                    var maxAtt = MaximumAttendance;
                    var maxThreshold = 1000000;
                    if ((att >= 0 && att <= maxThreshold) && (minAtt >= 0 && minAtt <= maxThreshold) && (maxAtt >= 0 && maxAtt <= maxThreshold)) return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Orders nations by Name using string.CompareTo.
        /// </summary>
        public int CompareTo(Nation obj2) => Name.CompareTo(obj2.Name);
        /// <summary>
        /// The object overload casts its argument to Nation, so passing any other type throws
        /// InvalidCastException.
        /// </summary>
        public override int CompareTo(object obj) { var nation2 = (Nation)obj; return Name.CompareTo(nation2.Name); }
        public override string ToString() => Name;
    }
    /// <summary>
    /// A 12-byte record, matching the stride in Nation.NationTransferPreferences. Rating is at 0,
    /// MaximumAge at 1, MinimumAge at 2, a Nation pointer at 4, and ScoutingKnowledge at 8.
    /// </summary>
    internal class NationTransferPreference : BaseObject
    {
        public NationTransferPreference(int memoryAddress) : base(memoryAddress) { }

        /// <summary>
        /// The getter wraps the stored pointer without a zero check, unlike Nation.Capital. The
        /// setter writes the target's MemoryAddress with plain WriteInt32 and dereferences value,
        /// so passing null throws.
        /// </summary>
        public Nation Nation { get => new Nation(ProcessMemory.ReadInt32(MemoryAddress + 4)); set => ProcessMemory.WriteInt32(value.MemoryAddress, MemoryAddress + 4); }
        public sbyte Rating { get => ProcessMemory.ReadSByte(MemoryAddress); set => ProcessMemory.WriteSByte(value, MemoryAddress); }
        public sbyte ScoutingKnowledge { get => ProcessMemory.ReadSByte(MemoryAddress + 8); set => ProcessMemory.WriteSByte(value, MemoryAddress + 8); }
        public sbyte MinimumAge { get => ProcessMemory.ReadSByte(MemoryAddress + 2); set => ProcessMemory.WriteSByte(value, MemoryAddress + 2); }
        public sbyte MaximumAge { get => ProcessMemory.ReadSByte(MemoryAddress + 1); set => ProcessMemory.WriteSByte(value, MemoryAddress + 1); }
    }
    /// <summary>
    /// Four signed-byte settings, each at its own OffsetTable3 slot from the base address.
    /// </summary>
    internal class NonTacticalAttributes : BaseObject
    {
        public NonTacticalAttributes(int memoryAddress) : base(memoryAddress) { }
        public sbyte BuyingPlayers { get => ProcessMemory.ReadSByte(MemoryAddress + OffsetTable3.Slot13); set => ProcessMemory.WriteSByte(value, MemoryAddress + OffsetTable3.Slot13); }
        public sbyte HardnessOfTraining { get => ProcessMemory.ReadSByte(MemoryAddress + OffsetTable3.Slot37); set => ProcessMemory.WriteSByte(value, MemoryAddress + OffsetTable3.Slot37); }
        public sbyte MindGames { get => ProcessMemory.ReadSByte(MemoryAddress + OffsetTable3.Slot43); set => ProcessMemory.WriteSByte(value, MemoryAddress + OffsetTable3.Slot43); }
        public sbyte SquadRotation { get => ProcessMemory.ReadSByte(MemoryAddress + OffsetTable3.Slot51); set => ProcessMemory.WriteSByte(value, MemoryAddress + OffsetTable3.Slot51); }
    }
    /// <summary>
    /// Marked serializable. Every property except the cached SearchableNames is still read from
    /// process memory at the moment it is accessed.
    /// </summary>
    [Serializable]
    internal class Official : BaseObject
    {
        public Official(int memoryAddress) : base(memoryAddress) { }

        public string SearchableNames
        {
            get
            {
                // Built on the first request as first, last and nickname joined by spaces, with
                // diacritics removed, then cached. Later edits through the name setters do not
                // refresh the cache. For example, "Ana", "Lima" and an empty nickname give "Ana
                // Lima " with a trailing space.
                if (string.IsNullOrEmpty(_searchableNames))
                {
                    _searchableNames = FirstName + " " + LastName + " " + Nickname;
                    _searchableNames = ZalsaTia.Converters.StringUtilities.RemoveDiacritics(_searchableNames);
                }
                return _searchableNames;
            }
        }
        /// <summary>
        /// Virtual addresses let subclasses place the embedded person data or manager data
        /// elsewhere. Here the person part is at base + HeaderWidth, and the manager part is the
        /// base itself.
        /// </summary>
        public virtual int PersonMemoryAddress { get => MemoryAddress + ViewOffsets.HeaderWidth; }
        public virtual int ManagerAddress { get => MemoryAddress; }
        public virtual int FirstNameAddress
        {
            // Reads the pointer stored at the same offset that FirstName passes to ReadString.
            get { return ProcessMemory.ReadInt32(MemoryAddress + ViewOffsets.RowOffset); }
            set { ProcessMemory.WriteInt32(value, MemoryAddress + ViewOffsets.RowOffset); }
        }
        public virtual int LastNameAddress
        {
            get { return ProcessMemory.ReadInt32(MemoryAddress + ViewOffsets.ColumnOffset); }
            set { ProcessMemory.WriteInt32(value, MemoryAddress + ViewOffsets.ColumnOffset); }
        }
        public virtual int NickNameAddress
        {
            get { return ProcessMemory.ReadInt32(MemoryAddress + ViewOffsets.CellOffset); }
            set { ProcessMemory.WriteInt32(value, MemoryAddress + ViewOffsets.CellOffset); }
        }
        /// <summary>
        /// ID is at FooterHeight, RowID 4 bytes later, and ID2 8 bytes later. isValid compares ID
        /// with ID2.
        /// </summary>
        public virtual int ID { get => ProcessMemory.ReadInt32(MemoryAddress + ViewOffsets.FooterHeight); }
        public virtual int ID2 { get => ProcessMemory.ReadInt32(MemoryAddress + ViewOffsets.FooterHeight + 2 * 4); }
        public virtual uint RowID { get => ProcessMemory.ReadUInt32(MemoryAddress + ViewOffsets.FooterHeight + 4); }
        public bool IsRegen 
        {
            get 
            {
                // Tests only bit 30 of ID. For example, ID 0x40000005 gives true, and ID 5 gives
                // false.
                uint check = 0x40000000;
                uint result = (uint)ID & check;
                if ( result == check) return true;
                return false;
            }
        }
        public string DisplayedName
        {
            get
            {
                // Falls back to "First Last" only when the nickname is exactly empty. Otherwise
                // the nickname alone is shown.
                if (Nickname == string.Empty) return FirstName + " " + LastName;
                else return Nickname;
            }
        }

        public string FirstName
        {
            get { return ProcessMemory.ReadString(MemoryAddress + ViewOffsets.RowOffset, 40); }
            set
            {
                // Writes only over an existing non-empty name, so setting a name whose current
                // value is empty does nothing. Shorter values are padded with spaces to the
                // current length (for example, "J" over "Jo" becomes "J "). PadRight never
                // shortens, so a longer value keeps its length, and the current length is also
                // passed to WriteString.
                var len = FirstName.Length;
                if (len > 0)
                {
                    value = value.PadRight(FirstName.Length);
                    ProcessMemory.WriteString(MemoryAddress + ViewOffsets.RowOffset, 40, value, len);
                }
            }
        }
        public string LastName
        {
            get { return ProcessMemory.ReadString(MemoryAddress + ViewOffsets.ColumnOffset, 40); }
            set
            {
                // Same rule as FirstName: no write over an empty name, and shorter values are
                // padded to the current length.
                var len = LastName.Length;
                if (len > 0)
                {
                    value = value.PadRight(LastName.Length);
                    ProcessMemory.WriteString(MemoryAddress + ViewOffsets.ColumnOffset, 40, value, len);
                }
            }
        }
        public string Nickname
        {
            get { return ProcessMemory.ReadString(MemoryAddress + ViewOffsets.CellOffset, 40); }
            set
            {
                // Same rule again. Because DisplayedName tests for an empty nickname, an official
                // with no nickname cannot be given one through this setter.
                var len = Nickname.Length;
                if (len > 0)
                {
                    value = value.PadRight(Nickname.Length);
                    ProcessMemory.WriteString(MemoryAddress + ViewOffsets.CellOffset, 40, value, len);
                }
            }
        }
        public DateTime Born
        {
            // Date encoding and decoding are left entirely to ReadDate and WriteDate.
            get => ProcessMemory.ReadDate(MemoryAddress + ViewOffsets.LeadOffset);
            set => ProcessMemory.WriteDate(value, MemoryAddress + ViewOffsets.LeadOffset);
        }
        int NationalityAddress
        {
            get => ProcessMemory.ReadInt32(MemoryAddress + ViewOffsets.MarginOffset);
            // Like Nation.CapitalAddress, the pointer is written with WriteInt32WithEndian and
            // false.
            set => ProcessMemory.WriteInt32WithEndian(value, MemoryAddress + ViewOffsets.MarginOffset, false);
        }
        public Nation Nation
        {
            // Always returns a new wrapper, even for a zero pointer. The setter dereferences
            // value, so null throws.
            get => new Nation(NationalityAddress);
            set => NationalityAddress = value.MemoryAddress;
        }
        public virtual int CA
        {
            // CA and PA are 16-bit values widened to int. Both are virtual so subclasses can move
            // them.
            get => ProcessMemory.ReadInt16(MemoryAddress + ViewOffsets.PanelOffsetY);
            set => ProcessMemory.WriteInt16(value, MemoryAddress + ViewOffsets.PanelOffsetY);
        }
        public virtual int PA
        {
            get => ProcessMemory.ReadInt16(MemoryAddress + ViewOffsets.PanelOffsetZ);
            set => ProcessMemory.WriteInt16(value, MemoryAddress + ViewOffsets.PanelOffsetZ);
        }
        public virtual short Reputation
        {
            get => ProcessMemory.ReadInt16(MemoryAddress + ViewOffsets.PanelOffsetX);
            set => ProcessMemory.WriteInt16(value, MemoryAddress + ViewOffsets.PanelOffsetX);
        }
        int CityOfBirthAddress
        {
            get => ProcessMemory.ReadInt32(MemoryAddress + ViewOffsets.GridOffset);
            set => ProcessMemory.WriteInt32WithEndian(value, MemoryAddress + ViewOffsets.GridOffset, false);
        }
        public City CityOfBirth
        {
            // Follows the same pattern as Nation: no zero check on read, and the target's address
            // is stored on write.
            get => new City(CityOfBirthAddress);
            set => CityOfBirthAddress = value.MemoryAddress;
        }
        /// <summary>
        /// This and the six following properties are signed bytes, each at its own ButtonOffset
        /// slot.
        /// </summary>
        public sbyte AllowingFlow
        {
            get { return ProcessMemory.ReadSByte(MemoryAddress + ViewOffsets.ButtonOffsetA); }
            set { ProcessMemory.WriteSByte(value, MemoryAddress + ViewOffsets.ButtonOffsetA); }
        }
        public sbyte Discipline
        {
            get { return ProcessMemory.ReadSByte(MemoryAddress + ViewOffsets.ButtonOffsetB); }
            set { ProcessMemory.WriteSByte(value, MemoryAddress + ViewOffsets.ButtonOffsetB); }
        }
        public sbyte ImportantMatches
        {
            get { return ProcessMemory.ReadSByte(MemoryAddress + ViewOffsets.ButtonOffsetC); }
            set { ProcessMemory.WriteSByte(value, MemoryAddress + ViewOffsets.ButtonOffsetC); }
        }
        public sbyte Pressure
        {
            get { return ProcessMemory.ReadSByte(MemoryAddress + ViewOffsets.ButtonOffsetD); }
            set { ProcessMemory.WriteSByte(value, MemoryAddress + ViewOffsets.ButtonOffsetD); }
        }
        public sbyte Refereeing
        {
            get { return ProcessMemory.ReadSByte(MemoryAddress + ViewOffsets.ButtonOffsetE); }
            set { ProcessMemory.WriteSByte(value, MemoryAddress + ViewOffsets.ButtonOffsetE); }
        }
        public sbyte RunningLine
        {
            get { return ProcessMemory.ReadSByte(MemoryAddress + ViewOffsets.ButtonOffsetF); }
            set { ProcessMemory.WriteSByte(value, MemoryAddress + ViewOffsets.ButtonOffsetF); }
        }
        public sbyte TimeKeeping
        {
            get { return ProcessMemory.ReadSByte(MemoryAddress + ViewOffsets.ButtonOffsetG); }
            set { ProcessMemory.WriteSByte(value, MemoryAddress + ViewOffsets.ButtonOffsetG); }
        }
        internal virtual bool isValid()
        {
            var id1 = ID;
            var rowid = RowID;
            var id2 = ID2;
            // Requires a non-negative ID, an ID2 equal to ID, and a RowID check. A mismatch
            // between the two ID copies is the main sign that the address is not a real record.
            if (id1 > -1 && id2 == id1 && rowid > -1) return true;
            return false;
        }
        public override string ToString()
        {
            // The text form is the same as DisplayedName, so it follows that property's nickname
            // rule.
            return DisplayedName;
        }
    }
}
