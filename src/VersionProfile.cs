/*
 * Describes one supported game build for live attachment. The constructor registers a single
 * version name and builds a ScanProfile. ScanProfile's constructor rewrites many shared static
 * offset tables and fills the LinkSlot and counter fields of its MessageProcessor base, so
 * creating an instance has program-wide effects. GameLocator creates it by reflection and calls
 * MatchVersion, then HasValidBuildDate and HasLoadedPlayers, which read process memory at
 * BaseAddress plus values taken from that processor. It is kept as the handler only when all three
 * pass. The nested profile's hooks later patch slot addresses from loaded players and teams.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using ZalsaTia.GameObjects;
using ZalsaTia.ProcessFunctions;

sealed internal class VersionProfile : GameContext
{
	private List<string> versionNames;
	private bool isFound;
	private string displayName;
	private MessageProcessor profile;

	public VersionProfile()
	{
		this.SetProfile(new ScanProfile());
		SetVersionNames(new List<string>());
		GetVersionNames().Add(StringResolver.ResolveString(982716405));
	}
	#region Getter and Setter Methods
	public override List<string> GetVersionNames()
	{
		return this.versionNames;
	}
	public void SetVersionNames(List<string> names)
	{
		this.versionNames = names;
	}
	public bool IsExclusive()
	{
		return false;
	}
	public bool GetIsFound()
	{
		return this.isFound;
	}
	public void SetIsFound(bool found)
	{
		this.isFound = found;
	}
	public override ScanMode GetPriority()
	{
		return ScanMode.ProcessBased;
	}
	public override string GetDisplayName()
	{
		return this.displayName;
	}
	public void SetDisplayName(string name)
	{
		this.displayName = name;
	}
	public string GetProfileLabel()
	{
		return StringResolver.ResolveString(982729207);
	}
	public bool IsBeta()
	{
		return false;
	}
	public override MessageProcessor GetProcessor()
	{
		return this.profile;
	}
	private void SetProfile(MessageProcessor newProfile)
	{
		this.profile = newProfile;
	}
	#endregion

	#region Public Methods
	/// <summary>
	/// Outside live mode no version names are checked and the result is always true. GetPriority is
	/// ProcessBased, however, so GameLocator's file path never calls it.
	/// </summary>
	public override bool MatchVersion(GameProcess gameProcess, ValidationMode mode)
	{
		if (mode == ValidationMode.Live)
		{
			bool isAval = false;
			foreach (string versionName in GetVersionNames())
			{
				// The comparison is case-sensitive and needs an exact match with one registered
				// name.
				if (gameProcess.VersionDescription.Equals(versionName, StringComparison.InvariantCulture))
				{
					isAval = true;
				}
			}
			if (!isAval)
			{
				return false;
			}
		}
		// Every 'f' becomes a space, so "AfB" displays as "A B".
		this.SetDisplayName(gameProcess.VersionDescription.Replace('f', ' '));
		return true;
	}
	public override bool HasValidBuildDate()
	{
		DateTime buildDate;
		// LinkSlot12.RelativeOffset is SeventhCounter + 0x4c, which is 50719440 + 76 = 50719516.
		buildDate = ProcessMemory.ReadDate(ProcessMemory.CurrentProcess.BaseAddress + this.GetProcessor().LinkSlot12.RelativeOffset);
		// 0x7d8 is 2008 and 0x898 is 2200, so only years 2009 through 2199 pass.
		if ((buildDate.Year <= 0x7d8) || (buildDate.Year >= 0x898))
		{
			return false;
		}
		return true;
	}

	public override bool HasLoadedPlayers()
	{
		// Reads the count at BaseAddress + SeventhCounter. Zero or a negative value means not
		// ready.
		int playerCount = ProcessMemory.ReadInt32(ProcessMemory.CurrentProcess.BaseAddress + this.GetProcessor().SeventhCounter);
		if (playerCount > 0)
		{
			return true;
		}
		return false;
	}
	#endregion

	#region Internal classes
	internal sealed class ScanProfile : MessageProcessor
	{
		/// <summary>
		/// Runs many shared static setup routines in sequence, several of them twice. Later calls
		/// overwrite what earlier calls wrote to the same fields, so the order decides the final
		/// tables. Reset runs first to seed the pending list.
		/// </summary>
		internal ScanProfile()
		{
			this.Reset();
			StandingOffsets.BaseAddressA = 31851812;
			StandingOffsets.BaseAddressB = 42523764;
			base.FifthCounter = -1;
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
			// Switches ExtraOffsets to its alternate values, which stay in effect for the rest of
			// the process.
			ExtraOffsets.ApplyExtraOffsets();
			OverrideOffsets.ApplyOverrideOffsets();
			ShortOffsetTable.ApplyLegacyOffsets();
			FieldOffsets.ApplyFieldDisplacements();
			TimingOffsets.ApplyCompactTiming();
			// Gives VersionOffsets 4-byte ints and pointers with the V2 field positions.
			VersionOffsets.ApplyOffsetsV2();
			MemoryOffsets2.LoadOffsetsV2();
			OffsetTable.ApplyCompactLayout();
			OffsetTable4.ApplyCompactLayout();
			LayoutOffsets.ApplyLayoutVariantTwo();
			OffsetTable2.ApplyOffsetsSetB();
			InjurySetup.LoadLayoutFive();
			// Every slot is created before any of its properties are set below.
			base.LinkSlot26 = new ColumnMappingAttribute();
			base.LinkSlot25 = new ColumnMappingAttribute();
			base.LinkSlot01 = new ColumnMappingAttribute();
			base.LinkSlot03 = new ColumnMappingAttribute();
			base.LinkSlot11 = new ColumnMappingAttribute();
			base.LinkSlot11.IsReadOnly = true;
			base.LinkSlot07 = new ColumnMappingAttribute();
			base.LinkSlot22 = new ColumnMappingAttribute();
			base.LinkSlot21 = new ColumnMappingAttribute();
			base.LinkSlot23 = new ColumnMappingAttribute();
			base.LinkSlot20 = new ColumnMappingAttribute();
			base.LinkSlot02 = new ColumnMappingAttribute();
			base.LinkSlot05 = new ColumnMappingAttribute();
			base.LinkSlot04 = new ColumnMappingAttribute();
			base.LinkSlot06 = new ColumnMappingAttribute();
			base.LinkSlot12 = new ColumnMappingAttribute();
			base.LinkSlot13 = new ColumnMappingAttribute();
			base.LinkSlot17 = new ColumnMappingAttribute();
			base.LinkSlot15 = new ColumnMappingAttribute();
			base.LinkSlot16 = new ColumnMappingAttribute();
			base.LinkSlot18 = new ColumnMappingAttribute();
			base.LinkSlot19 = new ColumnMappingAttribute();
			base.LinkSlot14 = new ColumnMappingAttribute();
			base.LinkSlot24 = new ColumnMappingAttribute();
			base.LinkSlot13.RelativeOffset = 0;
			base.LinkSlot13.Address = 23336994;
			base.LinkSlot04.Address = 0;
			base.LinkSlot26.Address = 0;
			base.LinkSlot20.Address = 0;
			base.LinkSlot06.Address = 0;
			base.LinkSlot21.Address = 0;
			base.LinkSlot22.Address = 0;
			base.LinkSlot23.Address = 0;
			base.LinkSlot18.Address = 0;
			base.LinkSlot01.Address = 0;
			base.LinkSlot25.Address = 0;
			base.LinkSlot02.Address = 0;
			base.LinkSlot05.Address = 0;
			base.LinkSlot07.Address = 0;
			base.LinkSlot03.Address = 0;
			base.LinkSlot17.RelativeOffset = 46365452;
			base.LinkSlot15.RelativeOffset = 46367960;
			base.LinkSlot16.RelativeOffset = 46368024;
			base.SecondCounter = 0;
			base.ThirdCounter = 0;
			base.FourthCounter = 0;
			base.FirstCounter = 0;
			base.SixthCounter = 0;
			base.CurrentCounter = 0;
			base.SetFlags(2);
			base.SeventhCounter = 50719440;
			// Derived from SeventhCounter, so it must follow that assignment.
			base.LinkSlot12.RelativeOffset = this.SeventhCounter + 0x4c;
			base.LinkSlot11.RelativeOffset = 39953736;
			base.LinkSlot15.RelativeOffset = 50717960;
			// Slots 15, 16, 17 and 24 are each resolved from the base address, writable and marked
			// as pointer targets.
			base.LinkSlot15.UseBaseAddress = true;
			base.LinkSlot15.IsReadOnly = false;
			base.LinkSlot15.IsPointerTarget = true;
			base.LinkSlot16.RelativeOffset = 50718000;
			base.LinkSlot16.UseBaseAddress = true;
			base.LinkSlot16.IsReadOnly = false;
			base.LinkSlot16.IsPointerTarget = true;
			base.LinkSlot17.RelativeOffset = 50727036;
			base.LinkSlot17.UseBaseAddress = true;
			base.LinkSlot17.IsReadOnly = false;
			base.LinkSlot17.IsPointerTarget = true;
			base.LinkSlot24.RelativeOffset = 50721020;
			base.LinkSlot24.UseBaseAddress = true;
			base.LinkSlot24.IsReadOnly = false;
			base.LinkSlot24.IsPointerTarget = true;
			OffsetTable4.PrimaryRecordKind = ScanMode3.Primary;
			OffsetTable4.SecondaryRecordKind = ScanMode3.Primary;
			MemoryOffsets2.CurrentEdition = ScanMode3.Primary;
			StandingOffsets.platformFlag = ScanMode3.Secondary;
			ExtraOffsets.defaultScanMode = ScanMode3.Secondary;
			OffsetTable2.PrimaryVersion = ScanMode3.Secondary;
		}

		internal override void Reset()
		{
			// Leaves exactly one pending item, Extended.
			this.pendingItems.Clear();
			this.pendingItems.Add(FilterKind.Extended);
		}

		internal override bool HasPending()
		{
			return true;
		}

		/// <summary>
		/// Patches three slot addresses from loaded data. LinkSlot18 takes the int read at the
		/// first language of the first player with languages, LinkSlot02 the int at a player's city
		/// of birth, and LinkSlot06 the int at the stadium of the first team with a non-zero
		/// stadium address. Any exception is logged and swallowed, so slots set before the failure
		/// keep their new values.
		/// </summary>
		internal override void OnStateRestored(MemoryScanner scanner)
		{
			try
			{
				if (DataLoader.Players != null)
				{
					var player = DataLoader.Players.Find(candidate => candidate.Languages.Count > 0);
					if (player != null)
					{
						int languageAddress = ProcessMemory.ReadInt32(player.Languages.First().Language.MemoryAddress);
						this.LinkSlot18.Address = languageAddress;
					}
					// Looks for another player when none had languages or that player has no city
					// of birth; any player reaching the next step has one.
					if (((player == null) || (player.CityOfBirth == null)))
					{
						player = DataLoader.Players.Find(HasCityOfBirth);
					}
					if (player != null)
					{
						int cityAddress = ProcessMemory.ReadInt32(player.CityOfBirth.MemoryAddress);
						this.LinkSlot02.Address = cityAddress;
					}
				}
				if (DataLoader.Teams != null)
				{
					var team = DataLoader.Teams.Find(candidate => (candidate.Stadium != null) && (candidate.Stadium.MemoryAddress != 0));
					if (team != null)
					{
						int stadiumAddress = ProcessMemory.ReadInt32(team.Stadium.MemoryAddress);
						this.LinkSlot06.Address = stadiumAddress;
					}
				}
			}
			catch (Exception exception)
			{
				ErrorLogger.createErrorLog(exception);
			}
		}

		internal override void OnStateChanged(MemoryScanner scanner)
		{
			// Delegates group address resolution to the scanner's default offsets, passing this
			// profile.
			SquadScanner.DefaultOffsets.ResolveGroupAddresses(scanner, this);
		}

		private static bool HasCityOfBirth(Player player)
		{
			return (player.CityOfBirth != null);
		}
	}
	#endregion
}
