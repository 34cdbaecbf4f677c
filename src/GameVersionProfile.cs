using System;
using System.Collections.Generic;
using System.Linq;
using ZalsaTia.ProcessFunctions;
using ZalsaTia.Exceptions;
using ZalsaTia.GameObjects;

/// <summary>
/// Version profile that reports 64-bit scan mode, is never paused and always fails IntegrityCheck.
/// Its offsets come from MemoryScanConfig.
/// </summary>
internal sealed class GameVersionProfile : GameContext
{
    private List<string> excludedProcesses;

    private bool isActive;
    private string versionText;

    private MessageProcessor offsets;

    /// <summary>
    /// With exact validation, only process versions listed here are accepted.
    /// </summary>
    public GameVersionProfile()
    {
        this.SetOffsets(new MemoryScanConfig());

        this.ExcludedProcesses = new List<string>();

        this.ExcludedProcesses.Add(StringResolver.ResolveString(982724757));
    }

    public List<string> ExcludedProcesses
    {
        get
        {
            return this.excludedProcesses;
        }
        set
        {
            this.excludedProcesses = value;
        }
    }

    /// <summary>
    /// Always false. A MemoryObjectPoller built on this profile sets up nothing, and its
    /// GetCachedObject returns null.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsPaused()
    {
        return false;
    }

    public bool IsActive
    {
        get
        {
            return this.isActive;
        }
        set
        {
            this.isActive = value;
        }
    }

    public override List<string> GetVersionNames()
    {
        return this.ExcludedProcesses;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ScanMode GetPriority()
    {
        return global::ScanMode.Bits64;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetDisplayName()
    {
        return this.versionText;
    }

    public void SetVersionText(string a)
    {
        this.versionText = a;
    }

    public string GetDefaultVersion()
    {
        return StringResolver.ResolveString(982729207);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool IntegrityCheck()
    {
        return false;
    }

    public override MessageProcessor GetProcessor()
    {
        return this.offsets;
    }

    private void SetOffsets(MessageProcessor a)
    {
        this.offsets = a;
    }

    /// <summary>
    /// Exact mode needs the description to equal one listed name (case-sensitive, invariant
    /// culture). Any other mode accepts every process. The stored text turns every 'f' into a
    /// space, e.g. "1.0f2" becomes "1.0 2".
    /// </summary>
    public override bool MatchVersion(GameProcess a, ValidationMode b)
    {
        if (b == ValidationMode.Exact)
        {
            bool found = false;

            foreach (string name in this.ExcludedProcesses)
            {
                if (a.VersionDescription.Equals(name, StringComparison.InvariantCulture))
                {
                    found = true;
                }
            }

            if (found == false)
            {
                return false;
            }
        }

        this.SetVersionText(a.VersionDescription.Replace('f', ' '));

        return true;
    }

    /// <summary>
    /// Reads a date at base + LinkSlot12, which is SeventhCounter + 76. Only years 2009 to 2199
    /// pass.
    /// </summary>
    public override bool HasValidBuildDate()
    {
        DateTime date = ProcessMemory.ReadDate(ProcessMemory.CurrentProcess.BaseAddress + this.Offsets.LinkSlot12.RelativeOffset);

        if (date.Year <= 2008 || date.Year >= 2200)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// A positive int at base + SeventhCounter counts as a loaded save, and zero or negative does
    /// not.
    /// </summary>
    public override bool HasLoadedPlayers()
    {
        int offset = ProcessMemory.ReadInt32(ProcessMemory.CurrentProcess.BaseAddress + this.Offsets.SeventhCounter);

        if (offset > 0)
        {
            return true;
        }

        return false;
    }

    internal sealed class MemoryScanConfig : MessageProcessor
    {
        private List<long> foundAddresses = null;

        /// <summary>
        /// The tables below are static and process-wide, so building this config overwrites
        /// whatever another profile set. Several tables are applied more than once, and a later
        /// call runs over the earlier one, so reordering these lines can change the final offsets.
        /// </summary>
        internal MemoryScanConfig()
        {
            this.Reset();

            StandingOffsets.BaseAddressA = 31851812;

            StandingOffsets.BaseAddressB = 42523764;

            this.FifthCounter = -1;
            MemoryLayout.Index03 = -1;
            MemoryLayout.Index01 = -1;
            MemoryLayout.Index02 = -1;

            ScanModeSettings.SetLegacyMode();
            LayoutSizes.ApplyAlternateSizes();
            MemoryOffsets.Initialize();
            FieldOffsets2.InitOffsets();
            GeneratorDefaults.ResetDefaults();
            Limits.RaiseSecondLimit();
            SlotIndexTable.InitializeSlots();
            CodeTable.ApplyCodeBytes();
            OffsetTable3.LoadSlotValues();
            AddressOffsets.ApplyAlternateOffsets();
            ByteOffsetTable.SetVariantOffsetsB();
            MemoryLayout.UseLayoutV2();
            CodeTables.LoadAlternateCodes();
            TimingConstants.SetAlternateSlots();
            ShortcutOffsets.ApplyOffsets();
            OffsetDefaults.LoadDefaults();
            ViewOffsets.ApplyAlternateOffsets();
            StandingOffsets.LoadLayoutOne();
            ScanModeSettings.SetLegacyMode();
            ByteOffsetTable.SetVariantOffsetsA();
            LayoutSizes.ApplyAlternateSizes();
            MemoryLayout.UseLayoutV1();
            MemoryOffsets.Initialize();
            FieldOffsets2.InitOffsets();
            CodeTable.ApplyCodeBytes();
            OffsetTable3.LoadSlotValues();
            CodeTables.LoadAlternateCodes();
            SlotIndexTable.InitializeSlots();
            ByteOffsetTable.SetVariantOffsetsB();
            GeneratorDefaults.ResetDefaults();
            Limits.RaiseSecondLimit();
            ShortOffsetTable.ApplyModernOffsets();
            OffsetDefaults.LoadAlternateDefaults();
            ShortcutOffsets.ApplyOffsets();
            ViewOffsets.ApplyAlternateOffsets();
            ExtraOffsets.ApplyExtraOffsets();
            OverrideOffsets.ApplyOverrideOffsets();
            ShortOffsetTable.ApplyLegacyOffsets();
            FieldOffsets.ApplyFieldDisplacements();
            TimingOffsets.ApplyCompactTiming();
            VersionOffsets.ApplyOffsetsV2();
            OffsetTable.ApplyCompactLayout();
            OffsetTable4.ApplyCompactLayout();
            LayoutOffsets.ApplyLayoutVariantTwo();
            OffsetTable2.ApplyOffsetsSetB();
            InjurySetup.LoadLayoutFive();
            MemoryOffsets2.LoadOffsetsV3();

            this.LinkSlot26 = new ColumnMappingAttribute();
            this.LinkSlot25 = new ColumnMappingAttribute();
            this.LinkSlot01 = new ColumnMappingAttribute();
            this.LinkSlot03 = new ColumnMappingAttribute();
            this.LinkSlot11 = new ColumnMappingAttribute();
            this.LinkSlot11.IsReadOnly = true;
            this.LinkSlot07 = new ColumnMappingAttribute();
            this.LinkSlot22 = new ColumnMappingAttribute();
            this.LinkSlot21 = new ColumnMappingAttribute();
            this.LinkSlot23 = new ColumnMappingAttribute();
            this.LinkSlot20 = new ColumnMappingAttribute();
            this.LinkSlot02 = new ColumnMappingAttribute();
            this.LinkSlot05 = new ColumnMappingAttribute();
            this.LinkSlot04 = new ColumnMappingAttribute();
            this.LinkSlot06 = new ColumnMappingAttribute();
            this.LinkSlot12 = new ColumnMappingAttribute();
            this.LinkSlot13 = new ColumnMappingAttribute();
            this.LinkSlot17 = new ColumnMappingAttribute();
            this.LinkSlot15 = new ColumnMappingAttribute();
            this.LinkSlot16 = new ColumnMappingAttribute();
            this.LinkSlot18 = new ColumnMappingAttribute();
            this.LinkSlot19 = new ColumnMappingAttribute();
            this.LinkSlot14 = new ColumnMappingAttribute();
            this.LinkSlot24 = new ColumnMappingAttribute();

            // Zero is the "not found" value that ResolveCurrentObject checks, and the poller fills
            // it in later.
            this.LinkSlot13.RelativeOffset = 0;
            this.LinkSlot13.Address = 23336994L;
            this.LinkSlot04.Address = 0L;
            this.LinkSlot26.Address = 0L;
            this.LinkSlot20.Address = 0L;
            this.LinkSlot06.Address = 0L;
            this.LinkSlot21.Address = 0L;
            this.LinkSlot22.Address = 0L;
            this.LinkSlot23.Address = 0L;
            this.LinkSlot18.Address = 0L;
            this.LinkSlot01.Address = 0L;
            this.LinkSlot25.Address = 0L;
            this.LinkSlot02.Address = 0L;
            this.LinkSlot05.Address = 0L;
            this.LinkSlot07.Address = 0L;
            this.LinkSlot03.Address = 0L;

            // These three values are overwritten further down, so only the later assignments take
            // effect.
            this.LinkSlot17.RelativeOffset = 46365452;
            this.LinkSlot15.RelativeOffset = 46367960;
            this.LinkSlot16.RelativeOffset = 46368024;

            // Zero means not found yet. performCheckOnPerson only fills a counter while it is
            // still zero.
            this.SecondCounter = 0;
            this.ThirdCounter = 0;
            this.FourthCounter = 0;
            this.FirstCounter = 0;
            this.SixthCounter = 0;
            this.CurrentCounter = 0;

            this.SetFlags(2);

            this.SeventhCounter = 50907888;

            // Example: 50907888 + 76 = 50907964.
            this.LinkSlot12.RelativeOffset = this.SeventhCounter + 76;

            this.LinkSlot17.RelativeOffset = 50915488;
            this.LinkSlot17.UseBaseAddress = true;
            this.LinkSlot17.IsReadOnly = false;
            this.LinkSlot17.IsPointerTarget = true;

            this.LinkSlot11.RelativeOffset = 39953736;

            this.LinkSlot15.RelativeOffset = 50906408;
            this.LinkSlot15.UseBaseAddress = true;
            this.LinkSlot15.IsReadOnly = false;
            this.LinkSlot15.IsPointerTarget = true;

            this.LinkSlot16.RelativeOffset = 50906448;
            this.LinkSlot16.UseBaseAddress = true;
            this.LinkSlot16.IsReadOnly = false;
            this.LinkSlot16.IsPointerTarget = true;

            // Derived from the LinkSlot17 value set above: 50915488 - 6024 + 8 = 50909472. It must
            // stay after that assignment.
            this.LinkSlot24.RelativeOffset = this.LinkSlot17.RelativeOffset - 6024 + 8;
            this.LinkSlot24.UseBaseAddress = true;
            this.LinkSlot24.IsReadOnly = false;
            this.LinkSlot24.IsPointerTarget = true;

            OffsetTable4.PrimaryRecordKind = ScanMode3.Extended;
            OffsetTable4.SecondaryRecordKind = ScanMode3.Extended;
            MemoryOffsets2.CurrentEdition = ScanMode3.Extended;
            StandingOffsets.platformFlag = ScanMode3.Extended;
            ExtraOffsets.defaultScanMode = ScanMode3.Extended;
            OffsetTable2.PrimaryVersion = ScanMode3.Extended;
        }

        internal override void Reset()
        {
            this.pendingItems.Clear();

            this.pendingItems.Add(FilterKind.ForJsAPIAccess);
        }

        internal override bool HasPending()
        {
            return true;
        }

        /// <summary>
        /// Fills the LinkSlot18, LinkSlot02 and LinkSlot06 addresses with the first int of a
        /// language, a birth city and a stadium, each taken from the first loaded object that has
        /// one. An exception is logged, and any slot not reached keeps its old value.
        /// </summary>
        internal override void OnStateRestored(MemoryScanner a)
        {
            try
            {
                if (DataLoader.Players != null)
                {

                    Predicate<ZalsaTia.GameObjects.Player> predicate = FindPlayerWithLanguage;

                    Player player = DataLoader.Players.Find(predicate);

                    if (player != null)
                    {
                        int addr = ProcessMemory.ReadInt32(player.Languages.First().Language.MemoryAddress);

                        this.LinkSlot18.Address = addr;
                    }

                    // The language player is reused when it also has a birth city. Otherwise a new
                    // search runs, and if nothing is found the slot stays unchanged.
                    if (player == null || player.CityOfBirth == null)
                    {
                        Predicate<Player> predicate2 = FindPlayerWithCityOfBirth;

                        player = DataLoader.Players.Find(predicate2);
                    }

                    if (player != null)
                    {
                        int addr = ProcessMemory.ReadInt32(player.CityOfBirth.MemoryAddress);

                        this.LinkSlot02.Address = addr;
                    }
                }

                if (DataLoader.Teams != null)
                {
                    Predicate<Team> predicate = FindClubWithStadium;

                    Team club = DataLoader.Teams.Find(predicate);

                    if (club != null)
                    {
                        int addr = ProcessMemory.ReadInt32(club.Stadium.MemoryAddress);

                        this.LinkSlot06.Address = addr;
                    }
                }
            }
            catch (Exception e)
            {
                ErrorLogger.createErrorLog(e);
            }
        }

        internal override void OnStateChanged(MemoryScanner a)
        {
            SquadScanner.DefaultOffsets.ResolveGroupAddresses(a,this);      
        }

        /// <summary>
        /// Runs only while one of the four person counters is zero. A candidate is plausible when
        /// its birth year is 1900 to 2100 and the first 4 bytes of its nation are a key in
        /// cityAndLanguageAddr. The counter then set is the first zero one whose subtracted read
        /// shares foundAddr's upper 16 bits. Example: 0x12345678 &gt;&gt; 16 = 0x1234 matches a
        /// read of 0x1234ABCD. At most one counter is set per call, and true is returned for any
        /// plausible person even if none was set.
        /// </summary>
        private bool performCheckOnPerson(int subtractAddr, long foundAddr, ref Dictionary<BytePattern, List<int>> cityAndLanguageAddr)
        {
            try
            {
                if (foundAddr == 0)
                {
                    return false;
                }

                if (this.SecondCounter == 0 ||
                        this.ThirdCounter == 0 ||
                        this.SixthCounter == 0 ||
                        this.FourthCounter == 0)
                {
                    Person person = new Person(subtractAddr);

                    int val = person.Born.Year;

                    long shiftedSector = foundAddr >> 16;

                    if (person.Nation != null && val >= 1900 && val <= 2100 && cityAndLanguageAddr.ContainsKey(new BytePattern(ProcessMemory.ReadBytesAt(person.Nation.MemoryAddress, 4u), true)))
                    {
                        int perStatus = ProcessMemory.ReadInt32(subtractAddr - OffsetTable4.TableOffset23);

                        if (this.SecondCounter == 0 && (shiftedSector ^ (perStatus >> 16)) == 0L)
                        {
                            this.SecondCounter = Convert.ToInt32(foundAddr);

                            this.foundAddresses.Add(foundAddr);

                            if (this.LinkSlot05.Address == 0L)
                            {
                                this.LinkSlot05.Address = ProcessMemory.ReadInt32(person.Nation.MemoryAddress);
                            }
                        }
                        else if (this.FourthCounter == 0 && (shiftedSector ^ (ProcessMemory.ReadInt32(subtractAddr - ShortOffsetTable.Offset02) >> 16)) == 0L)
                        {
                            this.FourthCounter = Convert.ToInt32(foundAddr);

                            this.foundAddresses.Add(foundAddr);
                        }
                        else if (this.ThirdCounter == 0 && (shiftedSector ^ (ProcessMemory.ReadInt32(subtractAddr - VersionOffsets.teamOffset) >> 16)) == 0L)
                        {
                            this.ThirdCounter = Convert.ToInt32(foundAddr);

                            this.foundAddresses.Add(foundAddr);
                        }
                        else if (this.SixthCounter == 0 && (shiftedSector ^ (ProcessMemory.ReadInt32(subtractAddr - OffsetTable.ConfigOffset14) >> 16)) == 0L)
                        {
                            this.SixthCounter = Convert.ToInt32(foundAddr);

                            this.foundAddresses.Add(foundAddr);
                        }

                        if (this.LinkSlot05.Address == 0L)
                        {
                            this.LinkSlot05.Address = ProcessMemory.ReadInt32(person.Nation.MemoryAddress);
                        }

                        return true;
                    }

                    int age;

                    // Agent fallback: accepted only for ages 11 to 89 with the same upper-16-bit
                    // match, and the result is always false.
                    if (this.FirstCounter == 0)
                    {
                        Agent one = new Agent(subtractAddr - OverrideOffsets.OverrideOffset11);

                        age = one.Age;

                        if (age > 10 && age < 90 && (shiftedSector ^ (ProcessMemory.ReadInt32(subtractAddr - OverrideOffsets.OverrideOffset11) >> 16)) == 0L)
                        {
                            this.FirstCounter = Convert.ToInt32(foundAddr);

                            this.foundAddresses.Add(foundAddr);
                        }
                    }
                }

                return false;
            }
            catch (Exception e)
            {
                ErrorLogger.createErrorLog(e);


                return false;
            }

        }

        /// <summary>
        /// Returns true at once when LinkSlot03 already equals a non-zero foundAddr. Otherwise it
        /// tests only while LinkSlot03 is unset, accepting at least one team, reputation 1 to
        /// 10000, founded year 0 to 2100 and known nation bytes. On acceptance it also fills the
        /// empty nation and team slots.
        /// </summary>
        private bool performCheckOnClub(int subtractAddr, long foundAddr, ref Dictionary<BytePattern, List<int>> cityAndLanguageAddr)
        {
            try
            {
                if (this.LinkSlot03.Address == foundAddr && foundAddr != 0)
                {
                    return true;
                }

                if (this.LinkSlot03.Address == 0 && foundAddr != 0)
                {
                    Club club = new Club(subtractAddr);

                    int val = club.YearFounded;

                    short a1 = club.Reputation;

                    Team[] t = club.Teams;

                    if (t != null && t.Length > 0 && a1 > 0 && a1 <= 10000 && val >= 0 && val <= 2100 && cityAndLanguageAddr.ContainsKey(new BytePattern(ProcessMemory.ReadBytesAt(club.Nation.MemoryAddress, 4u), true)))
                    {
                        this.LinkSlot03.Address = foundAddr;

                        this.foundAddresses.Add(foundAddr);

                        if (this.LinkSlot05.Address == 0L)
                        {
                            this.LinkSlot05.Address = ProcessMemory.ReadInt32(club.Nation.MemoryAddress);
                        }

                        if (this.LinkSlot07.Address == 0L && t.Count() > 0)
                        {
                            this.LinkSlot07.Address = ProcessMemory.ReadInt32(t.First().MemoryAddress);
                        }

                        return true;
                    }
                }

                return false;
            }
            catch (Exception e)
            {
                ErrorLogger.createErrorLog(e);

                return false;
            }

        }

        private static bool FindPlayerWithLanguage(Player p)
        {
            return p.Languages.Count > 0;
        }

        private static bool FindPlayerWithCityOfBirth(Player p)
        {
            return p.CityOfBirth != null;
        }

        private static bool FindClubWithStadium(Team t)
        {
            return t.Stadium != null && t.Stadium.MemoryAddress != 0;
        }
    }
}
