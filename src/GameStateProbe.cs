using ZalsaTia;
using ZalsaTia.GameObjects;
using ZalsaTia.ProcessFunctions;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One supported game build: it checks the version text, holds the scan profile that sets this
/// build's offsets, and sanity-checks live values.
/// </summary>
internal sealed class GameStateProbe : GameContext
{
	/// <summary>
	/// Sets the global offset tables for this build.
	/// </summary>
	internal sealed class DefaultScanProfile : MessageProcessor
	{
		private List<long> foundAddresses = null;

		private static Predicate<Player> cityOfBirthFilter;

		internal DefaultScanProfile()
		{
			Reset();
			StandingOffsets.BaseAddressA = 31851812;
			StandingOffsets.BaseAddressB = 42523764;
			FifthCounter = -1;
			MemoryLayout.Index03 = -1;
			MemoryLayout.Index01 = -1;
			MemoryLayout.Index02 = -1;
			// Several setters run twice with other variants in between (UseLayoutV2 then
			// UseLayoutV1; SetVariantOffsetsB, A, then B). Each call may overwrite what an earlier
			// one set, so keep this order.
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
			// An address of 0 means not yet found. The match methods fill slots 03, 05 and 07 only
			// while they are still 0.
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
			// These three offsets are overwritten further down; only the later values take effect.
			LinkSlot17.RelativeOffset = 46365452;
			LinkSlot15.RelativeOffset = 46367960;
			LinkSlot16.RelativeOffset = 46368024;
			// TryMatchPersonLink fills each counter only while it is still 0.
			SecondCounter = 0;
			ThirdCounter = 0;
			FourthCounter = 0;
			FirstCounter = 0;
			SixthCounter = 0;
			CurrentCounter = 0;
			SetFlags(2);
			SeventhCounter = 50907920;
			// The date read by HasValidBuildDate sits 76 bytes past the Int32 read by
			// HasLoadedPlayers: 50907920 + 76 = 50907996.
			LinkSlot12.RelativeOffset = SeventhCounter + 76;
			LinkSlot17.RelativeOffset = 50915520;
			LinkSlot17.UseBaseAddress = true;
			LinkSlot17.IsReadOnly = false;
			LinkSlot17.IsPointerTarget = true;
			LinkSlot11.RelativeOffset = 39953736;
			LinkSlot15.RelativeOffset = 50906440;
			LinkSlot15.UseBaseAddress = true;
			LinkSlot15.IsReadOnly = false;
			LinkSlot15.IsPointerTarget = true;
			LinkSlot16.RelativeOffset = 50906480;
			LinkSlot16.UseBaseAddress = true;
			LinkSlot16.IsReadOnly = false;
			LinkSlot16.IsPointerTarget = true;
			// This must follow LinkSlot17's final offset: 50915520 - 6024 + 8 = 50909504.
			LinkSlot24.RelativeOffset = LinkSlot17.RelativeOffset - 6024 + 8;
			LinkSlot24.UseBaseAddress = true;
			LinkSlot24.IsReadOnly = false;
			LinkSlot24.IsPointerTarget = true;
			OffsetTable4.PrimaryRecordKind = ScanMode3.Extended;
			OffsetTable4.SecondaryRecordKind = ScanMode3.Extended;
			MemoryOffsets2.CurrentEdition = ScanMode3.Extended;
			StandingOffsets.platformFlag = ScanMode3.Extended;
			ExtraOffsets.defaultScanMode = ScanMode3.Extended;
			OffsetTable2.PrimaryVersion = ScanMode3.Extended;
		}

		internal override void Reset()
		{
			pendingItems.Clear();
			pendingItems.Add(FilterKind.Text);
		}

		internal override bool HasPending()
		{
			return true;
		}

		/// <summary>
		/// Stores the Int32 found at each object's address, not the address itself. Slot 18 comes
		/// from the first player with a language. Slot 02 comes from that player's city of birth,
		/// or else from the first player who has one. Slot 06 comes from the first team with a
		/// stadium at a non-zero address. An exception is logged and skips the remaining lookups.
		/// </summary>
		internal override void OnStateRestored(MemoryScanner scanner)
		{
			try
			{
				if (DataLoader.Players != null)
				{
					Player player = DataLoader.Players.Find((Player m) => m.Languages.Count > 0);
					if (player != null)
					{
						int languageAddress = ProcessMemory.ReadInt32(player.Languages.First().Language.MemoryAddress);
						LinkSlot18.Address = languageAddress;
					}
					if (player == null || player.CityOfBirth == null)
					{
						List<Player> list = DataLoader.Players;
						// The filter delegate is created once and cached for later calls.
						if ((object)cityOfBirthFilter == null)
						{
							cityOfBirthFilter = HasCityOfBirth;
						}
						player = list.Find(cityOfBirthFilter);
					}
					if (player != null)
					{
						int cityAddress = ProcessMemory.ReadInt32(player.CityOfBirth.MemoryAddress);
						LinkSlot02.Address = cityAddress;
					}
				}
				if (DataLoader.Teams != null)
				{
					Team team = DataLoader.Teams.Find((Team p) => p.Stadium != null && p.Stadium.MemoryAddress != 0);
					if (team != null)
					{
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
			SquadScanner.DefaultOffsets.ResolveGroupAddresses(scanner, this);
		}

		/// <summary>
		/// Accepts the person at address only if born 1900–2100 and the first 4 bytes at the
		/// nation's address are a key in nationPatterns. It then returns true even if no counter
		/// matched. Counters are tried in the order Second, Fourth, Third, Sixth, and only the
		/// first empty one that matches is set.
		/// </summary>
		private bool TryMatchPersonLink(int address, long value, ref Dictionary<BytePattern, List<int>> nationPatterns)
		{
			try
			{
				if (value == 0L)
				{
					return false;
				}
				if (SecondCounter == 0 || ThirdCounter == 0 || SixthCounter == 0 || FourthCounter == 0)
				{
					Person person = new Person(address);
					int year = person.Born.Year;
					long num = value >> 16;
					if (person.Nation != null && year >= 1900 && year <= 2100 && nationPatterns.ContainsKey(new BytePattern(ProcessMemory.ReadBytesAt(person.Nation.MemoryAddress, 4u), true)))
					{
						int num2 = ProcessMemory.ReadInt32(address - OffsetTable4.TableOffset23);
						// A zero XOR means equal upper halves: value 0x12345678 and a read of
						// 0x1234ABCD both give 0x1234.
						if (SecondCounter == 0 && (num ^ (num2 >> 16)) == 0L)
						{
							SecondCounter = Convert.ToInt32(value);
							foundAddresses.Add(value);
							if (LinkSlot05.Address == 0L)
							{
								LinkSlot05.Address = ProcessMemory.ReadInt32(person.Nation.MemoryAddress);
							}
						}
						else if (FourthCounter == 0 && (num ^ (ProcessMemory.ReadInt32(address - ShortOffsetTable.Offset02) >> 16)) == 0L)
						{
							FourthCounter = Convert.ToInt32(value);
							foundAddresses.Add(value);
						}
						else if (ThirdCounter == 0 && (num ^ (ProcessMemory.ReadInt32(address - VersionOffsets.teamOffset) >> 16)) == 0L)
						{
							ThirdCounter = Convert.ToInt32(value);
							foundAddresses.Add(value);
						}
						else if (SixthCounter == 0 && (num ^ (ProcessMemory.ReadInt32(address - OffsetTable.ConfigOffset14) >> 16)) == 0L)
						{
							SixthCounter = Convert.ToInt32(value);
							foundAddresses.Add(value);
						}
						if (LinkSlot05.Address == 0L)
						{
							LinkSlot05.Address = ProcessMemory.ReadInt32(person.Nation.MemoryAddress);
						}
						return true;
					}
					// The agent check runs only when the person check failed. It returns false
					// even when it sets FirstCounter.
					if (FirstCounter == 0)
					{
						Agent agent = new Agent(address - OverrideOffsets.OverrideOffset11);
						int age = agent.Age;
						if (age > 10 && age < 90 && (num ^ (ProcessMemory.ReadInt32(address - OverrideOffsets.OverrideOffset11) >> 16)) == 0L)
						{
							FirstCounter = Convert.ToInt32(value);
							foundAddresses.Add(value);
						}
					}
				}
				return false;
			}
			catch (Exception ex)
			{
				ErrorLogger.createErrorLog(ex);
				return false;
			}
		}

		/// <summary>
		/// Returns true as soon as value equals the club slot already found. While that slot is
		/// unset, it accepts a club with at least one team, reputation 1–10000, foundation year
		/// 0–2100 and a known nation pattern. It then also fills the nation and team slots if they
		/// are still 0.
		/// </summary>
		private bool TryMatchClubLink(int address, long value, ref Dictionary<BytePattern, List<int>> nationPatterns)
		{
			try
			{
				if (LinkSlot03.Address == value && value != 0L)
				{
					return true;
				}
				if (LinkSlot03.Address == 0L && value != 0L)
				{
					Club club = new Club(address);
					int yearFounded = club.YearFounded;
					short reputation = club.Reputation;
					Team[] teams = club.Teams;
					if (teams != null && teams.Length > 0 && reputation > 0 && reputation <= 10000 && yearFounded >= 0 && yearFounded <= 2100 && nationPatterns.ContainsKey(new BytePattern(ProcessMemory.ReadBytesAt(club.Nation.MemoryAddress, 4u), true)))
					{
						LinkSlot03.Address = value;
						foundAddresses.Add(value);
						if (LinkSlot05.Address == 0L)
						{
							LinkSlot05.Address = ProcessMemory.ReadInt32(club.Nation.MemoryAddress);
						}
						if (LinkSlot07.Address == 0L && teams.Count() > 0)
						{
							LinkSlot07.Address = ProcessMemory.ReadInt32(teams.First().MemoryAddress);
						}
						return true;
					}
				}
				return false;
			}
			catch (Exception ex)
			{
				ErrorLogger.createErrorLog(ex);
				return false;
			}
		}

		private static bool HasCityOfBirth(Player player)
		{
			return player.CityOfBirth != null;
		}
	}

	private List<string> versionFilters;

	private bool isValidated;

	private string versionText;

	private MessageProcessor scanTarget;

	public GameStateProbe()
	{
		SetScanTarget(new DefaultScanProfile());
		SetVersionFilters(new List<string>());
		GetVersionNames().Add(StringResolver.ResolveString(982724777));
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override List<string> GetVersionNames()
	{
		return versionFilters;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetVersionFilters(List<string> value)
	{
		versionFilters = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool IsEnabled()
	{
		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool GetIsValidated()
	{
		return isValidated;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetIsValidated(bool value)
	{
		isValidated = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ScanMode GetPriority()
	{
		return ScanMode.Text;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetDisplayName()
	{
		return versionText;
	}

	public void SetVersionText(string value)
	{
		versionText = value;
	}

	public string GetProfileLabel()
	{
		return StringResolver.ResolveString(982729207);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool IsBeta()
	{
		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override MessageProcessor GetProcessor()
	{
		return scanTarget;
	}

	private void SetScanTarget(MessageProcessor value)
	{
		scanTarget = value;
	}

	/// <summary>
	/// Only combined mode requires the version description to equal a filter, ignoring case; any
	/// other mode accepts every process. The stored text has each 'f' replaced by a space.
	/// </summary>
	public override bool MatchVersion(GameProcess process, ValidationMode mode)
	{
		if (mode == ValidationMode.combined)
		{
			bool flag = false;
			foreach (string item in GetVersionNames())
			{
				if (process.VersionDescription.Equals(item, StringComparison.CurrentCultureIgnoreCase))
				{
					flag = true;
				}
			}
			if (!flag)
			{
				return false;
			}
		}
		SetVersionText(process.VersionDescription.Replace('f', ' '));
		return true;
	}

	/// <summary>
	/// Only years 2009–2199 pass, so the 1000 value from a failed ReadDate is rejected.
	/// </summary>
	public override bool HasValidBuildDate()
	{
		DateTime dateValue = ProcessMemory.ReadDate(ProcessMemory.CurrentProcess.BaseAddress + GetProcessor().LinkSlot12.RelativeOffset);
		if (dateValue.Year <= 2008 || dateValue.Year >= 2200)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Zero or a negative value at base + SeventhCounter gives false.
	/// </summary>
	public override bool HasLoadedPlayers()
	{
		int num = ProcessMemory.ReadInt32(ProcessMemory.CurrentProcess.BaseAddress + GetProcessor().SeventhCounter);
		if (num > 0)
		{
			return true;
		}
		return false;
	}
}
