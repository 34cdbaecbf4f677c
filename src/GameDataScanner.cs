/*
 * Describes one game build for a process memory scanner. It decides whether an attached process
 * matches this build and checks that the process holds a plausible save date and a nonzero player
 * count. It also supplies a nested session that holds the memory addresses used to read data. The
 * constructor creates the session first and then seeds a single version filter. The session
 * constructor configures the offset tables it calls into and sets per-slot addresses relative to
 * the process base. Once data is loaded, OnStateRestored copies addresses taken from suitable
 * players and teams into link slots, and OnStateChanged hands the session to the squad scanner.
 */
using ZalsaTia.GameObjects;
using ZalsaTia.ProcessFunctions;
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class GameDataScanner : GameContext
{
	internal sealed class ScanSession : MessageProcessor
	{
		/// <summary>
		/// Reset runs first, so pendingItems holds only the Pattern entry before any offset table
		/// is configured.
		/// </summary>
		internal ScanSession()
		{
            Reset();
            StandingOffsets.BaseAddressA = 31851812;
            StandingOffsets.BaseAddressB = 42523764;
            FifthCounter = -1;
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
            MemoryOffsets2.LoadOffsetsV2();
            OffsetTable.ApplyCompactLayout();
            OffsetTable4.ApplyCompactLayout();
            LayoutOffsets.ApplyLayoutVariantTwo();
            OffsetTable2.ApplyOffsetsSetB();
            InjurySetup.LoadLayoutFive();

            // Every link slot gets a fresh mapping before any is assigned below; LinkSlot11 is the
            // only one marked read-only at creation.
            LinkSlot26 = new ColumnMappingAttribute();
            LinkSlot25 = new ColumnMappingAttribute();
            LinkSlot01 = new ColumnMappingAttribute();
            LinkSlot03 = new ColumnMappingAttribute();
            LinkSlot11 = new ColumnMappingAttribute();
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

            // LinkSlot13 is the one slot here given a nonzero absolute address. The others start
            // at 0, and LinkSlot18, LinkSlot02 and LinkSlot06 are filled in later by
            // OnStateRestored.
            LinkSlot13.RelativeOffset = 0;
            LinkSlot13.Address = 23336994L;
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
            // LinkSlot17, LinkSlot15 and LinkSlot16 are given other relative offsets again further
            // down in this constructor.
            LinkSlot17.RelativeOffset = 46365452;
            LinkSlot15.RelativeOffset = 46367960;
            LinkSlot16.RelativeOffset = 46368024;

            // All counters start at zero except SeventhCounter, which is set after SetFlags(2) and
            // later serves both as the player-count offset and, plus 76, as the save-date offset.
            SecondCounter = 0;
            ThirdCounter = 0;
            FourthCounter = 0;
            FirstCounter = 0;
            SixthCounter = 0;
            CurrentCounter = 0;
            SetFlags(2);
            SeventhCounter = 50719472;
            // The save date sits 76 bytes past the count that HasLoadedPlayers reads: 50719472 + 76 =
            // 50719548. Both are taken from the process base address.
            LinkSlot12.RelativeOffset = SeventhCounter + 76;
            LinkSlot11.RelativeOffset = 39953736;

            // LinkSlot15, 16, 17 and 24 share one setup: an offset from the process base address,
            // writable, and marked as a pointer target.
            LinkSlot15.RelativeOffset = 50717992;
            LinkSlot15.UseBaseAddress = true;
            LinkSlot15.IsReadOnly = false;
            LinkSlot15.IsPointerTarget = true;

            LinkSlot16.RelativeOffset = 50718032;
            LinkSlot16.UseBaseAddress = true;
            LinkSlot16.IsReadOnly = false;
            LinkSlot16.IsPointerTarget = true;

            LinkSlot17.RelativeOffset = 50727068;
            LinkSlot17.UseBaseAddress = true;
            LinkSlot17.IsReadOnly = false;
            LinkSlot17.IsPointerTarget = true;

            LinkSlot24.RelativeOffset = 50721052;
            LinkSlot24.UseBaseAddress = true;
            LinkSlot24.IsReadOnly = false;
            LinkSlot24.IsPointerTarget = true;

            // The two OffsetTable4 record kinds and the MemoryOffsets2 edition use Standard, while
            // the standing, extra and OffsetTable2 settings use Extended.
            OffsetTable4.PrimaryRecordKind = ScanMode3.Standard;
            OffsetTable4.SecondaryRecordKind = ScanMode3.Standard;
            MemoryOffsets2.CurrentEdition = ScanMode3.Standard;
            StandingOffsets.platformFlag = ScanMode3.Extended;
            ExtraOffsets.defaultScanMode = ScanMode3.Extended;
            OffsetTable2.PrimaryVersion = ScanMode3.Extended;
        }

        /// <summary>
        /// The list is cleared before the Pattern entry is added, so repeated calls leave exactly
        /// one entry rather than growing the list.
        /// </summary>
        internal override void Reset()
        {
            pendingItems.Clear();
            pendingItems.Add(FilterKind.Pattern);
        }

        /// <summary>
        /// Reports pending work on every call, whatever pendingItems contains.
        /// </summary>
        internal override bool HasPending()
        {
            return true;
        }

        /// <summary>
        /// Fills three slots from loaded game objects: the first language of the first player with
        /// any languages goes to LinkSlot18, a player's city of birth to LinkSlot02, and a team's
        /// stadium to LinkSlot06. A null player or team list skips its block. Any exception is
        /// logged rather than thrown, and slots assigned before the failure keep their new values.
        /// </summary>
        internal override void OnStateRestored(MemoryScanner a)
        {

            try
            {

                if (DataLoader.Players != null)
                {
                    var player = DataLoader.Players.Find((ZalsaTia.GameObjects.Player n) => n.Languages.Count > 0);
                    if (player != null)
                    {
                        // The 32-bit value stored at the object's MemoryAddress becomes the slot's
                        // address, so the slot follows where that object points rather than the
                        // object itself.
                        int languageAddress = ProcessMemory.ReadInt32(player.Languages.First().Language.MemoryAddress);
                        LinkSlot18.Address = languageAddress;
                    }

                    // If the player picked for languages has no city of birth, a second search
                    // takes the first player that has one. If none has, LinkSlot02 keeps its
                    // earlier value.
                    if (player == null || player.CityOfBirth == null)
                    {
                        player = DataLoader.Players.Find((ZalsaTia.GameObjects.Player n) => n.CityOfBirth != null);
                    }

                    if (player != null)
                    {
                        int cityAddress = ProcessMemory.ReadInt32(player.CityOfBirth.MemoryAddress);
                        LinkSlot02.Address = cityAddress;
                    }
                }

                if (DataLoader.Teams != null)
                {
                    // Only a team whose stadium exists and has a nonzero MemoryAddress is used, so
                    // no read is made at address 0.
                    var team = DataLoader.Teams.Find((ZalsaTia.GameObjects.Team n) => n.Stadium != null && n.Stadium.MemoryAddress != 0);
                    if (team != null)
                    {
                        int stadiumAddress = ProcessMemory.ReadInt32(team.Stadium.MemoryAddress);
                        LinkSlot06.Address = stadiumAddress;
                    }
                }
            }
            catch (Exception exception)
            {
                ErrorLogger.createErrorLog(exception);
            }

        }

        /// <summary>
        /// Runs on every state change, passing the scanner and this session to the default squad
        /// offsets so that group addresses are resolved against this build's slots.
        /// </summary>
        internal override void OnStateChanged(MemoryScanner a)
        {
            SquadScanner.DefaultOffsets.ResolveGroupAddresses(a, this);
        }
    }

    /// <summary>
    /// These are the version strings accepted by MatchVersion in Strict mode; the constructor seeds
    /// the list with one resolved string.
    /// </summary>
    private List<string> versionFilters;
    private bool isVersionLocked;
    /// <summary>
    /// Set by MatchVersion and returned by GetDisplayName; it stays null until a version has
    /// matched.
    /// </summary>
    private string cleanedVersion;
    private MessageProcessor session;
    public GameDataScanner()
    {
        // The session is set before the filters are built, so GetProcessor returns it from
        // construction onward.
        SetSession(new GameDataScanner.ScanSession());
        VersionFilters = new List<string>();
        VersionFilters.Add(StringResolver.ResolveString(982716385));
    }

    public List<string> VersionFilters
    {
        get { return versionFilters; }
        set { versionFilters = value; }
    }

    public override bool IsPaused()
    {
        return false;
    }

    public bool IsVersionLocked
    {
        get { return isVersionLocked; }
        set { isVersionLocked = value; }
    }

    public override List<string> GetVersionNames()
    {
        return VersionFilters;
    }

    public override ScanMode GetPriority()
    {
        return ScanMode.Passive;
    }

    public override string GetDisplayName()
    {
        return cleanedVersion;
    }

    public void SetCleanedVersion(string a)
    {
        cleanedVersion = a;
    }

    public string GetLabel()
    {
        return StringResolver.ResolveString(982729207);
    }

    public bool IsLegacy
    {
        get { return false; }
    }

    public override MessageProcessor GetProcessor()
    {
        return session;
    }

    private void SetSession(MessageProcessor a)
    {
        session = a;
    }

    /// <summary>
    /// In Strict mode the process's version description must equal one of the filters under an
    /// invariant-culture comparison, otherwise the method returns false. Every other mode accepts
    /// any process. The loop keeps checking after a hit, which does not change the outcome.
    /// </summary>
    public override bool MatchVersion(ZalsaTia.ProcessFunctions.GameProcess a, ValidationMode b)
    {
        if (b == ValidationMode.Strict)
        {
            bool matched = false;
            foreach (var filter in VersionFilters)
            {
                if (a.VersionDescription.Equals(filter, StringComparison.InvariantCulture))
                {
                    matched = true;
                }
            }

            if (!matched)
            {
                return false;
            }
        }

        // Every 'f' in the description becomes a space, for example "1.0f" becomes "1.0 ", and the
        // result is stored as the display name.
        SetCleanedVersion(a.VersionDescription.Replace('f', ' '));
        return true;
    }

    public override bool HasValidBuildDate()
    {
        // The date is read from the process base address plus LinkSlot12's offset, which the
        // session constructor set to SeventhCounter + 76.
        System.DateTime saveDate = ProcessMemory.ReadDate(ProcessMemory.CurrentProcess.BaseAddress + GetProcessor().LinkSlot12.RelativeOffset);

        // Only years 2009 through 2199 pass; a date in 2008 or 2200 makes the check fail.
        if (saveDate.Year <= 2008 || saveDate.Year >= 2200)
        {
            return false;
        }

        return true;
    }

    public override bool HasLoadedPlayers()
    {
        // A count of zero or below, such as before a save is loaded, returns false.
        int count = ProcessMemory.ReadInt32(ProcessMemory.CurrentProcess.BaseAddress + GetProcessor().SeventhCounter);
        if (count > 0)
        {
            return true;
        }

        return false;
    }
}
