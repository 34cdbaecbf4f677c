/// <summary>
/// Decides whether the attached game build is supported and reads the in-game date and league state
/// through the offsets set up by MemoryScanner.
/// </summary>
internal sealed class GameVersionChecker : global::GameContext {
    private global::System.Collections.Generic.List<string> supportedVersions;
    private bool isVersionValid;
    private string versionDescription;
    private global::MessageProcessor gameConfig;

    public GameVersionChecker() {
        this.SetGameConfig(new global::GameVersionChecker.MemoryScanner());
        this.SetSupportedVersions(new global::System.Collections.Generic.List<string>());
        // Only one version string is accepted, and MatchVersion compares against it with
        // invariant culture, case-sensitively.
        this.GetVersionNames().Add(global::StringResolver.ResolveString(982724697));
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override global::System.Collections.Generic.List<string> GetVersionNames() {
        return this.supportedVersions;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public void SetSupportedVersions(global::System.Collections.Generic.List<string> a) {
        this.supportedVersions = a;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public bool AllowsAnyBuild() {
        return false;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public bool GetIsVersionValid() {
        return this.isVersionValid;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public void SetIsVersionValid(bool a) {
        this.isVersionValid = a;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override global::ScanMode GetPriority() {
        return global::ScanMode.MonoBleedingEdge;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override string GetDisplayName() {
        return this.versionDescription;
    }

    public void SetVersionDescription(string a) {
        this.versionDescription = a;
    }

    public string GetVersionName() {
        return global::StringResolver.ResolveString(982729207);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public bool IsBetaBuild() {
        return false;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override global::MessageProcessor GetProcessor() {
        return this.gameConfig;
    }

    private void SetGameConfig(global::MessageProcessor a) {
        this.gameConfig = a;
    }

    /// <summary>
    /// Any ValidationMode other than IsVersionValid skips the list check and accepts the build. The
    /// version description is stored only when true is returned.
    /// </summary>
    public override bool MatchVersion(global::ZalsaTia.ProcessFunctions.GameProcess a, global::ValidationMode b) {
        if (b == global::ValidationMode.IsVersionValid) {
            bool c = false;
            foreach (string d in this.GetVersionNames()) {
                if (a.VersionDescription.Equals(d, global::System.StringComparison.InvariantCulture)) {
                    c = true;
                }
            }

            if (!c) {
                return false;
            }
        }

        // Every lowercase 'f' becomes a space and the length is unchanged, for example "1f2"
        // becomes "1 2".
        this.SetVersionDescription(a.VersionDescription.Replace('f', ' '));
        return true;
    }

    public override bool HasValidBuildDate() {
        // LinkSlot12.RelativeOffset is SeventhCounter + 76, so this reads the date at base +
        // 50903900.
        global::System.DateTime a = global::ProcessMemory.ReadDate(global::ProcessMemory.CurrentProcess.BaseAddress + this.GetProcessor().LinkSlot12.RelativeOffset);
        // Only years 2009 to 2199 count as valid, so a zeroed or unset date (year 1) is rejected.
        if (a.Year <= 2008 || a.Year >= 2200) {
            return false;
        }
        return true;
    }

    public override bool HasLoadedPlayers() {
        // Reads the int at SeventhCounter itself; zero or a negative value means there is no
        // active league.
        int a = global::ProcessMemory.ReadInt32(global::ProcessMemory.CurrentProcess.BaseAddress + this.GetProcessor().SeventhCounter);
        if (a > 0) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Building this scanner rewrites many static offset tables used by every reader, so
    /// constructing it switches the whole process to this build's layout.
    /// </summary>
    internal sealed class MemoryScanner : global::MessageProcessor {
        private static global::System.Predicate<global::ZalsaTia.GameObjects.Player> hasLanguagesFilter;
        private static global::System.Predicate<global::ZalsaTia.GameObjects.Player> hasCityOfBirthFilter;
        private static global::System.Predicate<global::ZalsaTia.GameObjects.Team> hasStadiumFilter;
        private global::System.Collections.Generic.List<long> foundAddresses = new global::System.Collections.Generic.List<long>();

        internal MemoryScanner() {
            this.Reset();
            // Setup order matters: each table keeps the value from the last call that wrote a
            // field. Several calls run twice, so moving or dropping one can change the final
            // layout.
            global::StandingOffsets.BaseAddressA = 31851812;
            global::StandingOffsets.BaseAddressB = 42523764;
            this.FifthCounter = -1;
            global::MemoryLayout.Index03 = -1;
            global::MemoryLayout.Index01 = -1;
            global::MemoryLayout.Index02 = -1;
            global::ScanModeSettings.SetLegacyMode();
            global::LayoutSizes.ApplyAlternateSizes();
            global::MemoryOffsets.Initialize();
            global::FieldOffsets2.InitOffsets();
            global::GeneratorDefaults.ResetDefaults();
            global::Limits.RaiseSecondLimit();
            global::SlotIndexTable.InitializeSlots();
            global::CodeTable.ApplyCodeBytes();
            global::OffsetTable3.LoadSlotValues();
            global::AddressOffsets.ApplyAlternateOffsets();
            global::ByteOffsetTable.SetVariantOffsetsB();
            global::MemoryLayout.UseLayoutV2();
            global::CodeTables.LoadAlternateCodes();
            global::TimingConstants.SetAlternateSlots();
            global::ShortcutOffsets.ApplyOffsets();
            global::OffsetDefaults.LoadDefaults();
            global::ViewOffsets.ApplyAlternateOffsets();
            global::StandingOffsets.LoadLayoutOne();
            global::ScanModeSettings.SetLegacyMode();
            // SetVariantOffsetsB runs again afterwards, so its byte offsets are the ones that
            // stay.
            global::ByteOffsetTable.SetVariantOffsetsA();
            global::LayoutSizes.ApplyAlternateSizes();
            global::MemoryLayout.UseLayoutV1();
            global::MemoryOffsets.Initialize();
            global::FieldOffsets2.InitOffsets();
            global::CodeTable.ApplyCodeBytes();
            global::OffsetTable3.LoadSlotValues();
            global::CodeTables.LoadAlternateCodes();
            global::SlotIndexTable.InitializeSlots();
            global::ByteOffsetTable.SetVariantOffsetsB();
            global::GeneratorDefaults.ResetDefaults();
            global::Limits.RaiseSecondLimit();
            global::ShortOffsetTable.ApplyModernOffsets();
            global::OffsetDefaults.LoadAlternateDefaults();
            global::ShortcutOffsets.ApplyOffsets();
            global::ViewOffsets.ApplyAlternateOffsets();
            global::ExtraOffsets.ApplyExtraOffsets();
            global::OverrideOffsets.ApplyOverrideOffsets();
            // Runs after ApplyModernOffsets and overwrites every field that method set.
            global::ShortOffsetTable.ApplyLegacyOffsets();
            global::FieldOffsets.ApplyFieldDisplacements();
            global::TimingOffsets.ApplyCompactTiming();
            global::VersionOffsets.ApplyOffsetsV2();
            global::OffsetTable.ApplyCompactLayout();
            global::OffsetTable4.ApplyCompactLayout();
            global::LayoutOffsets.ApplyLayoutVariantTwo();
            global::OffsetTable2.ApplyOffsetsSetB();
            global::InjurySetup.LoadLayoutFive();
            global::MemoryOffsets2.LoadOffsetsV3();
            // The slots must exist before their addresses and offsets are assigned below.
            this.LinkSlot26 = new global::ColumnMappingAttribute();
            this.LinkSlot25 = new global::ColumnMappingAttribute();
            this.LinkSlot01 = new global::ColumnMappingAttribute();
            this.LinkSlot03 = new global::ColumnMappingAttribute();
            this.LinkSlot11 = new global::ColumnMappingAttribute();
            this.LinkSlot11.IsReadOnly = true;
            this.LinkSlot07 = new global::ColumnMappingAttribute();
            this.LinkSlot22 = new global::ColumnMappingAttribute();
            this.LinkSlot21 = new global::ColumnMappingAttribute();
            this.LinkSlot23 = new global::ColumnMappingAttribute();
            this.LinkSlot20 = new global::ColumnMappingAttribute();
            this.LinkSlot02 = new global::ColumnMappingAttribute();
            this.LinkSlot05 = new global::ColumnMappingAttribute();
            this.LinkSlot04 = new global::ColumnMappingAttribute();
            this.LinkSlot06 = new global::ColumnMappingAttribute();
            this.LinkSlot12 = new global::ColumnMappingAttribute();
            this.LinkSlot13 = new global::ColumnMappingAttribute();
            this.LinkSlot17 = new global::ColumnMappingAttribute();
            this.LinkSlot15 = new global::ColumnMappingAttribute();
            this.LinkSlot16 = new global::ColumnMappingAttribute();
            this.LinkSlot18 = new global::ColumnMappingAttribute();
            this.LinkSlot19 = new global::ColumnMappingAttribute();
            this.LinkSlot14 = new global::ColumnMappingAttribute();
            this.LinkSlot24 = new global::ColumnMappingAttribute();
            this.LinkSlot13.RelativeOffset = 0;
            this.LinkSlot13.Address = 23336994L;
            // An Address of 0 means unresolved; MatchPerson, MatchClub and OnStateRestored fill
            // slots 03, 05 and 07 only while they are still 0.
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
            // These three first offsets are replaced further down (LinkSlot17 by 50911424, 15 by
            // 50902344, 16 by 50902384).
            this.LinkSlot17.RelativeOffset = 46365452;
            this.LinkSlot15.RelativeOffset = 46367960;
            this.LinkSlot16.RelativeOffset = 46368024;
            // 0 means not found yet; MatchPerson fills each counter at most once.
            this.SecondCounter = 0;
            this.ThirdCounter = 0;
            this.FourthCounter = 0;
            this.FirstCounter = 0;
            this.SixthCounter = 0;
            this.CurrentCounter = 0;
            this.SetFlags(2);
            this.SeventhCounter = 50903824;
            // Must follow the SeventhCounter assignment: 50903824 + 76 = 50903900.
            this.LinkSlot12.RelativeOffset = this.SeventhCounter + 76;
            this.LinkSlot17.RelativeOffset = 50911424;
            this.LinkSlot17.UseBaseAddress = true;
            this.LinkSlot17.IsReadOnly = false;
            this.LinkSlot17.IsPointerTarget = true;
            this.LinkSlot11.RelativeOffset = 39953736;
            this.LinkSlot15.RelativeOffset = 50902344;
            this.LinkSlot15.UseBaseAddress = true;
            this.LinkSlot15.IsReadOnly = false;
            this.LinkSlot15.IsPointerTarget = true;
            this.LinkSlot16.RelativeOffset = 50902384;
            this.LinkSlot16.UseBaseAddress = true;
            this.LinkSlot16.IsReadOnly = false;
            this.LinkSlot16.IsPointerTarget = true;
            // Depends on LinkSlot17's final value, so it must stay after that assignment: 50911424
            // - 6024 + 8 = 50905408.
            this.LinkSlot24.RelativeOffset = this.LinkSlot17.RelativeOffset - 6024 + 8;
            this.LinkSlot24.UseBaseAddress = true;
            this.LinkSlot24.IsReadOnly = false;
            this.LinkSlot24.IsPointerTarget = true;
            global::OffsetTable4.PrimaryRecordKind = global::ScanMode3.Modern;
            global::OffsetTable4.SecondaryRecordKind = global::ScanMode3.Modern;
            global::MemoryOffsets2.CurrentEdition = global::ScanMode3.Modern;
            global::StandingOffsets.platformFlag = global::ScanMode3.Modern;
            global::ExtraOffsets.defaultScanMode = global::ScanMode3.Modern;
            global::OffsetTable2.PrimaryVersion = global::ScanMode3.Modern;
        }

        internal override void Reset() {
            this.pendingItems.Clear();
            this.pendingItems.Add(global::FilterKind.Standard);
        }

        internal override bool HasPending() {
            return true;
        }

        /// <summary>
        /// Resolves the language, city and stadium base addresses from the first loaded player or
        /// team that has them. Any exception is logged and swallowed, so slots resolved before it
        /// stay set.
        /// </summary>
        internal override void OnStateRestored(global::MemoryScanner a) {
            try {
                if (global::DataLoader.Players != null) {
                    global::System.Collections.Generic.List<global::ZalsaTia.GameObjects.Player> m = global::DataLoader.Players;
                    // The predicate is built once and cached in a static field for later calls.
                    if (global::GameVersionChecker.MemoryScanner.hasLanguagesFilter == null) {
                        global::GameVersionChecker.MemoryScanner.hasLanguagesFilter = new global::System.Predicate<global::ZalsaTia.GameObjects.Player>(global::GameVersionChecker.MemoryScanner.HasLanguages);
                    }
                    global::ZalsaTia.GameObjects.Player b = m.Find(global::GameVersionChecker.MemoryScanner.hasLanguagesFilter);
                    if (b != null) {
                        // The int read at the first language's address is stored as the language
                        // base address.
                        int c = global::ProcessMemory.ReadInt32(global::System.Linq.Enumerable.First<global::ZalsaTia.GameObjects.LanguageSpoken>(b.Languages).Language.MemoryAddress);
                        this.LinkSlot18.Address = c;
                    }

                    // The player found by language is reused when it has a city of birth;
                    // otherwise any player with one is searched for.
                    if (b == null || b.CityOfBirth == null) {
                        global::System.Collections.Generic.List<global::ZalsaTia.GameObjects.Player> n = global::DataLoader.Players;
                        if (global::GameVersionChecker.MemoryScanner.hasCityOfBirthFilter == null) {
                            global::GameVersionChecker.MemoryScanner.hasCityOfBirthFilter = new global::System.Predicate<global::ZalsaTia.GameObjects.Player>(global::GameVersionChecker.MemoryScanner.HasCityOfBirth);
                        }
                        b = n.Find(global::GameVersionChecker.MemoryScanner.hasCityOfBirthFilter);
                    }

                    if (b != null) {
                        // A non-null b here always has a CityOfBirth, either from the first player
                        // or from the city filter.
                        int d = global::ProcessMemory.ReadInt32(b.CityOfBirth.MemoryAddress);
                        this.LinkSlot02.Address = d;
                    }
                }

                if (global::DataLoader.Teams != null) {
                    global::System.Collections.Generic.List<global::ZalsaTia.GameObjects.Team> p = global::DataLoader.Teams;
                    if (global::GameVersionChecker.MemoryScanner.hasStadiumFilter == null) {
                        global::GameVersionChecker.MemoryScanner.hasStadiumFilter = new global::System.Predicate<global::ZalsaTia.GameObjects.Team>(global::GameVersionChecker.MemoryScanner.HasStadium);
                    }
                    global::ZalsaTia.GameObjects.Team e = p.Find(global::GameVersionChecker.MemoryScanner.hasStadiumFilter);
                    if (e != null) {
                        int g = global::ProcessMemory.ReadInt32(e.Stadium.MemoryAddress);
                        this.LinkSlot06.Address = g;
                    }
                }
            } catch (global::System.Exception i) {
                global::ErrorLogger.createErrorLog(i);
            }
        }

        internal override void OnStateChanged(global::MemoryScanner a) {
            global::SquadScanner.DefaultOffsets.ResolveGroupAddresses(a, this);
        }

        /// <summary>
        /// Tests whether the record at a is a person whose value b identifies one of the person
        /// groups. c holds the 4-byte nation patterns already known, and true means the record
        /// passed the person checks.
        /// </summary>
        private bool MatchPerson(int a, long b, ref global::System.Collections.Generic.Dictionary<global::BytePattern, global::System.Collections.Generic.List<int>> c) {
            try {
                if (b == 0L) {
                    return false;
                }

                if (this.SecondCounter == 0 || this.ThirdCounter == 0 || this.SixthCounter == 0 || this.FourthCounter == 0) {
                    global::ZalsaTia.GameObjects.Person d = new global::ZalsaTia.GameObjects.Person(a);
                    int i = d.Born.Year;
                    // Only the upper 16 bits are compared, so 0x12345678 and 0x1234ABCD match.
                    long e = b >> 16;
                    if (d.Nation != null && i >= 1900 && i <= 2100 && c.ContainsKey(new global::BytePattern(global::ProcessMemory.ReadBytesAt(d.Nation.MemoryAddress, 4U), true))) {
                        int n = global::ProcessMemory.ReadInt32(a - global::OffsetTable4.TableOffset23);
                        // The branch order sets priority, so one record fills at most one counter.
                        if (this.SecondCounter == 0 && (e ^ (n >> 16)) == 0L) {
                            // Convert.ToInt32 throws for a b outside the int range; the catch then
                            // logs it and returns false.
                            this.SecondCounter = global::System.Convert.ToInt32(b);
                            this.foundAddresses.Add(b);
                            if (this.LinkSlot05.Address == 0) {
                                this.LinkSlot05.Address = global::ProcessMemory.ReadInt32(d.Nation.MemoryAddress);
                            }
                        } else if (this.FourthCounter == 0 && (e ^ (global::ProcessMemory.ReadInt32(a - global::ShortOffsetTable.Offset02) >> 16)) == 0L) {
                            this.FourthCounter = global::System.Convert.ToInt32(b);
                            this.foundAddresses.Add(b);
                        } else if (this.ThirdCounter == 0 && (e ^ (global::ProcessMemory.ReadInt32(a - global::VersionOffsets.teamOffset) >> 16)) == 0L) {
                            this.ThirdCounter = global::System.Convert.ToInt32(b);
                            this.foundAddresses.Add(b);
                        } else if (this.SixthCounter == 0 && (e ^ (global::ProcessMemory.ReadInt32(a - global::OffsetTable.ConfigOffset14) >> 16)) == 0L) {
                            this.SixthCounter = global::System.Convert.ToInt32(b);
                            this.foundAddresses.Add(b);
                        }

                        // The nation base is stored even when no counter matched.
                        if (this.LinkSlot05.Address == 0L) {
                            this.LinkSlot05.Address = global::ProcessMemory.ReadInt32(d.Nation.MemoryAddress);
                        }

                        return true;
                    }

                    // Reached only when the person checks fail; an agent is accepted when its age
                    // is 11 to 89.
                    if (this.FirstCounter == 0) {
                        global::ZalsaTia.GameObjects.Agent p = new global::ZalsaTia.GameObjects.Agent(a - global::OverrideOffsets.OverrideOffset11);
                        int m = p.Age;
                        if (m > 10 && m < 90 && (e ^ (global::ProcessMemory.ReadInt32(a - global::OverrideOffsets.OverrideOffset11) >> 16)) == 0L) {
                            this.FirstCounter = global::System.Convert.ToInt32(b);
                            this.foundAddresses.Add(b);
                        }
                    }
                }

                return false;
            } catch (global::System.Exception r) {
                global::ErrorLogger.createErrorLog(r);
                return false;
            }
        }

        /// <summary>
        /// The first club that passes the checks fixes LinkSlot03. After that, only the same b
        /// returns true.
        /// </summary>
        private bool MatchClub(int a, long b, ref global::System.Collections.Generic.Dictionary<global::BytePattern, global::System.Collections.Generic.List<int>> c) {
            try {
                if (this.LinkSlot03.Address == b && b != 0L) {
                    return true;
                }

                if (this.LinkSlot03.Address == 0L && b != 0L) {
                    global::ZalsaTia.GameObjects.Club d = new global::ZalsaTia.GameObjects.Club(a);
                    int i = d.YearFounded;
                    short m = d.Reputation;
                    global::ZalsaTia.GameObjects.Team[] g = d.Teams;
                    // Requires at least one team, reputation 1 to 10000, a founded year of 0 to
                    // 2100 and a known nation pattern. A null Nation throws, and the catch returns
                    // false.
                    if (g != null && g.Length > 0 && m > 0 && m <= 10000 && i >= 0 && i <= 2100 && c.ContainsKey(new global::BytePattern(global::ProcessMemory.ReadBytesAt(d.Nation.MemoryAddress, 4U), true))) {
                        this.LinkSlot03.Address = b;
                        this.foundAddresses.Add(b);
                        if (this.LinkSlot05.Address == 0) {
                            this.LinkSlot05.Address = global::ProcessMemory.ReadInt32(d.Nation.MemoryAddress);
                        }

                        if (this.LinkSlot07.Address == 0L && global::System.Linq.Enumerable.Count(g) > 0) {
                            this.LinkSlot07.Address = global::ProcessMemory.ReadInt32(global::System.Linq.Enumerable.First(g).MemoryAddress);
                        }

                        return true;
                    }
                }

                return false;
            } catch (global::System.Exception n) {
                global::ErrorLogger.createErrorLog(n);
                return false;
            }
        }

        private static bool HasLanguages(global::ZalsaTia.GameObjects.Player a) {
            return a.Languages.Count > 0;
        }

        private static bool HasCityOfBirth(global::ZalsaTia.GameObjects.Player a) {
            return a.CityOfBirth != null;
        }

        /// <summary>
        /// OnStateRestored reads through Stadium.MemoryAddress, so a zero address is excluded here.
        /// </summary>
        private static bool HasStadium(global::ZalsaTia.GameObjects.Team a) {
            return a.Stadium != null && a.Stadium.MemoryAddress != 0;
        }
    }
}
