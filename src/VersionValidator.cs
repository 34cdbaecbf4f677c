/*
 * Describes one supported game build: it lists accepted version descriptions, matches a running
 * GameProcess against them, and supplies an OffsetScanner whose constructor loads that build's
 * offsets into many static tables and into its own link slots. HasValidBuildDate and
 * HasLoadedPlayers read the attached process at those offsets to check its state, and the
 * scanner's OnStateRestored fills link-slot addresses from loaded players and teams. Constructing
 * a VersionValidator therefore changes shared static offset state as a side effect.
 */
#region Global usings
using System;
using System.Collections.Generic;
using System.Linq;
using ZalsaTia.GameObjects;
using ZalsaTia.ProcessFunctions;
#endregion

#nullable disable
internal sealed class VersionValidator : GameContext
{
  private List<string> _versionFilters;

  private bool _isCompatible;

  private string _currentVersion;

  private MessageProcessor _scanner;

  public VersionValidator()
  {
    // The scanner is built here, so its static table setup runs as soon as the validator is
    // constructed.
    this.set_Scanner(new VersionValidator.OffsetScanner());
    this.set_VersionFilters(new List<string>());
    // GetVersionNames returns the live list, so callers can add further accepted descriptions to
    // this single starting entry.
    this.GetVersionNames().Add(StringResolver.ResolveString(982724657));
  }

  public override List<string> GetVersionNames()
  {
    return this._versionFilters;
  }

  public void set_VersionFilters(List<string> value)
  {
    this._versionFilters = value;
  }

  public bool get_RequiresRestart()
  {
    return false;
  }

  public bool get_IsCompatible()
  {
    return this._isCompatible;
  }

  public void set_IsCompatible(bool value)
  {
    this._isCompatible = value;
  }

  public override ScanMode GetPriority()
  {
    return ScanMode.Standard;
  }

  public override string GetDisplayName()
  {
    return this._currentVersion;
  }

  public void SetCurrentVersion(string value)
  {
    this._currentVersion = value;
  }

  public string GetProfileLabel()
  {
    return StringResolver.ResolveString(982729207);
  }

  public bool get_IsOldestVersion()
  {
    return false;
  }

  public override MessageProcessor GetProcessor()
  {
    return this._scanner;
  }

  private void set_Scanner(MessageProcessor value)
  {
    this._scanner = value;
  }

  public override bool MatchVersion(GameProcess gameProcess, ValidationMode mode)
  {
    // Only Strict mode checks the description, needing an exact culture-invariant match with some
    // filter; any other mode accepts every process.
    if (mode == ValidationMode.Strict)
    {
      bool FMVersionAMatch = false;
      foreach (string descriptionsFilter in this.GetVersionNames())
      {
        if (gameProcess.VersionDescription.Equals(descriptionsFilter, StringComparison.InvariantCulture))
          FMVersionAMatch = true;
      }
      if (!FMVersionAMatch)
        return false;
    }
    // Runs on every accepted match, so a lenient match also sets the display name; each 'f'
    // becomes a space, turning 1.2f3 into 1.2 3.
    this.SetCurrentVersion(gameProcess.VersionDescription.Replace('f', ' '));
    return true;
  }

  public override bool HasValidBuildDate()
  {
    DateTime date = ProcessMemory.ReadDate(ProcessMemory.CurrentProcess.BaseAddress + this.GetProcessor().LinkSlot12.RelativeOffset);
    // Only a year strictly between the two bounds passes.
    return date.Year > 2008 && date.Year < 2200;
  }

  public override bool HasLoadedPlayers()
  {
    // A positive int at base plus SeventhCounter means players are loaded; zero or negative means
    // not.
    return ProcessMemory.ReadInt32(ProcessMemory.CurrentProcess.BaseAddress + this.GetProcessor().SeventhCounter) > 0;
  }

  internal sealed class OffsetScanner : MessageProcessor
  {
    internal OffsetScanner()
    {
      // Reset runs first so pendingItems holds one Standard entry before any table setup.
      this.Reset();
      StandingOffsets.BaseAddressA = 31851812;
      StandingOffsets.BaseAddressB = 42523764;
      this.FifthCounter = -1;
      MemoryLayout.Index03 = -1;
      MemoryLayout.Index01 = -1;
      MemoryLayout.Index02 = -1;
      // The table setup is order-sensitive: several tables are set twice with different variants
      // (ByteOffsetTable B, A, then B; MemoryLayout V2 then V1; ShortOffsetTable modern then
      // legacy; OffsetDefaults plain then alternate), so moving a call can change which variant is
      // in place when construction ends.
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
      // Each link slot gets a fresh ColumnMappingAttribute before any of the assignments below.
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
      // LinkSlot13 is the only slot given a fixed nonzero Address; the zeroed LinkSlot18,
      // LinkSlot02 and LinkSlot06 are filled later by OnStateRestored.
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
      // These offsets for LinkSlot17, LinkSlot15 and LinkSlot16 are replaced further down.
      this.LinkSlot17.RelativeOffset = 46365452;
      this.LinkSlot15.RelativeOffset = 46367960;
      this.LinkSlot16.RelativeOffset = 46368024;
      this.SecondCounter = 0;
      this.ThirdCounter = 0;
      this.FourthCounter = 0;
      this.FirstCounter = 0;
      this.SixthCounter = 0;
      this.CurrentCounter = 0;
      this.SetFlags(2);
      this.SeventhCounter = 50654544;
      // This must follow the SeventhCounter assignment: 50654544 + 76 = 50654620, which is where
      // HasValidBuildDate reads.
      this.LinkSlot12.RelativeOffset = this.SeventhCounter + 76;
      this.LinkSlot11.RelativeOffset = 39953736;
      this.LinkSlot15.RelativeOffset = 50653064;
      this.LinkSlot15.UseBaseAddress = true;
      this.LinkSlot15.IsReadOnly = false;
      this.LinkSlot15.IsPointerTarget = true;
      this.LinkSlot16.RelativeOffset = 50653104;
      this.LinkSlot16.UseBaseAddress = true;
      this.LinkSlot16.IsReadOnly = false;
      this.LinkSlot16.IsPointerTarget = true;
      this.LinkSlot17.RelativeOffset = 50662140;
      this.LinkSlot17.UseBaseAddress = true;
      this.LinkSlot17.IsReadOnly = false;
      this.LinkSlot17.IsPointerTarget = true;
      // Depends on the LinkSlot17 offset set just above: 50662140 - 6024 + 8 = 50656124; placed
      // earlier it would use 46365452 and give 46359436.
      this.LinkSlot24.RelativeOffset = this.LinkSlot17.RelativeOffset - 6024 + 8;
      this.LinkSlot24.UseBaseAddress = true;
      this.LinkSlot24.IsReadOnly = false;
      this.LinkSlot24.IsPointerTarget = true;
      OffsetTable4.PrimaryRecordKind = ScanMode3.Standard;
      OffsetTable4.SecondaryRecordKind = ScanMode3.Standard;
      MemoryOffsets2.CurrentEdition = ScanMode3.Standard;
      StandingOffsets.platformFlag = ScanMode3.Extended;
      ExtraOffsets.defaultScanMode = ScanMode3.Extended;
      OffsetTable2.PrimaryVersion = ScanMode3.Extended;
    }

    internal override void Reset()
    {
      // Clearing first keeps exactly one Standard entry however often Reset is called.
      this.pendingItems.Clear();
      this.pendingItems.Add(FilterKind.Standard);
    }

    internal override bool HasPending()
    {
      return true;
    }

    internal override void OnStateRestored(MemoryScanner scanner)
    {
      try
      {
        // Every lookup is null-guarded and any exception is logged and swallowed, so slots updated
        // before a failure keep their new addresses.
        if (DataLoader.Players != null)
        {
          Player player1 = DataLoader.Players.Find(m => m.Languages.Count > 0);
          if (player1 != null)
          {
            // The int stored at the first spoken language's memory address becomes LinkSlot18's
            // address.
            int readInt32_1 = ProcessMemory.ReadInt32(player1.Languages.First<LanguageSpoken>().Language.MemoryAddress);
            this.LinkSlot18.Address = readInt32_1;
          }
          // If the language player has no birth city, the whole list is searched for any player
          // that has one, to set LinkSlot02.
          if (player1 == null || player1.CityOfBirth == null)
          {
            List<Player> allPlayers = DataLoader.Players;
            player1 = allPlayers.Find(OffsetScanner.HasCityOfBirth);
          }
          if (player1 != null)
          {
            int readInt32_2 = ProcessMemory.ReadInt32(player1.CityOfBirth.MemoryAddress);
            this.LinkSlot02.Address = readInt32_2;
          }
        }
        if (DataLoader.Teams != null)
        {
          // A team qualifies only with a stadium at a nonzero address, so no read is made at
          // address zero here.
          Team team = DataLoader.Teams.Find(p => p.Stadium != null && p.Stadium.MemoryAddress != 0);
          if (team != null)
          {
            int readInt32 = ProcessMemory.ReadInt32(team.Stadium.MemoryAddress);
            this.LinkSlot06.Address = readInt32;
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
      // Resolution after a state change is handed on, passing both the memory scanner and this
      // offset set.
      SquadScanner.DefaultOffsets.ResolveGroupAddresses(scanner, this);
    }

    private static bool HasCityOfBirth(Player p)
    {
      return p.CityOfBirth != null;
    }
  }
}
