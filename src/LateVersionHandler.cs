using System;
using System.Collections.Generic;
using System.Linq;
using ZalsaTia.GameObjects;
using ZalsaTia.ProcessFunctions;

/// <summary>
/// The second game build, recognised by its version text. Its address table is built once in the
/// constructor and handed out through GetProcessor().
/// </summary>
internal sealed class LateVersionHandler : GameContext
{
    private List<string> supportedVersions;
    private bool isVerified;
    private string versionLabel;
    private MessageProcessor addressTable;

    public LateVersionHandler()
    {
        SetAddressTable(new LateVersionState());
        SetSupportedVersions(new List<string>());
        // Only this one version string is accepted, so in strict mode the process must match it
        // exactly.
        GetVersionNames().Add(StringResolver.ResolveString(982724637));
    }

    public override List<string> GetVersionNames()
    {
        return supportedVersions;
    }

    public void SetSupportedVersions(List<string> versions)
    {
        supportedVersions = versions;
    }

    public bool IsHidden()
    {
        return false;
    }

    public bool IsVerified()
    {
        return isVerified;
    }

    public void SetVerified(bool verified)
    {
        isVerified = verified;
    }

    public override ScanMode GetPriority()
    {
        return ScanMode.Standard;
    }

    public override string GetDisplayName()
    {
        return versionLabel;
    }

    public void SetVersionLabel(string label)
    {
        versionLabel = label;
    }

    public string GetDescription()
    {
        return StringResolver.ResolveString(982729207);
    }

    public bool IsPreview()
    {
        return false;
    }

    public override MessageProcessor GetProcessor()
    {
        return addressTable;
    }

    private void SetAddressTable(MessageProcessor table)
    {
        addressTable = table;
    }

    /// <summary>
    /// In strict mode the process version must equal one of the supported strings, compared
    /// case-sensitively with the invariant culture. An empty list matches nothing. Any other mode
    /// accepts the process without checking. The label is recorded only when true is returned.
    /// </summary>
    public override bool MatchVersion(GameProcess process, ValidationMode mode)
    {
        if (mode == ValidationMode.Strict)
        {
            bool matched = false;
            foreach (string version in GetVersionNames())
            {
                if (process.VersionDescription.Equals(version, StringComparison.InvariantCulture))
                {
                    matched = true;
                }
            }
            if (!matched)
            {
                return false;
            }
        }
        // Every lowercase 'f' in the version text becomes a space, not just the first one.
        SetVersionLabel(process.VersionDescription.Replace('f', ' '));
        return true;
    }

    /// <summary>
    /// Reads the in-game date at the base address plus LinkSlot12's offset, which the state sets to
    /// SeventhCounter + 76. Only years 2009 to 2199 pass; 2008 and 2200 are both rejected.
    /// </summary>
    public override bool HasValidBuildDate()
    {
        DateTime gameDate = ProcessMemory.ReadDate(ProcessMemory.CurrentProcess.BaseAddress + GetProcessor().LinkSlot12.RelativeOffset);
        if (gameDate.Year <= 2008 || gameDate.Year >= 2200)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// True only when the int at the base address plus SeventhCounter is positive. Zero and
    /// negative values both count as no data loaded.
    /// </summary>
    public override bool HasLoadedPlayers()
    {
        int value = ProcessMemory.ReadInt32(ProcessMemory.CurrentProcess.BaseAddress + GetProcessor().SeventhCounter);
        if (value > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Offsets for this build. Shared tables are set up first, then the link slots are created and
    /// given this build's values.
    /// </summary>
    internal sealed class LateVersionState : MessageProcessor
    {
        internal LateVersionState()
        {
            // Runs first, so the filter list holds exactly the default filter before anything else
            // is set.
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
            // This build loads the V2 offset set; the other build loads V3.
            MemoryOffsets2.LoadOffsetsV2();
            OffsetTable.ApplyCompactLayout();
            OffsetTable4.ApplyCompactLayout();
            LayoutOffsets.ApplyLayoutVariantTwo();
            OffsetTable2.ApplyOffsetsSetB();
            InjurySetup.LoadLayoutFive();

            // Every slot is created before any assignment below, so none of them is null when it
            // is set.
            LinkSlot26 = new ColumnMappingAttribute();
            LinkSlot25 = new ColumnMappingAttribute();
            LinkSlot01 = new ColumnMappingAttribute();
            LinkSlot03 = new ColumnMappingAttribute();
            LinkSlot11 = new ColumnMappingAttribute();
            // LinkSlot11 is read-only from creation. The slots that get offsets further down are
            // made writable explicitly.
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

            LinkSlot13.RelativeOffset = 0;
            LinkSlot13.Address = 23336994L;
            // These stay 0 until OnStateRestored. In this class it fills only LinkSlot18,
            // LinkSlot02 and LinkSlot06 from loaded data.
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
            // These three offsets are replaced below by this build's values. Nothing reads them in
            // between.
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

            // HasLoadedPlayers reads the int at this offset, and HasValidBuildDate reads the date
            // 76 bytes past it.
            SeventhCounter = 50654512;
            // 50654512 + 76 = 50654588.
            LinkSlot12.RelativeOffset = SeventhCounter + 76;

            LinkSlot11.RelativeOffset = 39953736;

            LinkSlot15.RelativeOffset = 50653032;
            LinkSlot15.UseBaseAddress = true;
            LinkSlot15.IsReadOnly = false;
            LinkSlot15.IsPointerTarget = true;

            LinkSlot16.RelativeOffset = 50653072;
            LinkSlot16.UseBaseAddress = true;
            LinkSlot16.IsReadOnly = false;
            LinkSlot16.IsPointerTarget = true;

            LinkSlot17.RelativeOffset = 50662108;
            LinkSlot17.UseBaseAddress = true;
            LinkSlot17.IsReadOnly = false;
            LinkSlot17.IsPointerTarget = true;

            // Must follow the LinkSlot17 assignment above: 50662108 - 6024 + 8 = 50656092. Placed
            // earlier, it would be based on 46365452 instead.
            LinkSlot24.RelativeOffset = LinkSlot17.RelativeOffset - 6024 + 8;
            LinkSlot24.UseBaseAddress = true;
            LinkSlot24.IsReadOnly = false;
            LinkSlot24.IsPointerTarget = true;

            // For this build three record kinds are Legacy and three are Standard. The other build
            // sets all six to Current.
            OffsetTable4.PrimaryRecordKind = ScanMode3.Legacy;
            OffsetTable4.SecondaryRecordKind = ScanMode3.Legacy;
            MemoryOffsets2.CurrentEdition = ScanMode3.Legacy;
            StandingOffsets.platformFlag = ScanMode3.Standard;
            ExtraOffsets.defaultScanMode = ScanMode3.Standard;
            OffsetTable2.PrimaryVersion = ScanMode3.Standard;
        }

        /// <summary>
        /// Clearing first means repeated calls never stack duplicate default filters.
        /// </summary>
        internal override void Reset()
        {
            pendingItems.Clear();
            pendingItems.Add(FilterKind.Default);
        }

        /// <summary>
        /// Always reports pending work.
        /// </summary>
        internal override bool HasPending()
        {
            return true;
        }

        /// <summary>
        /// Learns codes from the first loaded player and team that carry the needed data. A slot
        /// whose source is missing keeps the 0 from the constructor. Any exception is logged and
        /// swallowed, so slots set before the failure keep their new values.
        /// </summary>
        internal override void OnStateRestored(MemoryScanner scanner)
        {
            try
            {
                if (DataLoader.Players != null)
                {
                    // List.Find returns null when no player has a language.
                    Player player = DataLoader.Players.Find(HasLanguages);
                    if (player != null)
                    {
                        // Only the first language of the found player is read.
                        int languageCode = ProcessMemory.ReadInt32(player.Languages.First().Language.MemoryAddress);
                        LinkSlot18.Address = languageCode;
                    }
                    // Reuses the language player when it has a birth city. Otherwise it searches
                    // again, so the two codes may come from different players.
                    if (player == null || player.CityOfBirth == null)
                    {
                        player = DataLoader.Players.Find(p => p.CityOfBirth != null);
                    }
                    if (player != null)
                    {
                        int cityCode = ProcessMemory.ReadInt32(player.CityOfBirth.MemoryAddress);
                        LinkSlot02.Address = cityCode;
                    }
                }
                if (DataLoader.Teams != null)
                {
                    // Teams whose stadium address is 0 are skipped, so no read is made at address
                    // 0.
                    Team team = DataLoader.Teams.Find(t => t.Stadium != null && t.Stadium.MemoryAddress != 0);
                    if (team != null)
                    {
                        int stadiumCode = ProcessMemory.ReadInt32(team.Stadium.MemoryAddress);
                        LinkSlot06.Address = stadiumCode;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.createErrorLog(ex);
            }
        }

        internal override void OnStateChanged(MemoryScanner scanner)
        {
            SquadScanner.DefaultOffsets.ResolveGroupAddresses(scanner, this);
        }

        /// <summary>
        /// Find uses this to pick the first player with at least one language.
        /// </summary>
        private static bool HasLanguages(Player player)
        {
            return player.Languages.Count > 0;
        }
    }
}
