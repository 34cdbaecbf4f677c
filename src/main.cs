/*
 * Wraps values of different numeric and enum kinds so that one can take over another's value, and
 * describes one game build: how to recognise its process and which memory offsets to read. Every
 * Merge copies the other value's value type, switches on its GetKind result, casts it to the class
 * tied to that kind and stores a converted number. GameProfile builds a DefaultOffsets whose
 * constructor runs a fixed chain of static layout calls that write shared tables such as
 * OffsetTable4, then assigns slot offsets and addresses. OnStateRestored later fills further slot
 * addresses from loaded players and teams. Reading the build date or player counter needs those
 * offsets in place first.
 */
using System.Linq;

/// <summary>
/// The constructor and SetEnumValue both reject null with ArgumentException, so value is never
/// null; SetRawValue and Merge depend on that when they call GetType on it.
/// </summary>
internal sealed class EnumValue : TypedValue {
    private System.Enum value;
    public EnumValue(System.Enum value) {
        if (value == null) {
            throw new System.ArgumentException();
        }
        this.value = value;
    }
    public System.Enum GetEnumValue() {
        return value;
    }
    public void SetEnumValue(System.Enum newValue) {
        if (newValue == null) {
            throw new System.ArgumentException();
        }
        value = newValue;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override object GetRawValue() {
        return GetEnumValue();
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override void SetRawValue(object raw) {
        // Parses the text form of raw against the runtime enum type of the current value, so that
        // type is kept. A member name or a numeric string both parse, and a number with no
        // matching member is still accepted; an unknown name throws ArgumentException.
        SetEnumValue((System.Enum)System.Enum.Parse(((object)GetEnumValue()).GetType(), raw.ToString()));
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind GetKind() {
        return ValueKind.Enum;
    }
    /// <summary>
    /// The value type is copied before the switch, so a kind with no case here (Bool, Float,
    /// Double, IntPtr and others) still changes the value type before ArgumentOutOfRangeException
    /// is thrown.
    /// </summary>
    public override TypedValue Merge(TypedValue other) {
        SetValueType(other.GetValueType());
        ValueKind kind = other.GetKind();
        switch (kind) {
        // An Enum source replaces the stored value outright and may bring a different enum type.
        // Every other case goes through Enum.ToObject with the current enum's type and so keeps
        // that type. Each case casts other to the class tied to its kind; a mismatch throws
        // InvalidCastException.
        case ValueKind.Enum:
            SetEnumValue(((EnumValue)other).GetEnumValue());
            break;
        case ValueKind.Short:
            SetEnumValue((System.Enum)System.Enum.ToObject(((object)value).GetType(), ((UInt16Variant)other).GetShort()));
            break;
        case ValueKind.Int:
            SetEnumValue((System.Enum)System.Enum.ToObject(((object)value).GetType(), ((IntVariant)other).GetValue()));
            break;
        case ValueKind.Long:
            SetEnumValue((System.Enum)System.Enum.ToObject(((object)value).GetType(), ((LongValue)other).GetLongValue()));
            break;
        case ValueKind.UShort:
            SetEnumValue((System.Enum)System.Enum.ToObject(((object)value).GetType(), ((UShortValue)other).GetUShortValue()));
            break;
        case ValueKind.UInt:
            SetEnumValue((System.Enum)System.Enum.ToObject(((object)value).GetType(), ((UIntValue)other).GetUIntValue()));
            break;
        case ValueKind.ULong:
            SetEnumValue((System.Enum)System.Enum.ToObject(((object)value).GetType(), ((UInt64Value)other).GetValue()));
            break;
        case ValueKind.SByte:
            SetEnumValue((System.Enum)System.Enum.ToObject(((object)value).GetType(), ((SByteValue)other).GetValue()));
            break;
        case ValueKind.Byte:
            SetEnumValue((System.Enum)System.Enum.ToObject(((object)value).GetType(), ((BoolValue)other).GetByte()));
            break;
        case ValueKind.Object:
            // Enum.ToObject needs the object to box an integral value, otherwise it throws
            // ArgumentException.
            SetEnumValue((System.Enum)System.Enum.ToObject(((object)value).GetType(), ((ObjectValue)other).GetObject()));
            break;
        default:
            throw new System.ArgumentOutOfRangeException();
        }
        return this;
    }
    /// <summary>
    /// The copy shares the boxed enum, which is immutable, so later SetEnumValue calls on either
    /// instance don't affect the other.
    /// </summary>
    public override TypedValue Clone() {
        EnumValue copy = new EnumValue(value);
        copy.SetValueType(GetValueType());
        return copy;
    }
}
/// <summary>
/// Holds a ushort that starts at 0 until it is set directly, through SetRawValue or through Merge.
/// </summary>
internal sealed class UShortValue : TypedValue {
    private ushort value;
    public UShortValue() {
    }
    public ushort GetUShortValue() {
        return value;
    }
    public void SetUShortValue(ushort newValue) {
        value = newValue;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override object GetRawValue() {
        return GetUShortValue();
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override void SetRawValue(object raw) {
        // A boxed value can only be unboxed to its exact type, so each type is checked before its
        // cast. In an unchecked context, integers outside the ushort range wrap: int 70000 becomes
        // 70000 - 65536 = 4464, and -1 becomes 65535.
        if (raw is short) {
            SetUShortValue((ushort)(short)raw);
            return;
        }
        if (raw is int) {
            SetUShortValue((ushort)(int)raw);
            return;
        }
        if (raw is long) {
            SetUShortValue((ushort)(long)raw);
            return;
        }
        if (raw is uint) {
            SetUShortValue((ushort)(uint)raw);
            return;
        }
        if (raw is ulong) {
            SetUShortValue((ushort)(ulong)raw);
            return;
        }
        // Floating-point casts drop the fraction, so 3.9 becomes 3; results for values outside
        // 0..65535 aren't defined.
        if (raw is float) {
            SetUShortValue((ushort)(float)raw);
            return;
        }
        if (raw is double) {
            SetUShortValue((ushort)(double)raw);
            return;
        }
        // Other types, including a boxed ushort, byte, decimal or string, go through
        // Convert.ToUInt16. It throws OverflowException when the value is out of range, rounds
        // decimals to the nearest integer and returns 0 for null.
        SetUShortValue(System.Convert.ToUInt16(raw));
    }
    public override TypedValue Clone() {
        UShortValue copy = new UShortValue();
        copy.SetUShortValue(value);
        copy.SetValueType(GetValueType());
        return copy;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind GetKind() {
        return ValueKind.UShort;
    }
    /// <summary>
    /// As in EnumValue.Merge, the value type is copied first even when the kind is unsupported.
    /// Integral kinds are cast and wrap, so an Int of -1 becomes 65535, while the Enum and Object
    /// cases use Convert.ToUInt16 and throw on out-of-range values.
    /// </summary>
    public override TypedValue Merge(TypedValue other) {
        SetValueType(other.GetValueType());
        switch (other.GetKind()) {
        case ValueKind.Bool:
            // Convert.ToByte maps true to 1 and false to 0.
            SetUShortValue(System.Convert.ToByte(((BoolValue2)other).GetBoolValue()));
            break;
        case ValueKind.Byte:
            SetUShortValue(((BoolValue)other).GetByte());
            break;
        case ValueKind.Short:
            SetUShortValue((ushort)((UInt16Variant)other).GetShort());
            break;
        case ValueKind.Int:
            SetUShortValue((ushort)((IntVariant)other).GetValue());
            break;
        case ValueKind.SByte:
            SetUShortValue((ushort)((SByteValue)other).GetValue());
            break;
        case ValueKind.UShort:
            SetUShortValue(((UShortValue)other).GetUShortValue());
            break;
        case ValueKind.UInt:
            SetUShortValue((ushort)((UIntValue)other).GetUIntValue());
            break;
        case ValueKind.Long:
            SetUShortValue((ushort)((LongValue)other).GetLongValue());
            break;
        case ValueKind.ULong:
            SetUShortValue((ushort)((UInt64Value)other).GetValue());
            break;
        case ValueKind.Enum:
            SetUShortValue(System.Convert.ToUInt16((object)((EnumValue)other).GetEnumValue()));
            break;
        case ValueKind.Object:
            SetUShortValue(System.Convert.ToUInt16(((ObjectValue)other).GetObject()));
            break;
        case ValueKind.IntPtr:
            // The explicit IntPtr-to-int conversion throws OverflowException in a 64-bit process
            // when the pointer doesn't fit in 32 bits; the following cast to ushort keeps only the
            // low 16 bits.
            SetUShortValue((ushort)(int)(System.IntPtr)((IntPtrVariant)other).GetPointer());
            break;
        case ValueKind.UIntPtr:
            SetUShortValue((ushort)(uint)(System.UIntPtr)((PointerValue)other).GetAddress());
            break;
        case ValueKind.Float:
            // Float and Double sources are truncated toward zero, as in SetRawValue.
            SetUShortValue((ushort)((FloatValue)other).GetFloat());
            break;
        case ValueKind.Double:
            SetUShortValue((ushort)((DoubleValue)other).GetDouble());
            break;
        default:
            throw new System.ArgumentOutOfRangeException();
        }
        return this;
    }
}
/// <summary>
/// Recognises one game build by its process version text and supplies a DefaultOffsets instance as
/// its processor. IsLegacy and IsDemo return false, and the display name stays null until
/// MatchVersion accepts a process.
/// </summary>
internal sealed class GameProfile : GameContext {
    private System.Collections.Generic.List<string> versionFilters;
    private bool isLoaded;
    private string versionName;
    private MessageProcessor offsets;
    public GameProfile() {
        // Building DefaultOffsets writes static tables shared by all code that uses them, so
        // creating a profile also changes that shared state.
        SetOffsets(new GameProfile.DefaultOffsets());
        SetVersionFilters(new System.Collections.Generic.List<string>());
        // Starts the list with a single resolved string; MatchVersion checks only this list in
        // Strict mode, and callers can add entries through GetVersionNames.
        GetVersionNames().Add(StringResolver.ResolveString(982716365));
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Collections.Generic.List<string> GetVersionNames() {
        return versionFilters;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void SetVersionFilters(System.Collections.Generic.List<string> filters) {
        versionFilters = filters;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsLegacy() {
        return false;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsLoaded() {
        return isLoaded;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void SetIsLoaded(bool loaded) {
        isLoaded = loaded;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override ScanMode GetPriority() {
        return ScanMode.Standard;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetDisplayName() {
        return versionName;
    }
    public void SetVersionName(string name) {
        versionName = name;
    }
    public string GetProfileLabel() {
        return StringResolver.ResolveString(982729207);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsDemo() {
        return false;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override MessageProcessor GetProcessor() {
        return offsets;
    }
    private void SetOffsets(MessageProcessor processor) {
        offsets = processor;
    }
    /// <summary>
    /// In Strict mode the process's version description must equal some filter exactly
    /// (ordinal-style, case-sensitive comparison under the invariant culture); in any other mode
    /// every process is accepted. On acceptance the display name is the description with each 'f'
    /// changed to a space, so "1f2" becomes "1 2".
    /// </summary>
    public override bool MatchVersion(ZalsaTia.ProcessFunctions.GameProcess process, ValidationMode mode) {
        if (mode == ValidationMode.Strict) {
            bool matched = false;
            foreach (string filter in GetVersionNames()) {
                if (process.VersionDescription.Equals(filter, System.StringComparison.InvariantCulture)) {
                    matched = true;
                }
            }
            if (!matched) {
                return false;
            }
        }
        SetVersionName(process.VersionDescription.Replace('f', ' '));
        return true;
    }
    public override bool HasValidBuildDate() {
        // LinkSlot12.RelativeOffset is set by DefaultOffsets to SeventhCounter + 76, so the date
        // is read 76 bytes past the counter that HasLoadedPlayers reads. Only years 2009 through
        // 2199 are accepted.
        System.DateTime date = ProcessMemory.ReadDate(ProcessMemory.CurrentProcess.BaseAddress + GetProcessor().LinkSlot12.RelativeOffset);
        if (date.Year <= 2008 || date.Year >= 2200) {
            return false;
        }
        return true;
    }
    public override bool HasLoadedPlayers() {
        // Zero or a negative count both mean that no players are loaded.
        int value = ProcessMemory.ReadInt32(ProcessMemory.CurrentProcess.BaseAddress + GetProcessor().SeventhCounter);
        if (value > 0) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// The constructor calls Reset, runs the static layout calls in a fixed order (several of them
    /// twice), and then creates and fills the link slots. OffsetTable4.ApplyCompactLayout, shown
    /// below, writes OffsetTable4's static fields and calls FieldOffsets.ApplyFieldDisplacements
    /// again, so the order of these calls decides which values remain in the shared tables.
    /// </summary>
    internal sealed class DefaultOffsets : MessageProcessor {
        /// <summary>
        /// The predicates are created on the first OnStateRestored call and kept in static fields,
        /// so later calls and other instances reuse the same delegates.
        /// </summary>
        private static System.Predicate<ZalsaTia.GameObjects.Player> languagesFilter;
        private static System.Predicate<ZalsaTia.GameObjects.Player> cityOfBirthFilter;
        private static System.Predicate<ZalsaTia.GameObjects.Team> stadiumFilter;
        internal DefaultOffsets() {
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
            // Every slot has to exist before the assignments below, which dereference them;
            // LinkSlot11 is marked read-only here.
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
            // These three offsets are assigned again further down (50717960, 50718000 and
            // 50727036), and those later values are the ones in effect.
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
            SeventhCounter = 50719440;
            // Must follow the SeventhCounter assignment: 50719440 + 76 = 50719516, the offset
            // HasValidBuildDate reads the date from.
            LinkSlot12.RelativeOffset = SeventhCounter + 76;
            LinkSlot11.RelativeOffset = 39953736;
            LinkSlot15.RelativeOffset = 50717960;
            // Slots 15, 16, 17 and 24 are each marked base-relative, writable and a pointer
            // target.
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
            // These edition settings live in static fields of other tables, so they stay in force
            // for all readers of those tables until something else overwrites them.
            OffsetTable4.PrimaryRecordKind = ScanMode3.Primary;
            OffsetTable4.SecondaryRecordKind = ScanMode3.Primary;
            MemoryOffsets2.CurrentEdition = ScanMode3.Primary;
            StandingOffsets.platformFlag = ScanMode3.Secondary;
            ExtraOffsets.defaultScanMode = ScanMode3.Secondary;
            OffsetTable2.PrimaryVersion = ScanMode3.Secondary;
        }
        /// <summary>
        /// Called first by the constructor, so only FilterKind.Persons is pending afterwards;
        /// HasPending returns true whatever the list holds.
        /// </summary>
        internal override void Reset() {
            pendingItems.Clear();
            pendingItems.Add(FilterKind.Persons);
        }
        internal override bool HasPending() {
            return true;
        }
        /// <summary>
        /// The first player with any language supplies LinkSlot18.Address, read as an int at that
        /// language's memory address. LinkSlot02.Address comes from the same player's city of birth
        /// if it has one; otherwise it comes from the first player with a city. The first team with
        /// a stadium at a non-zero address supplies LinkSlot06.Address.
        /// </summary>
        internal override void OnStateRestored(MemoryScanner scanner) {
            try {
                if ((object)DataLoader.Players != null) {
                    System.Collections.Generic.List<ZalsaTia.GameObjects.Player> players = DataLoader.Players;
                    if ((object)languagesFilter == null) {
                        languagesFilter = new System.Predicate<ZalsaTia.GameObjects.Player>(HasLanguages);
                    }
                    ZalsaTia.GameObjects.Player player = players.Find(languagesFilter);
                    if (player != null) {
                        // First() can't fail here because the filter only matches players whose
                        // Languages count is above zero.
                        int languageAddress = ProcessMemory.ReadInt32(player.Languages.First().Language.MemoryAddress);
                        LinkSlot18.Address = languageAddress;
                    }
                    if (player == null || player.CityOfBirth == null) {
                        System.Collections.Generic.List<ZalsaTia.GameObjects.Player> allPlayers = DataLoader.Players;
                        if ((object)cityOfBirthFilter == null) {
                            cityOfBirthFilter = new System.Predicate<ZalsaTia.GameObjects.Player>(HasCityOfBirth);
                        }
                        player = allPlayers.Find(cityOfBirthFilter);
                    }
                    if (player != null) {
                        int cityAddress = ProcessMemory.ReadInt32(player.CityOfBirth.MemoryAddress);
                        LinkSlot02.Address = cityAddress;
                    }
                }
                if ((object)DataLoader.Teams != null) {
                    System.Collections.Generic.List<ZalsaTia.GameObjects.Team> teams = DataLoader.Teams;
                    if ((object)stadiumFilter == null) {
                        stadiumFilter = new System.Predicate<ZalsaTia.GameObjects.Team>(HasStadium);
                    }
                    ZalsaTia.GameObjects.Team team = teams.Find(stadiumFilter);
                    if (team != null) {
                        int stadiumAddress = ProcessMemory.ReadInt32(team.Stadium.MemoryAddress);
                        LinkSlot06.Address = stadiumAddress;
                    }
                }
            } catch (System.Exception ex) {
                ErrorLogger.createErrorLog(ex);
            }
        }
        internal override void OnStateChanged(MemoryScanner scanner) {
            // Address resolution on a state change is handed to SquadScanner.DefaultOffsets, which
            // gets this instance so it can write the slots.
            SquadScanner.DefaultOffsets.ResolveGroupAddresses(scanner, this);
        }
        private static bool HasLanguages(ZalsaTia.GameObjects.Player player) {
            return player.Languages.Count > 0;
        }
        private static bool HasCityOfBirth(ZalsaTia.GameObjects.Player player) {
            return player.CityOfBirth != null;
        }
        private static bool HasStadium(ZalsaTia.GameObjects.Team team) {
            // A stadium at address 0 is skipped, since reading through it would not yield a usable
            // slot address.
            return team.Stadium != null && team.Stadium.MemoryAddress != 0;
        }
    }
}
/// <summary>
/// Two mutable static byte values, starting at 0 and 4.
/// </summary>
internal sealed class ByteOffsets2 {
    public ByteOffsets2() {
    }
    internal static byte defaultFlag = 0;
    internal static byte secondaryFlag = 4;
}
/// <summary>
/// A plain mutable record of a base block, a slot index and five unsigned offsets; everything is
/// null or zero until set, and no value is checked.
/// </summary>
internal sealed class AddressBlock {
    private DataBlock baseBlock;
    private int slot;
    private uint firstOffset;
    private uint secondOffset;
    private uint thirdOffset;
    private uint fourthOffset;
    private uint fifthOffset;
    public AddressBlock() {
    }
    public DataBlock GetBaseBlock() {
        return baseBlock;
    }
    public void SetBaseBlock(DataBlock block) {
        baseBlock = block;
    }
    public int GetSlot() {
        return slot;
    }
    public void SetSlot(int value) {
        slot = value;
    }
    public uint GetFirstOffset() {
        return firstOffset;
    }
    public void SetFirstOffset(uint value) {
        firstOffset = value;
    }
    public uint GetSecondOffset() {
        return secondOffset;
    }
    public void SetSecondOffset(uint value) {
        secondOffset = value;
    }
    public uint GetThirdOffset() {
        return thirdOffset;
    }
    public void SetThirdOffset(uint value) {
        thirdOffset = value;
    }
    public uint GetFourthOffset() {
        return fourthOffset;
    }
    public void SetFourthOffset(uint value) {
        fourthOffset = value;
    }
    public uint GetFifthOffset() {
        return fifthOffset;
    }
    public void SetFifthOffset(uint value) {
        fifthOffset = value;
    }
}
/// <summary>
/// Equality, == and the hash code all depend on index alone, so two instances holding different
/// tables but the same index are equal. Because SetIndex changes the hash, an instance should not
/// be re-indexed while it sits in a hash-based collection, or it can no longer be found there.
/// </summary>
internal sealed class IndexedHandle {
    private readonly ReferenceTable handle;
    private int index;
    public IndexedHandle(int index, ReferenceTable handle) {
        this.index = index;
        this.handle = handle;
    }
    public ReferenceTable GetHandle() {
        return handle;
    }
    public int GetIndex() {
        return index;
    }
    public void SetIndex(int value) {
        index = value;
    }
    public override bool Equals(object other) {
        // Returns false for null or for any object that isn't an IndexedHandle.
        return other is IndexedHandle && MatchesIndex((IndexedHandle)other);
    }
    public bool MatchesIndex(IndexedHandle other) {
        return other.index == index;
    }
    public static bool operator ==(IndexedHandle left, IndexedHandle right) {
        // Two null references compare equal; if only one side is null the result is false, so
        // MatchesIndex never sees a null.
        if (ReferenceEquals(left, right)) {
            return true;
        }
        if (ReferenceEquals(left, null) || ReferenceEquals(right, null)) {
            return false;
        }
        return left.MatchesIndex(right);
    }
    public static bool operator !=(IndexedHandle left, IndexedHandle right) {
        return !(left == right);
    }
    public override int GetHashCode() {
        return index.GetHashCode();
    }
    public override string ToString() {
        // Prints only the index, so index 7 gives "7".
        return index.ToString();
    }
}
/// <summary>
/// Static short field offsets with three layouts: the initializers (also restored by
/// ResetToDefaults), ApplyAlternateLayout and ApplyCompactLayout. Each layout writes only some
/// fields, and skipped fields keep what the previous layout left. ApplyCompactLayout never touches
/// TableOffset14, 16, 19, 36 or 37, so after ResetToDefaults followed by ApplyCompactLayout,
/// TableOffset13 is 312 while TableOffset14 is still 180.
/// </summary>
internal sealed class OffsetTable4 {
    public OffsetTable4() {
    }
    internal static short TableOffset01 = 8;
    internal static short TableOffset02 = 16;
    internal static short TableOffset03 = 28;
    internal static short TableOffset04 = 40;
    internal static short TableOffset05 = 48;
    internal static short TableOffset06 = 52;
    internal static short TableOffset07 = 168;
    internal static short TableOffset08 = 170;
    internal static short TableOffset09 = 172;
    internal static short TableOffset10 = 174;
    internal static short TableOffset11 = 176;
    internal static short TableOffset12 = 178;
    internal static short TableOffset13 = 180;
    internal static short TableOffset14 = 180;
    internal static short TableOffset15 = 182;
    internal static short TableOffset16 = 182;
    internal static short TableOffset17 = 184;
    internal static short TableOffset18 = 186;
    internal static short TableOffset19 = 208;
    internal static short TableOffset20 = 208;
    internal static short TableOffset21 = 209;
    internal static short TableOffset22 = 232;
    internal static short TableOffset23 = 244;
    internal static short TableOffset24 = 268;
    internal static short TableOffset25 = 272;
    internal static short TableOffset26 = 328;
    internal static short TableOffset27 = 332;
    internal static short TableOffset28 = 336;
    internal static short TableOffset29 = 368;
    internal static short TableOffset30 = 412;
    internal static short TableOffset31 = 424;
    internal static short TableOffset32 = 412;
    internal static short TableOffset33 = 460;
    internal static short TableOffset34 = 468;
    internal static short TableOffset35 = 696;
    internal static short TableOffset36 = 0;
    internal static short TableOffset37 = 0;
    internal static short TableOffset38 = 40;
    /// <summary>
    /// Both record kinds start as None; the DefaultOffsets constructor sets them to Primary.
    /// </summary>
    internal static ScanMode3 PrimaryRecordKind = ScanMode3.None;
    internal static ScanMode3 SecondaryRecordKind = ScanMode3.None;
    internal static short ScratchOffset = 0;
    /// <summary>
    /// Calls FieldOffsets.SetBaseOffsets first, then restores the initializer values.
    /// TableOffset36, 37, 38, ScratchOffset and the record kinds are not restored, so after
    /// ApplyAlternateLayout TableOffset36 stays 560.
    /// </summary>
    internal static void ResetToDefaults() {
        FieldOffsets.SetBaseOffsets();
        TableOffset01 = 8;
        TableOffset02 = 16;
        TableOffset03 = 28;
        TableOffset04 = 40;
        TableOffset05 = 48;
        TableOffset06 = 52;
        TableOffset07 = 168;
        TableOffset08 = 170;
        TableOffset09 = 172;
        TableOffset10 = 174;
        TableOffset11 = 176;
        TableOffset12 = 178;
        TableOffset13 = 180;
        TableOffset14 = 180;
        TableOffset15 = 182;
        TableOffset16 = 182;
        TableOffset17 = 184;
        TableOffset18 = 186;
        TableOffset19 = 208;
        TableOffset20 = 208;
        TableOffset22 = 232;
        TableOffset23 = 244;
        TableOffset24 = 268;
        TableOffset25 = 272;
        TableOffset27 = 332;
        TableOffset28 = 336;
        TableOffset29 = 368;
        TableOffset30 = 412;
        TableOffset32 = 412;
        TableOffset33 = 460;
        TableOffset34 = 468;
        TableOffset26 = 328;
        TableOffset31 = 424;
        TableOffset21 = 209;
        TableOffset35 = 696;
    }
    /// <summary>
    /// Leaves TableOffset14, 16, 19 and 24 as they were; TableOffset30 and 32 share 512, as they
    /// share 412 in the default layout.
    /// </summary>
    internal static void ApplyAlternateLayout() {
        TableOffset38 = 32;
        TableOffset03 = 0;
        TableOffset04 = 16;
        ScratchOffset = 8;
        TableOffset01 = 228;
        TableOffset02 = 236;
        TableOffset05 = 276;
        TableOffset06 = 280;
        TableOffset07 = 324;
        TableOffset08 = 326;
        TableOffset09 = 328;
        TableOffset10 = 330;
        TableOffset11 = 332;
        TableOffset12 = 334;
        TableOffset13 = 336;
        TableOffset15 = 338;
        TableOffset17 = 340;
        TableOffset18 = 342;
        TableOffset20 = 348;
        TableOffset21 = 350;
        TableOffset23 = 356;
        TableOffset25 = 380;
        TableOffset26 = 436;
        TableOffset27 = 468;
        TableOffset28 = 472;
        TableOffset31 = 496;
        TableOffset30 = 512;
        TableOffset32 = 512;
        TableOffset36 = 560;
        TableOffset34 = 588;
        TableOffset33 = 596;
        TableOffset22 = 632;
        TableOffset29 = 664;
        TableOffset37 = 668;
        TableOffset35 = 696;
    }
    /// <summary>
    /// FieldOffsets is moved to its displaced layout first, then the table is rewritten;
    /// TableOffset07, for example, goes from 168 to 300.
    /// </summary>
    internal static void ApplyCompactLayout() {
        FieldOffsets.ApplyFieldDisplacements();
        TableOffset38 = 32;
        TableOffset03 = 4;
        TableOffset04 = 12;
        TableOffset22 = 536;
        TableOffset01 = 204;
        TableOffset02 = 212;
        TableOffset05 = 252;
        TableOffset06 = 256;
        TableOffset24 = 276;
        TableOffset25 = 280;
        TableOffset33 = 288;
        TableOffset34 = 296;
        TableOffset07 = 300;
        TableOffset08 = 302;
        TableOffset09 = 304;
        TableOffset10 = 306;
        TableOffset21 = 326;
        TableOffset11 = 308;
        TableOffset12 = 310;
        TableOffset13 = 312;
        TableOffset15 = 314;
        TableOffset17 = 316;
        TableOffset18 = 318;
        TableOffset20 = 324;
        TableOffset26 = 364;
        TableOffset27 = 388;
        TableOffset28 = 392;
        TableOffset31 = 416;
        TableOffset30 = 432;
        TableOffset32 = 432;
        TableOffset29 = 568;
        TableOffset23 = 596;
        TableOffset35 = 632;
        ScratchOffset = 4;
    }
}
