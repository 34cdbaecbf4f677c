/*
 * Describes one supported game build to the scanning framework. GameSession reports which version
 * strings it accepts, how to name the attached build, and whether process memory holds a plausible
 * build date and a non-empty player count. Its constructor creates a PlayerScanState, whose
 * constructor reconfigures many static offset tables and defines the memory slots that the two
 * memory checks read through. OnStateRestored fills three slot addresses with values read through
 * loaded player and team objects. Because those tables are static, constructing a GameSession
 * changes the offsets seen by every other user of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ZalsaTia.GameObjects;
using ZalsaTia.ProcessFunctions;

internal sealed class GameSession : GameContext
{
    private string _versionName;

    public GameSession()
    {
        // All of PlayerScanState's static table setup runs again each time a GameSession is
        // constructed.
        CurrentState = new PlayerScanState();
        VersionFilters = new List<string>();
        // The list starts with a single resolved version string, which is the only one Strict
        // matching accepts unless more are added to the list.
        VersionFilters.Add(StringResolver.ResolveString(982724737));
    }

    public List<string> VersionFilters { get; set; }

    public bool IsCustomDatabase
    {
        get { return false; }
    }

    public bool IsVersionVerified { get; set; }

    public override List<string> GetVersionNames()
    {
        // This returns the live list, not a copy, so changes made through the result change what
        // MatchVersion accepts.
        return VersionFilters;
    }

    public override ScanMode GetPriority()
    {
        return ScanMode.ByCache;
    }

    public override string GetDisplayName()
    {
        // This is null until MatchVersion accepts a process or SetVersionName is called.
        return _versionName;
    }

    public void SetVersionName(string versionName)
    {
        _versionName = versionName;
    }

    public string GetExpectedVersion()
    {
        return StringResolver.ResolveString(982729207);
    }

    public bool IsBetaBuild
    {
        get { return false; }
    }

    public MessageProcessor CurrentState { get; private set; }

    public override MessageProcessor GetProcessor()
    {
        return CurrentState;
    }

    public override bool MatchVersion(GameProcess process, ValidationMode mode)
    {
        // Strict mode requires an exact, case-sensitive invariant-culture match against any
        // filter. The loop keeps going after a match, but the outcome is the same. Any other mode
        // accepts the process without checking.
        if (mode == ValidationMode.Strict)
        {
            bool found = false;
            foreach (string filter in VersionFilters)
            {
                if (process.VersionDescription.Equals(filter, StringComparison.InvariantCulture))
                {
                    found = true;
                }
            }

            if (!found)
            {
                return false;
            }
        }

        // On acceptance, every lowercase 'f' in the version text becomes a space; for example
        // "1.2.3f4" becomes "1.2.3 4", and an uppercase 'F' is left unchanged.
        SetVersionName(process.VersionDescription.Replace('f', ' '));
        return true;
    }

    public override bool HasValidBuildDate()
    {
        // The date is read at the base address plus LinkSlot12.RelativeOffset, which the state
        // constructor sets to SeventhCounter + 76 = 50903900.
        DateTime buildDate = ProcessMemory.ReadDate(ProcessMemory.CurrentProcess.BaseAddress + CurrentState.LinkSlot12.RelativeOffset);
        // Years 2009 to 2199 pass; 2008 and earlier, or 2200 and later, fail.
        if (buildDate.Year <= 2008 || buildDate.Year >= 2200)
        {
            return false;
        }

        return true;
    }

    public override bool HasLoadedPlayers()
    {
        // A 32-bit count is read at the base address plus 50903824. Only a positive value counts
        // as loaded, so zero or a negative value returns false.
        int count = ProcessMemory.ReadInt32(ProcessMemory.CurrentProcess.BaseAddress + CurrentState.SeventhCounter);
        if (count > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// In this scan state, the constructor fixes offsets and slots, Reset queues a single
    /// city-change filter, and the two callbacks fill or resolve addresses at run time.
    /// </summary>
    internal sealed class PlayerScanState : MessageProcessor
    {
        internal PlayerScanState()
        {
            // Reset runs first, so the pending queue holds exactly one ChangeCity item before any
            // configuration happens.
            Reset();

            StandingOffsets.BaseAddressA = 31851812;
            StandingOffsets.BaseAddressB = 42523764;

            FifthCounter = -1;
            MemoryLayout.Index03 = -1;
            MemoryLayout.Index01 = -1;
            MemoryLayout.Index02 = -1;

            // The calls below write process-wide static fields, and several tables are configured
            // more than once, for example ByteOffsetTable B, then A, then B, and MemoryLayout V2
            // then V1. Any field written by two calls keeps the value from the later call, so
            // reordering this list changes the final layout.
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

            LinkSlot26 = new ColumnMappingAttribute();
            LinkSlot25 = new ColumnMappingAttribute();
            LinkSlot01 = new ColumnMappingAttribute();
            LinkSlot03 = new ColumnMappingAttribute();
            LinkSlot11 = new ColumnMappingAttribute();
            // LinkSlot11 is marked read-only as soon as it is created, and later gets only a
            // relative offset.
            LinkSlot11.IsReadOnly = true;
            LinkSlot07 = new ColumnMappingAttribute();
            LinkSlot22 = new ColumnMappingAttribute();
            LinkSlot21 = new ColumnMappingAttribute();
            LinkSlot23 = new ColumnMappingAttribute();
            LinkSlot20 = new ColumnMappingAttribute();
            LinkSlot02 = new ColumnMappingAttribute();
            LinkSlot05 = new ColumnMappingAttribute();
            LinkSlot04 = new ColumnMappingAttribute();
            LinkSlot06 = new ColumnMappingAttribute();
            LinkSlot12 = new ColumnMappingAttribute();
            LinkSlot13 = new ColumnMappingAttribute();
            LinkSlot17 = new ColumnMappingAttribute();
            LinkSlot15 = new ColumnMappingAttribute();
            LinkSlot16 = new ColumnMappingAttribute();
            LinkSlot18 = new ColumnMappingAttribute();
            LinkSlot19 = new ColumnMappingAttribute();
            LinkSlot14 = new ColumnMappingAttribute();
            LinkSlot24 = new ColumnMappingAttribute();

            /**************** Cities ****************************/
            LinkSlot13.RelativeOffset = 0;
            LinkSlot13.Address = 23336994L;

            // These slots start with address 0. OnStateRestored later fills LinkSlot18, LinkSlot02
            // and LinkSlot06 from process memory, while the others stay at 0 in this state.
            LinkSlot04.Address = 0L;
            LinkSlot26.Address = 0L;
            LinkSlot20.Address = 0L;
            LinkSlot06.Address = 0L;
            LinkSlot21.Address = 0L;
            LinkSlot22.Address = 0L;
            LinkSlot23.Address = 0L;
            LinkSlot18.Address = 0L;
            LinkSlot01.Address = 0L;
            LinkSlot25.Address = 0L;
            LinkSlot02.Address = 0L;
            LinkSlot05.Address = 0L;
            LinkSlot07.Address = 0L;
            LinkSlot03.Address = 0L;

            // These relative offsets are replaced further down by the values used at run time.
            LinkSlot17.RelativeOffset = 46365452;
            LinkSlot15.RelativeOffset = 46367960;
            LinkSlot16.RelativeOffset = 46368024;

            SecondCounter = 0;
            ThirdCounter = 0;
            FourthCounter = 0;
            FirstCounter = 0;
            SixthCounter = 0;
            CurrentCounter = 0;

            SetFlags(2);

            // SeventhCounter is also the base for LinkSlot12 (50903824 + 76 = 50903900), so the
            // two move together if it changes.
            SeventhCounter = 50903824;
            LinkSlot12.RelativeOffset = SeventhCounter + 76;

            LinkSlot17.RelativeOffset = 50911424;
            LinkSlot17.UseBaseAddress = true;
            LinkSlot17.IsReadOnly = false;
            LinkSlot17.IsPointerTarget = true;

            LinkSlot11.RelativeOffset = 39953736;

            LinkSlot15.RelativeOffset = 50902344;
            LinkSlot15.UseBaseAddress = true;
            LinkSlot15.IsReadOnly = false;
            LinkSlot15.IsPointerTarget = true;

            LinkSlot16.RelativeOffset = 50902384;
            LinkSlot16.UseBaseAddress = true;
            LinkSlot16.IsReadOnly = false;
            LinkSlot16.IsPointerTarget = true;

            // 50911424 - 6024 + 8 = 50905408. This needs the final LinkSlot17 value; computing it
            // before that assignment would start from 46365452 instead.
            LinkSlot24.RelativeOffset = LinkSlot17.RelativeOffset - 6024 + 8;
            LinkSlot24.UseBaseAddress = true;
            LinkSlot24.IsReadOnly = false;
            LinkSlot24.IsPointerTarget = true;

            OffsetTable4.PrimaryRecordKind = ScanMode3.Fm2018;
            OffsetTable4.SecondaryRecordKind = ScanMode3.Fm2018;
            MemoryOffsets2.CurrentEdition = ScanMode3.Fm2018;
            StandingOffsets.platformFlag = ScanMode3.Fm2018;
            ExtraOffsets.defaultScanMode = ScanMode3.Fm2018;
            OffsetTable2.PrimaryVersion = ScanMode3.Fm2018;
        }

        internal override void Reset()
        {
            // Any queued items are dropped, leaving exactly one ChangeCity item.
            this.pendingItems.Clear();
            this.pendingItems.Add(FilterKind.ChangeCity);
        }

        internal override bool HasPending()
        {
            // Pending work is always reported, whatever the queue holds.
            return true;
        }

        internal override void OnStateRestored(MemoryScanner scanner)
        {
            try
            {
                if (DataLoader.Players != null)
                {
                    // The first player with at least one language supplies LinkSlot18: the 32-bit
                    // value stored at that language's memory address becomes the slot address.
                    Player player = DataLoader.Players.Find(p => p.Languages.Count > 0);
                    if (player != null)
                    {
                        int language = ProcessMemory.ReadInt32(player.Languages.First().Language.MemoryAddress);
                        LinkSlot18.Address = language;
                    }

                    // If that player has no city of birth, the search starts again for any player
                    // that has one, so the language and city values may come from different
                    // players.
                    if (player == null || player.CityOfBirth == null)
                    {
                        player = DataLoader.Players.Find(p => p.CityOfBirth != null);
                    }

                    if (player != null)
                    {
                        int city = ProcessMemory.ReadInt32(player.CityOfBirth.MemoryAddress);
                        LinkSlot02.Address = city;
                    }
                }

                if (DataLoader.Teams != null)
                {
                    // Only a team whose stadium has a non-zero memory address is used; the 32-bit
                    // value stored there becomes LinkSlot06's address.
                    Team team = DataLoader.Teams.Find(t => t.Stadium != null && t.Stadium.MemoryAddress != 0);
                    if (team != null)
                    {
                        int stadium = ProcessMemory.ReadInt32(team.Stadium.MemoryAddress);
                        LinkSlot06.Address = stadium;
                    }
                }
            }
            catch (Exception erro)
            {
                // Any failure is logged and swallowed, so slot addresses set before the failure
                // keep their new values and the rest keep their old ones.
                ErrorLogger.createErrorLog(erro);
            }
        }

        internal override void OnStateChanged(MemoryScanner scanner)
        {
            SquadScanner.DefaultOffsets.ResolveGroupAddresses(scanner, this);
        }
    }
}
