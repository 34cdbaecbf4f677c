/*
 * Describes one supported game build: a list of accepted version strings, a display name, and an
 * OffsetTable of memory locations for that build. MatchVersion accepts a process by its version
 * string. HasValidBuildDate and HasLoadedPlayers then read process memory at the base address plus
 * offsets taken from the table. OffsetTable's constructor sets up static offset tables in a fixed
 * sequence and then configures its own link slots and counters. OnStateRestored later fills three
 * slot addresses from loaded players and teams.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalsaTia;
using ZalsaTia.GameObjects;
using ZalsaTia.ProcessFunctions;

internal sealed class VersionScanProfile : GameContext
{
	private List<string> supportedVersions;
	private bool enabled;
	private string versionName;
	private MessageProcessor offsets;

	public VersionScanProfile()
	{
		// Offsets must exist before HasValidBuildDate or HasLoadedPlayers run, because both dereference it.
		SetOffsets(new OffsetTable());
		SetSupportedVersions(new List<string>());
		// The list starts with this one resolved entry, so strict matching accepts a single
		// version unless more are added through GetVersionNames.
		GetVersionNames().Add(StringResolver.ResolveString(982724677));
	}

	public override List<string> GetVersionNames()
	{
		return supportedVersions;
	}

	public void SetSupportedVersions(List<string> versions)
	{
		supportedVersions = versions;
	}

	public bool IsExclusive()
	{
		return false;
	}

	public bool IsEnabled()
	{
		return enabled;
	}

	public void SetEnabled(bool value)
	{
		enabled = value;
	}

	public override ScanMode GetPriority()
	{
		return ScanMode.Standard;
	}

	public override string GetDisplayName()
	{
		return versionName;
	}

	public void SetVersionName(string name)
	{
		versionName = name;
	}

	public string GetLabel()
	{
		return StringResolver.ResolveString(982729207);
	}

	public bool IsExperimental()
	{
		return false;
	}

	public override MessageProcessor GetProcessor()
	{
		return offsets;
	}

	private void SetOffsets(MessageProcessor value)
	{
		offsets = value;
	}

	public override bool MatchVersion(GameProcess process, ValidationMode mode)
	{
		if (mode == ValidationMode.Strict)
		{
			bool found = false;
			// The loop does not stop at a match: any case-insensitive match under the current
			// culture sets found, and an empty list always fails strict mode.
			foreach (string version in GetVersionNames())
			{
				if (process.VersionDescription.Equals(version, StringComparison.CurrentCultureIgnoreCase))
				{
					found = true;
				}
			}
			if (!found)
			{
				return false;
			}
		}
		// Non-strict modes skip the list and always match. Every lower-case 'f' becomes a space,
		// so "1f2" is shown as "1 2".
		SetVersionName(process.VersionDescription.Replace('f', ' '));
		return true;
	}

	public override bool HasValidBuildDate()
	{
		DateTime gameDate = ProcessMemory.ReadDate(ProcessMemory.CurrentProcess.BaseAddress + GetProcessor().LinkSlot12.RelativeOffset);
		// Both year bounds are exclusive, so a year equal to either one is rejected.
		if (gameDate.Year <= 2008 || gameDate.Year >= 2200)
		{
			return false;
		}
		return true;
	}

	public override bool HasLoadedPlayers()
	{
		int saveValue = ProcessMemory.ReadInt32(ProcessMemory.CurrentProcess.BaseAddress + GetProcessor().SeventhCounter);
		// Only a positive count means players are loaded; a read of 0 or a negative value returns
		// false.
		if (saveValue > 0)
		{
			return true;
		}
		return false;
	}

	internal sealed class OffsetTable : MessageProcessor
	{
		/// <summary>
		/// Caches the HasStadium delegate, which OnStateRestored builds only while this field is
		/// null.
		/// </summary>
		private static Predicate<Team> hasStadiumPredicate;

		internal OffsetTable()
		{
			// Reset runs first, so the pending list holds just FilterKind.Standard.
			Reset();
			// These assignments and the calls below change static tables rather than this
			// instance, so building an OffsetTable changes process-wide state. Several calls run
			// twice, such as SetLegacyMode, ApplyAlternateSizes and Initialize, and UseLayoutV2
			// comes before UseLayoutV1, so reordering changes which call runs last.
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
			global::OffsetTable.ApplyCompactLayout();
			OffsetTable4.ApplyCompactLayout();
			LayoutOffsets.ApplyLayoutVariantTwo();
			OffsetTable2.ApplyOffsetsSetB();
			InjurySetup.LoadLayoutFive();
			MemoryOffsets2.LoadOffsetsV3();
			// Every slot used below is created before any is configured, and LinkSlot11 is marked
			// read-only straight away.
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
			LinkSlot13.RelativeOffset = 0;
			// LinkSlot13 gets an absolute address and no relative offset. The slots zeroed below
			// have no address yet; OnStateRestored later fills LinkSlot18, LinkSlot02 and
			// LinkSlot06.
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
			// These first offsets are overwritten further down, so only the later values for
			// LinkSlot17, 15 and 16 take effect.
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
			// LinkSlot12 sits 76 bytes past SeventhCounter (50903792 + 76 = 50903868), so
			// HasValidBuildDate reads the date there while HasLoadedPlayers reads the count at
			// SeventhCounter itself.
			SeventhCounter = 50903792;
			LinkSlot12.RelativeOffset = SeventhCounter + 76;
			LinkSlot17.RelativeOffset = 50911392;
			LinkSlot17.UseBaseAddress = true;
			LinkSlot17.IsReadOnly = false;
			LinkSlot17.IsPointerTarget = true;
			LinkSlot11.RelativeOffset = 39953736;
			LinkSlot15.RelativeOffset = 50902312;
			LinkSlot15.UseBaseAddress = true;
			LinkSlot15.IsReadOnly = false;
			LinkSlot15.IsPointerTarget = true;
			LinkSlot16.RelativeOffset = 50902352;
			LinkSlot16.UseBaseAddress = true;
			LinkSlot16.IsReadOnly = false;
			LinkSlot16.IsPointerTarget = true;
			// This offset is derived from LinkSlot17's reassigned offset, so it must come after
			// that assignment: 50911392 - 6024 + 8 = 50905376.
			LinkSlot24.RelativeOffset = LinkSlot17.RelativeOffset - 6024 + 8;
			LinkSlot24.UseBaseAddress = true;
			LinkSlot24.IsReadOnly = false;
			LinkSlot24.IsPointerTarget = true;
			// Sets six static tables to the Modern kind once everything else is in place.
			OffsetTable4.PrimaryRecordKind = ScanMode3.Modern;
			OffsetTable4.SecondaryRecordKind = ScanMode3.Modern;
			MemoryOffsets2.CurrentEdition = ScanMode3.Modern;
			StandingOffsets.platformFlag = ScanMode3.Modern;
			ExtraOffsets.defaultScanMode = ScanMode3.Modern;
			OffsetTable2.PrimaryVersion = ScanMode3.Modern;
		}

		internal override void Reset()
		{
			// Leaves exactly one pending filter, and HasPending reports true regardless.
			pendingItems.Clear();
			pendingItems.Add(FilterKind.Standard);
		}

		internal override bool HasPending()
		{
			return true;
		}

		internal override void OnStateRestored(MemoryScanner scanner)
		{
			try
			{
				// Any exception is logged and swallowed, so a failed read leaves the slots not yet
				// updated at their earlier values.
				if (DataLoader.Players != null)
				{
					// The first player with at least one language supplies LinkSlot18: the int
					// read at that player's first language's memory address.
					Player player = DataLoader.Players.Find((Player m) => m.Languages.Count > 0);
					if (player != null)
					{
						int languageAddress = ProcessMemory.ReadInt32(player.Languages.First().Language.MemoryAddress);
						LinkSlot18.Address = languageAddress;
					}
					// If that player has no city of birth, any player who has one is used instead,
					// so the language and the city may come from different players.
					if (player == null || player.CityOfBirth == null)
					{
						player = DataLoader.Players.Find((Player n) => n.CityOfBirth != null);
					}
					if (player != null)
					{
						int cityAddress = ProcessMemory.ReadInt32(player.CityOfBirth.MemoryAddress);
						LinkSlot02.Address = cityAddress;
					}
				}
				if (DataLoader.Teams != null)
				{
					List<Team> teams = DataLoader.Teams;
					Predicate<Team> predicate;
					if ((predicate = hasStadiumPredicate) == null)
					{
						predicate = (hasStadiumPredicate = HasStadium);
					}
					Team team = teams.Find(predicate);
					if (team != null)
					{
						// HasStadium has already ensured that Stadium is non-null and has a
						// nonzero address before this read.
						int stadiumAddress = ProcessMemory.ReadInt32(team.Stadium.MemoryAddress);
						LinkSlot06.Address = stadiumAddress;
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
			// Group address resolution is handed to SquadScanner.DefaultOffsets, with both the
			// scanner and this table passed in.
			SquadScanner.DefaultOffsets.ResolveGroupAddresses(scanner, this);
		}

		private static bool HasStadium(Team team)
		{
			return team.Stadium != null && team.Stadium.MemoryAddress != 0;
		}
	}
}
