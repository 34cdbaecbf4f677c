using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Version support for one game build. It supplies the fixed offset table, decides whether an
/// attached process matches, and checks that a game is loaded and has a plausible date.
/// </summary>
internal sealed class SquadScanner : GameContext
{
    private bool isActive;
    private List<string> excludedProcesses;
    private MessageProcessor offsets;

    /// <summary>
    /// The offsets are fixed when the scanner is built. The exclusion list starts empty, not null.
    /// </summary>
    public SquadScanner()
    {
        SetOffsets(new DefaultOffsets());
        ExcludedProcesses = new List<string>();
    }

    public override bool IsPaused()
    {
        return false;
    }

    public bool IsActive
    {
        get
        {
            return isActive;
        }
        set
        {
            isActive = value;
        }
    }

    public List<string> ExcludedProcesses
    {
        get
        {
            return excludedProcesses;
        }
        set
        {
            excludedProcesses = value;
        }
    }

    public override List<string> GetVersionNames()
    {
        return ExcludedProcesses;
    }

    public override ScanMode GetPriority()
    {
        return ScanMode.Phoenix;
    }

    public override string GetDisplayName()
    {
        return StringResolver.ResolveString(982716268);
    }

    public string GetDescription()
    {
        return StringResolver.ResolveString(982729207);
    }

    public bool EnableTimeMachineScan
    {
        get
        {
            return false;
        }
    }

    public override MessageProcessor GetProcessor()
    {
        return offsets;
    }

    private void SetOffsets(MessageProcessor value)
    {
        offsets = value;
    }

    /// <summary>
    /// The version string is compared only in CoreRuntime mode, and any other mode accepts every
    /// process. InvariantCulture comparison is case-sensitive, so the version text must match
    /// exactly.
    /// </summary>
    public override bool MatchVersion(ZalsaTia.ProcessFunctions.GameProcess process, ValidationMode targetMemory)
    {
        if (targetMemory == ValidationMode.CoreRuntime && !process.VersionDescription.Equals(StringResolver.ResolveString(982716288), StringComparison.InvariantCulture))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Reads the in-game date at base address plus LinkSlot12.RelativeOffset. Both bounds are
    /// exclusive, so years 2009 to 2199 pass. For example, 2008 fails and 2199 passes.
    /// </summary>
    public override bool HasValidBuildDate()
    {
        DateTime result = ProcessMemory.ReadDate(ProcessMemory.CurrentProcess.BaseAddress + Offsets.LinkSlot12.RelativeOffset);
        if (result.Year <= 2008 || result.Year >= 2200)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Reads the count stored at base address plus SeventhCounter. Only a positive value counts as
    /// loaded, so zero or a negative value means nothing is loaded.
    /// </summary>
    public override bool HasLoadedPlayers()
    {
        int profileCount = ProcessMemory.ReadInt32(ProcessMemory.CurrentProcess.BaseAddress + Offsets.SeventhCounter);
        return profileCount > 0;
    }

    /// <summary>
    /// The offset table for this build. The table setup calls run first. The slot objects are then
    /// created fresh, so nothing set on a slot before that point survives.
    /// </summary>
    internal sealed class DefaultOffsets : MessageProcessor
    {
        internal DefaultOffsets()
        {
            // This calls the override defined below, which leaves Linked as the only allowed count
            // filter.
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
            FieldOffsets.SetAlternateOffsets();
            OffsetTable4.ApplyAlternateLayout();
            LayoutOffsets.ApplyLayoutVariantOne();
            MemoryOffsets2.LoadOffsetsV4();
            TimingOffsets.ApplyAlternateTiming();
            OffsetTable2.ApplyOffsetsSetA();
            VersionOffsets.ApplyOffsetsV3();
            OffsetTable.ApplyAlternateLayout();
            InjurySetup.LoadLayoutFour();
            ExtraOffsets.ApplyExtraOffsets();
            OverrideOffsets.ApplyOverrideOffsets();
            ShortOffsetTable.ApplyLegacyOffsets();
            ScreenLayout.ApplyDefaultLayout();

            LinkSlot26 = new ColumnMappingAttribute();
            LinkSlot25 = new ColumnMappingAttribute();
            LinkSlot01 = new ColumnMappingAttribute();
            LinkSlot03 = new ColumnMappingAttribute();
            LinkSlot11 = new ColumnMappingAttribute();
            // Set before any address is filled in, so this slot stays read-only from the start.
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

            // An address of zero means the slot is not resolved yet. The resolve methods and
            // candidate checks only fill a slot, or compare against it, while it holds zero.
            LinkSlot13.RelativeOffset = 0;
            LinkSlot13.Address = 23336994;
            LinkSlot04.Address = 0;
            LinkSlot26.Address = 0;
            LinkSlot20.Address = 0;
            LinkSlot06.Address = 0;
            LinkSlot21.Address = 0;
            LinkSlot22.Address = 0;
            LinkSlot23.Address = 0;
            LinkSlot18.Address = 0;
            LinkSlot01.Address = 0;
            LinkSlot25.Address = 0;
            LinkSlot02.Address = 0;
            LinkSlot05.Address = 0;
            LinkSlot07.Address = 0;
            LinkSlot03.Address = 0;
            // These three relative offsets are replaced further down in this constructor, so the
            // later values are the ones in effect.
            LinkSlot17.RelativeOffset = 46365452;
            LinkSlot15.RelativeOffset = 46367960;
            LinkSlot16.RelativeOffset = 46368024;
            // A counter of zero means its group key has not been found. Every search below only
            // assigns a counter while it is still zero.
            SecondCounter = 0;
            ThirdCounter = 0;
            FourthCounter = 0;
            FirstCounter = 0;
            SixthCounter = 0;
            CurrentCounter = 0;
            SetFlags(2);

            // HasValidBuildDate reads through LinkSlot12 and HasLoadedPlayers reads at SeventhCounter, so both
            // checks depend on these two values.
            LinkSlot12.RelativeOffset = 37861024;
            SeventhCounter = 37860948;
            LinkSlot11.RelativeOffset = 39953736;
            LinkSlot15.RelativeOffset = 37907216;
            // These slots resolve from the process base address, are writable, and are followed as
            // pointers. All three must keep the same flags.
            LinkSlot15.UseBaseAddress = true;
            LinkSlot15.IsReadOnly = false;
            LinkSlot15.IsPointerTarget = true;
            LinkSlot16.RelativeOffset = 37907268;
            LinkSlot16.UseBaseAddress = true;
            LinkSlot16.IsReadOnly = false;
            LinkSlot16.IsPointerTarget = true;
            LinkSlot17.RelativeOffset = 37902048;
            LinkSlot17.UseBaseAddress = true;
            LinkSlot17.IsReadOnly = false;
            LinkSlot17.IsPointerTarget = true;
        }

        private List<long> listOfFoundAddresses = null;

        /// <summary>
        /// The list is cleared first, so repeated calls never add Linked twice.
        /// </summary>
        internal override void Reset()
        {
            pendingItems.Clear();
            pendingItems.Add(FilterKind.Linked);
        }

        internal override bool HasPending()
        {
            return true;
        }

        /// <summary>
        /// Resolves the record-kind addresses in two ways. Some come from players and teams already
        /// loaded, and the rest come from scan groups that pass a size check and validation. Any
        /// exception is logged and the rest of the method is skipped. Slots already filled keep
        /// their values.
        /// </summary>
        internal static void ResolveRecordAddresses(MemoryScanner taskHelper, MessageProcessor value)
        {
            try
            {
                if (DataLoader.Players != null)
                {
                    // Any player with at least one language will do. The 32-bit value at the start
                    // of its first language record becomes LinkSlot18's address.
                    ZalsaTia.GameObjects.Player test = DataLoader.Players.Find(add => add.Languages.Count > 0);
                    if (test != null)
                    {
                        long foundValue = ProcessMemory.ReadInt32(test.Languages.First().Language.MemoryAddress);
                        value.LinkSlot18.Address = foundValue;
                    }

                    // This search is separate from the language one. It finds any player that has
                    // a city of birth, even if the first player lacked one.
                    if (test == null || test.CityOfBirth == null)
                    {
                        test = DataLoader.Players.Find(add => add.CityOfBirth != null);
                    }

                    if (test != null)
                    {
                        long foundValue5 = ProcessMemory.ReadInt32(test.CityOfBirth.MemoryAddress);
                        value.LinkSlot02.Address = foundValue5;
                    }
                }

                if (DataLoader.Teams != null)
                {
                    // Stadiums with a zero address are skipped, so the read always targets an
                    // actual record.
                    ZalsaTia.GameObjects.Team test = DataLoader.Teams.Find(a => a.Stadium != null && a.Stadium.MemoryAddress != 0);
                    if (test != null)
                    {
                        long foundValue = ProcessMemory.ReadInt32(test.Stadium.MemoryAddress);
                        value.LinkSlot06.Address = foundValue;
                    }
                }

                // linksByOffset is keyed by field offset, and offsetsByValue is keyed by group
                // key. Every group key taken from the first must exist in the second, or the
                // indexer throws and the outer catch ends the method.
                Dictionary<int, LinkedList<int>> groupedValues = taskHelper.offsetsByValue;
                Dictionary<int, LinkedList<CodePair>> allRawObjects = taskHelper.linksByOffset;
                LinkedList<CodePair> allObjects = null;

                // A currency group needs between 111 and 149 entries, and its first entry must
                // validate. The first such group wins.
                if (allRawObjects.TryGetValue((int)StructOffsets.Field68, out allObjects))
                {
                    var groupedStuff = allObjects.GroupBy(a => a.GetNumericKey());
                    foreach (var group in groupedStuff)
                    {
                        int groupKey = group.Key;
                        LinkedList<int> groupObjects = groupedValues[groupKey];
                        ZalsaTia.GameObjects.GameCurrency curr = new ZalsaTia.GameObjects.GameCurrency(groupObjects.First.Value);
                        if (groupObjects.Count > 110 && groupObjects.Count < 150 && curr.isValid())
                        {
                            value.LinkSlot29.Address = groupKey;
                            break;
                        }
                    }
                }

                // An award group needs more than 110 entries, with no upper bound.
                if (allRawObjects.TryGetValue((int)ShortcutOffsets.OffsetK, out allObjects))
                {
                    var groupedStuff = allObjects.GroupBy(a => a.GetNumericKey());
                    foreach (var group in groupedStuff)
                    {
                        int groupKey = group.Key;
                        LinkedList<int> groupObjects = groupedValues[groupKey];
                        ZalsaTia.GameObjects.Award curr = new ZalsaTia.GameObjects.Award(groupObjects.First.Value);
                        if (groupObjects.Count > 110 && curr.isValid())
                        {
                            value.LinkSlot26.Address = groupKey;
                            break;
                        }
                    }
                }

                // Uses OffsetDefaults.ShortSlot07 as the key, so it depends on LoadDefaults having
                // set that field.
                if (allRawObjects.TryGetValue((int)OffsetDefaults.ShortSlot07, out allObjects))
                {
                    var groupedStuff = allObjects.GroupBy(a => a.GetNumericKey());
                    foreach (var group in groupedStuff)
                    {
                        int groupKey = group.Key;
                        LinkedList<int> groupObjects = groupedValues[groupKey];
                        ZalsaTia.GameObjects.MediaSource curr = new ZalsaTia.GameObjects.MediaSource(groupObjects.First.Value);
                        if (groupObjects.Count > 100 && curr.isValid())
                        {
                            value.LinkSlot21.Address = groupKey;
                            break;
                        }
                    }
                }

                // A weather group needs more than 100 entries, and only its first entry is
                // validated.
                if (allRawObjects.TryGetValue((int)TimingConstants.Slot6, out allObjects))
                {
                    var groupedStuff = allObjects.GroupBy(a => a.GetNumericKey());
                    foreach (var group in groupedStuff)
                    {
                        int groupKey = group.Key;
                        LinkedList<int> groupObjects = groupedValues[groupKey];
                        ZalsaTia.GameObjects.Weather curr = new ZalsaTia.GameObjects.Weather(groupObjects.First.Value);
                        if (groupObjects.Count > 100 && curr.isValid())
                        {
                            value.LinkSlot20.Address = groupKey;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.createErrorLog(ex);
            }
        }

        /// <summary>
        /// Clears the group counters and slots, then rebuilds the offset map and matches groups
        /// keyed by known field offsets. If the player, staff or club key is still missing, it
        /// falls back to testing every group. FourthCounter is not cleared here, so a value left
        /// from an earlier run skips both staff-player searches.
        /// </summary>
        internal static void ResolveGroupAddresses(MemoryScanner taskHelper, MessageProcessor value)
        {
            value.LinkSlot22.Address = 0;
            value.LinkSlot18.Address = 0;
            value.LinkSlot02.Address = 0;
            value.LinkSlot05.Address = 0;
            value.LinkSlot07.Address = 0;
            value.LinkSlot03.Address = 0;
            value.SecondCounter = 0;
            value.ThirdCounter = 0;
            value.SixthCounter = 0;

            Dictionary<int, LinkedList<int>> resultDictionary;
            System.Diagnostics.Stopwatch stopWatch = null;

            if (AppPaths.Settings.DebugMode)
            {
                stopWatch = new System.Diagnostics.Stopwatch();
                DataLoader.debugLog.AppendLine(StringResolver.ResolveString(982716005));
                stopWatch.Start();
            }

            // The lookups below index this freshly built map, not taskHelper.offsetsByValue.
            resultDictionary = taskHelper.BuildOffsetMap(5);

            if (AppPaths.Settings.DebugMode)
            {
                stopWatch.Stop();
                DataLoader.debugLog.AppendLine(StringResolver.ResolveString(982716035) + stopWatch.Elapsed.ToString());
                DataLoader.debugLog.AppendLine(StringResolver.ResolveString(982716053) + resultDictionary.Count);
            }

            Dictionary<int, LinkedList<CodePair>> allRawObjects = taskHelper.linksByOffset;
            LinkedList<CodePair> allObjects = null;
            int firstValue;

            // Each entry minus TableOffset23 gives a player record. Either the first or the last
            // entry validating is enough to accept the group.
            if (allRawObjects.TryGetValue((int)OffsetTable4.TableOffset35, out allObjects))
            {
                var groupedStuff =
                    allObjects.GroupBy(att => att.GetNumericKey());
                foreach (var group in groupedStuff)
                {
                    int groupKey = group.Key;
                    LinkedList<int> groupObjects = resultDictionary[groupKey];
                    ZalsaTia.GameObjects.Player test1 = new ZalsaTia.GameObjects.Player(groupObjects.First.Value - OffsetTable4.TableOffset23);
                    ZalsaTia.GameObjects.Player test2 = new ZalsaTia.GameObjects.Player(groupObjects.Last.Value - OffsetTable4.TableOffset23);

                    if (value.SecondCounter == 0)
                    {
                        if (test1.isValid() || test2.isValid())
                        {
                            value.SecondCounter = groupKey;
                            if (AppPaths.Settings.DebugMode)
                            {
                                DataLoader.debugLog.AppendLine(StringResolver.ResolveString(982716067) + groupObjects.Count);
                            }
                            break;
                        }
                    }
                }
            }

            // This key is written literally, while the other searches take their keys from offset
            // tables.
            if (allRawObjects.TryGetValue(792, out allObjects))
            {
                var groupedStuff =
                    allObjects.GroupBy(att => att.GetNumericKey());
                foreach (var group in groupedStuff)
                {
                    int groupKey = group.Key;
                    LinkedList<int> groupObjects = resultDictionary[groupKey];
                    ZalsaTia.GameObjects.PlayerStaff test1 = new ZalsaTia.GameObjects.PlayerStaff(groupObjects.First.Value - ShortOffsetTable.Offset02);
                    ZalsaTia.GameObjects.PlayerStaff test2 = new ZalsaTia.GameObjects.PlayerStaff(groupObjects.Last.Value - ShortOffsetTable.Offset02);
                    if (value.FourthCounter == 0)
                    {
                        if (test1.isValid() || test2.isValid())
                        {
                            value.FourthCounter = groupKey;
                            if (AppPaths.Settings.DebugMode)
                            {
                                DataLoader.debugLog.AppendLine(StringResolver.ResolveString(982716109) + groupObjects.Count);
                            }
                            break;
                        }
                    }
                }
            }

            // Staff records sit teamOffset below each entry, the same shift the fallback loop and
            // CheckPersonCandidate use.
            if (allRawObjects.TryGetValue((int)VersionOffsets.sizeOffset, out allObjects))
            {
                var groupedStuff =
                    allObjects.GroupBy(att => att.GetNumericKey());
                foreach (var group in groupedStuff)
                {
                    int groupKey = group.Key;
                    LinkedList<int> groupObjects = resultDictionary[groupKey];
                    ZalsaTia.GameObjects.Staff test1 = new ZalsaTia.GameObjects.Staff(groupObjects.First.Value - VersionOffsets.teamOffset);
                    ZalsaTia.GameObjects.Staff test2 = new ZalsaTia.GameObjects.Staff(groupObjects.Last.Value - VersionOffsets.teamOffset);
                    if (value.ThirdCounter == 0)
                    {
                        if (test1.isValid() || test2.isValid())
                        {
                            value.ThirdCounter = groupKey;
                            if (AppPaths.Settings.DebugMode)
                            {
                                DataLoader.debugLog.AppendLine(StringResolver.ResolveString(982716155) + groupObjects.Count);
                            }
                            break;
                        }
                    }
                }
            }

            // A group whose first entry validates as a team is skipped before the club check. This
            // way a team group is never stored as the club slot.
            if (allRawObjects.TryGetValue((int)LayoutOffsets.layoutSlot36, out allObjects))
            {
                var groupedStuff =
                    allObjects.GroupBy(att => att.GetNumericKey());
                foreach (var group in groupedStuff)
                {
                    int groupKey = group.Key;
                    LinkedList<int> groupObjects = resultDictionary[groupKey];
                    ZalsaTia.GameObjects.Team test1 = new ZalsaTia.GameObjects.Team(groupObjects.First.Value);
                    if (test1.isValid())
                    {
                        continue;
                    }

                    ZalsaTia.GameObjects.Club test2 = new ZalsaTia.GameObjects.Club(groupObjects.First.Value);
                    if (test2.isValid())
                    {
                        value.LinkSlot03.Address = groupKey;
                        if (AppPaths.Settings.DebugMode)
                        {
                            DataLoader.debugLog.AppendLine(StringResolver.ResolveString(982716195) + groupObjects.Count);
                        }
                        break;
                    }
                }
            }

            // The early return needs the player key, the staff key and the club address. The
            // staff-player key is not required here.
            if (value.SecondCounter > 0 && value.ThirdCounter > 0 && value.LinkSlot03.Address > 0)
            {
                return;
            }
            if (AppPaths.Settings.DebugMode)
            {
                DataLoader.debugLog.AppendLine(StringResolver.ResolveString(982716235));
            }

            // Only the first value of each group is tested, as each record type at its own offset.
            // Each counter takes the first matching key in dictionary order. The club slot is not
            // searched in this loop.
            foreach (KeyValuePair<int, LinkedList<int>> group in resultDictionary)
            {
                int groupKey = group.Key;
                firstValue = group.Value.First.Value;
                // The loop stops once the player, staff and staff-player keys are all set, so the
                // remaining groups are never read.
                if (value.SecondCounter != 0 && value.ThirdCounter != 0 && value.FourthCounter != 0)
                {
                    break;
                }
                ZalsaTia.GameObjects.Person p = new ZalsaTia.GameObjects.Person(firstValue);
                ZalsaTia.GameObjects.Staff staff = new ZalsaTia.GameObjects.Staff(firstValue - VersionOffsets.teamOffset);
                ZalsaTia.GameObjects.Player player = new ZalsaTia.GameObjects.Player(firstValue - OffsetTable4.TableOffset23);
                ZalsaTia.GameObjects.PlayerStaff playerStaff = new ZalsaTia.GameObjects.PlayerStaff(firstValue - ShortOffsetTable.Offset02);
                if (value.ThirdCounter == 0 && staff.isValid())
                {
                    value.ThirdCounter = groupKey;
                }

                if (value.SecondCounter == 0 && player.isValid())
                {
                    value.SecondCounter = groupKey;
                }

                if (value.FourthCounter == 0 && playerStaff.isValid())
                {
                    value.FourthCounter = groupKey;
                }
            }
        }

        internal override void OnStateRestored(MemoryScanner taskHelper)
        {
            ResolveRecordAddresses(taskHelper, this);
        }

        internal override void OnStateChanged(MemoryScanner taskHelper)
        {
            ResolveGroupAddresses(taskHelper, this);
        }

        #region task helper addresses
        /// <summary>
        /// A person is checked only while one of the four counters is unset. It must have a birth
        /// year between 1900 and 2100 and a nation whose first four bytes are in allNations.
        /// Returns true whenever the person passes those checks, even if no counter was assigned.
        /// Any exception, including Convert.ToInt32 overflowing on a value outside the int range,
        /// is logged and returns false.
        /// </summary>
        private bool CheckPersonCandidate(int index, long rawValue, ref Dictionary<BytePattern, List<int>> allNations)
        {
            try
            {
                if (rawValue == 0)
                {
                    return false;
                }
                long cleanValue;

                if (SecondCounter == 0 || ThirdCounter == 0 || SixthCounter == 0 || FourthCounter == 0)
                {
                    ZalsaTia.GameObjects.Person p = new ZalsaTia.GameObjects.Person(index);
                    int bornYear = p.Born.Year;
                    // Only the bits above bit 15 are compared. For example, 0x12345678 and
                    // 0x1234ABCD both shift to 0x1234, so the XOR is zero and they match.
                    cleanValue = rawValue >> 16;
                    if (p.Nation != null && bornYear >= 1900 && bornYear <= 2100 && allNations.ContainsKey(new BytePattern(ProcessMemory.ReadBytesAt(p.Nation.MemoryAddress, 4u), true)))
                    {
                        int playerAddress = ProcessMemory.ReadInt32(index - OffsetTable4.TableOffset23);
                        // The checks run in this order: player, staff player, staff, then
                        // SixthCounter. At most one counter is set per call.
                        if (SecondCounter == 0 && ((cleanValue ^ (playerAddress >> 16)) == 0))
                        {
                            SecondCounter = Convert.ToInt32(rawValue);
                            listOfFoundAddresses.Add(rawValue);
                        }
                        else if (FourthCounter == 0 && ((cleanValue ^ (ProcessMemory.ReadInt32(index - ShortOffsetTable.Offset02) >> 16)) == 0))
                        {
                            FourthCounter = Convert.ToInt32(rawValue);
                            listOfFoundAddresses.Add(rawValue);
                        }
                        else if (ThirdCounter == 0 && ((cleanValue ^ (ProcessMemory.ReadInt32(index - VersionOffsets.teamOffset) >> 16)) == 0))
                        {
                            ThirdCounter = Convert.ToInt32(rawValue);
                            listOfFoundAddresses.Add(rawValue);
                        }
                        else if (SixthCounter == 0 && ((cleanValue ^ (ProcessMemory.ReadInt32(index - OffsetTable.ConfigOffset14) >> 16)) == 0))
                        {
                            SixthCounter = Convert.ToInt32(rawValue);
                            listOfFoundAddresses.Add(rawValue);
                        }
                        if (LinkSlot05.Address == 0)
                        {
                            LinkSlot05.Address = ProcessMemory.ReadInt32(p.Nation.MemoryAddress);
                        }

                        return true;
                    }

                    // The agent check is reached only when the person checks fail. The agent's age
                    // must be 11 to 89. This path returns false even when it sets FirstCounter.
                    if (FirstCounter == 0)
                    {
                        ZalsaTia.GameObjects.Agent ag = new ZalsaTia.GameObjects.Agent(index - OverrideOffsets.OverrideOffset11);
                        int agAge = ag.Age;
                        if (agAge > 10 && agAge < 90 && (cleanValue ^ (ProcessMemory.ReadInt32(index - OverrideOffsets.OverrideOffset11) >> 16)) == 0)
                        {
                            FirstCounter = Convert.ToInt32(rawValue);
                            listOfFoundAddresses.Add(rawValue);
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
        /// Returns true right away when rawValue equals the club address already found. Otherwise
        /// it only searches while that address is zero. A club needs at least one team, a
        /// reputation of 1 to 10000, a founding year of 0 to 2100 and a known nation. A null nation
        /// throws, and the catch logs it and returns false.
        /// </summary>
        private bool CheckClubCandidate(int index, long rawValue, ref Dictionary<BytePattern, List<int>> allNations)
        {
            try
            {
                if (LinkSlot03.Address == rawValue && rawValue != 0)
                {
                    return true;
                }

                if (LinkSlot03.Address == 0 && rawValue != 0)
                {
                    ZalsaTia.GameObjects.Club c = new ZalsaTia.GameObjects.Club(index);
                    ZalsaTia.GameObjects.Team[] teams;
                    int yearFounded = c.YearFounded;
                    short reputation = c.Reputation;
                    teams = c.Teams;
                    if (teams != null && teams.Length > 0 && reputation > 0 && reputation <= 10000 && yearFounded >= 0 && yearFounded <= 2100 && allNations.ContainsKey(new BytePattern(ProcessMemory.ReadBytesAt(c.Nation.MemoryAddress, 4u), true)))
                    {
                        LinkSlot03.Address = rawValue;
                        listOfFoundAddresses.Add(rawValue);
                        // The nation and team slots are filled only if still empty, so an earlier
                        // value, including one set by CheckPersonCandidate, is kept.
                        if (LinkSlot05.Address == 0)
                        {
                            LinkSlot05.Address = ProcessMemory.ReadInt32(c.Nation.MemoryAddress);
                        }

                        if (LinkSlot07.Address == 0 && teams.Count() > 0)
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

        #endregion
    }
}
