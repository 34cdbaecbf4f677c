/*
 * Describes one game build as a GameContext whose processor is a GameDataReader and whose list of
 * accepted version names starts with a single entry. Under strict validation MatchVersion accepts
 * a process only if its version description equals one of those names, and in any other mode it
 * accepts every process; on success it records a display name. HasValidBuildDate and
 * HasLoadedPlayers read the target process's memory at offsets that the GameDataReader constructor
 * sets. GameDataReader sets many shared static offset tables in a fixed order, builds its link
 * slots, and fills three slot addresses from loaded players and teams when state is restored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalsaTia.GameObjects;
using ZalsaTia.ProcessFunctions;

internal sealed class GameVersion : GameContext
{
    private List<string> supportedVersions;

    private bool isLoaded;

    private string versionName;

    private MessageProcessor processor;

    public GameVersion()
    {
        this.SetProcessor(new GameDataReader());
        this.SetSupportedVersions(new List<string>());
        // This list is what strict matching compares against, so adding names here widens the set
        // of builds accepted under ValidationMode.Strict.
        this.GetVersionNames().Add(StringResolver.ResolveString(982724617));
    }

    public override List<string> GetVersionNames()
    {
        return this.supportedVersions;
    }

    public void SetSupportedVersions(List<string> a)
    {
        this.supportedVersions = a;
    }

    public bool IsRequired()
    {
        return false;
    }

    public bool GetIsLoaded()
    {
        return this.isLoaded;
    }

    public void SetIsLoaded(bool a)
    {
        this.isLoaded = a;
    }

    public override ScanMode GetPriority()
    {
        return ScanMode.Standard;
    }

    public override string GetDisplayName()
    {
        return this.versionName;
    }

    public void SetVersionName(string a)
    {
        this.versionName = a;
    }

    public string GetProfileLabel()
    {
        return StringResolver.ResolveString(982729207);
    }

    public bool IsFinished()
    {
        return false;
    }

    public override MessageProcessor GetProcessor()
    {
        return this.processor;
    }

    private void SetProcessor(MessageProcessor a)
    {
        this.processor = a;
    }

    public override bool MatchVersion(GameProcess a, ValidationMode b)
    {
        if (b == ValidationMode.Strict)
        {
            bool c = false;
            // The loop checks every name without stopping early; a single exact, case-sensitive
            // match is enough.
            foreach (string d in this.GetVersionNames())
            {
                if (a.VersionDescription.Equals(d, StringComparison.InvariantCulture))
                {
                    c = true;
                }
            }

            if (!c)
            {
                return false;
            }
        }

        // Every 'f' in the description becomes a space, so "abf" is shown as "ab ".
        this.SetVersionName(a.VersionDescription.Replace('f', ' '));
        return true;
    }

    public override bool HasValidBuildDate()
    {
        // The date is read at SeventhCounter + 76, which is 50719440 + 76 = 50719516 for this
        // reader.
        DateTime a = ProcessMemory.ReadDate(ProcessMemory.CurrentProcess.BaseAddress + this.GetProcessor().LinkSlot12.RelativeOffset);
        // Both bounds are exclusive, so only years 2009 through 2199 pass, and the 1900 fallback
        // from GetGameDate fails.
        if (a.Year > 2008 && a.Year < 2200)
        {
            return true;
        }

        return false;
    }

    public override bool HasLoadedPlayers()
    {
        // Zero or any negative count means no players are loaded.
        int a = ProcessMemory.ReadInt32(ProcessMemory.CurrentProcess.BaseAddress + this.GetProcessor().SeventhCounter);
        if (a > 0)
            return true;

        return false;
    }

    internal sealed class GameDataReader : MessageProcessor
    {
        internal GameDataReader()
        {
            // Reset runs first, so pendingItems holds exactly one FilterKind.Standard before the
            // shared tables are set.
            this.Reset();
            // These setup calls write static state that every reader shares, and several of them
            // run twice with others in between; where two calls set the same fields, the later one
            // wins, so reordering this list can change the final layout.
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
            MemoryOffsets2.LoadOffsetsV2();
            OffsetTable.ApplyCompactLayout();
            OffsetTable4.ApplyCompactLayout();
            LayoutOffsets.ApplyLayoutVariantTwo();
            OffsetTable2.ApplyOffsetsSetB();
            InjurySetup.LoadLayoutFive();

            LinkSlot26 = new ColumnMappingAttribute();
            LinkSlot25 = new ColumnMappingAttribute();
            LinkSlot01 = new ColumnMappingAttribute();
            LinkSlot03 = new ColumnMappingAttribute();

            LinkSlot11 = new ColumnMappingAttribute();
            // This slot is created read-only, while slots 15, 16, 17 and 24 are explicitly made
            // writable further down.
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

            // Slot 13 is the only one here given a nonzero address; slots 18, 02 and 06 are zeroed
            // here and filled in later by OnStateRestored.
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

            LinkSlot17.RelativeOffset = 46365452;

            LinkSlot15.RelativeOffset = 46367960;
            LinkSlot16.RelativeOffset = 46368024;
            SecondCounter = 0;
            ThirdCounter = 0;
            FourthCounter = 0;
            FirstCounter = 0;
            SixthCounter = 0;
            CurrentCounter = 0;

            this.SetFlags(2);

            // Both HasLoadedPlayers and GameSession2.GetBaseYear read the int at this offset.
            SeventhCounter = 50719440;
            // Deriving slot 12 from SeventhCounter keeps the date field 76 bytes past the counter;
            // changing SeventhCounter moves both reads together.
            LinkSlot12.RelativeOffset = SeventhCounter + 76;
            LinkSlot11.RelativeOffset = 39953736;
            LinkSlot15.RelativeOffset = 50717960;
            // Slots 15, 16, 17 and 24 get the same three flags and differ only in their offsets.
            LinkSlot15.UseBaseAddress = true;
            LinkSlot15.IsReadOnly = false;
            LinkSlot15.IsPointerTarget = true;
            LinkSlot16.RelativeOffset = 50718000;
            LinkSlot16.UseBaseAddress = true;
            LinkSlot16.IsReadOnly = false;
            LinkSlot16.IsPointerTarget = true;
            LinkSlot17.RelativeOffset = 50727036;
            LinkSlot17.UseBaseAddress = true;
            LinkSlot17.IsReadOnly = false;
            LinkSlot17.IsPointerTarget = true;
            LinkSlot24.RelativeOffset = 50721020;
            LinkSlot24.UseBaseAddress = true;
            LinkSlot24.IsReadOnly = false;
            LinkSlot24.IsPointerTarget = true;

            OffsetTable4.PrimaryRecordKind = ScanMode3.Standard;
            OffsetTable4.SecondaryRecordKind = ScanMode3.Standard;
            MemoryOffsets2.CurrentEdition = ScanMode3.Standard;
            StandingOffsets.platformFlag = ScanMode3.Extended;
            ExtraOffsets.defaultScanMode = ScanMode3.Extended;
            OffsetTable2.PrimaryVersion = ScanMode3.Extended;
        }

        internal override void Reset()
        {
            // Clearing before adding means repeated calls never build up duplicates.
            this.pendingItems.Clear();
            this.pendingItems.Add(FilterKind.Standard);
        }

        internal override bool HasPending()
        {
            // Pending work is reported unconditionally, whatever pendingItems holds.
            return true;
        }

        internal override void OnStateRestored(MemoryScanner a)
        {
            try
            {
                if (DataLoader.Players != null)
                {
                    // The first player with at least one language is chosen, which makes First()
                    // below safe, and the int stored at that language's address becomes slot 18's
                    // address.
                    Player player = DataLoader.Players.Find(players => { return players.Languages.Count > 0; });
                    if (player != null)
                    {
                        this.LinkSlot18.Address = ProcessMemory.ReadInt32(player.Languages.First().Language.MemoryAddress);
                    }

                    // The same player is reused for the birth city when it has one, so slots 18
                    // and 02 come from one player where possible; otherwise the first player with
                    // a city is searched for.
                    if (player == null || player.CityOfBirth == null)
                    {
                        player = DataLoader.Players.Find(players => { return players.CityOfBirth != null; });
                    }

                    if (player != null)
                    {
                        this.LinkSlot02.Address = ProcessMemory.ReadInt32(player.CityOfBirth.MemoryAddress);
                    }
                }

                if (DataLoader.Teams != null)
                {
                    // Teams whose stadium address is zero are skipped, so slot 06 is read only
                    // from a real stadium address.
                    Team team = DataLoader.Teams.Find(teams => { return teams.Stadium != null && teams.Stadium.MemoryAddress != 0; });
                    if (team != null)
                    {
                        this.LinkSlot06.Address = ProcessMemory.ReadInt32(team.Stadium.MemoryAddress);
                    }
                }
            }
            catch (Exception e)
            {
                // A failure at any step is logged and stops the remaining steps, so slots later in
                // the sequence keep their earlier addresses.
                ErrorLogger.createErrorLog(e);
            }
        }

        internal override void OnStateChanged(MemoryScanner a)
        {
            // The scanner and this reader are handed to the shared DefaultOffsets, which resolves
            // the group addresses.
            SquadScanner.DefaultOffsets.ResolveGroupAddresses(a, this);
        }
    }
}
