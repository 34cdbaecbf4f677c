/// <summary>
/// Every field starts at -1 and keeps that value until a load method runs. SignedSlot04 and
/// SignedSlot08 stay at -1 under both load methods.
/// </summary>
internal sealed class OffsetDefaults
{
    internal static sbyte SignedSlot01 = -1;
    internal static sbyte SignedSlot02 = -1;
    internal static sbyte SignedSlot03 = -1;
    internal static sbyte SignedSlot04 = -1;
    internal static sbyte SignedSlot05 = -1;
    internal static sbyte SignedSlot06 = -1;
    internal static sbyte SignedSlot07 = -1;
    internal static sbyte SignedSlot08 = -1;
    internal static sbyte SignedSlot09 = -1;
    internal static short ShortSlot01 = -1;
    internal static short ShortSlot02 = -1;
    internal static short ShortSlot03 = -1;
    internal static short ShortSlot04 = -1;
    internal static short ShortSlot05 = -1;
    internal static short ShortSlot06 = -1;
    internal static short ShortSlot07 = -1;

    /// <summary>
    /// Does nothing, so the fields keep whatever the last load method set.
    /// </summary>
    internal static void Reset()
    {
    }

    /// <summary>
    /// The loader this build uses. Only this one sets ShortSlot07, which ResolveRecordAddresses
    /// uses as a lookup key.
    /// </summary>
    internal static void LoadDefaults()
    {
        SByteDefaults.ApplyDefaults();
        SignedSlot01 = 20;
        SignedSlot02 = 32;
        SignedSlot03 = 36;
        SignedSlot05 = 40;
        SignedSlot07 = 72;
        SignedSlot06 = 88;
        SignedSlot09 = 104;
        ShortSlot06 = 120;
        ShortSlot05 = 124;
        ShortSlot01 = 128;
        ShortSlot02 = 160;
        ShortSlot04 = 161;
        ShortSlot03 = 162;
        SignedSlot04 = -1;
        SignedSlot08 = -1;
        ShortSlot07 = 164;
    }

    /// <summary>
    /// Leaves ShortSlot07 unchanged, so after this call it holds -1 or whatever an earlier load
    /// set.
    /// </summary>
    internal static void LoadAlternateDefaults()
    {
        SByteDefaults.ApplyDefaults();
        SignedSlot01 = 20;
        SignedSlot02 = 32;
        SignedSlot03 = 34;
        SignedSlot05 = 40;
        SignedSlot07 = 64;
        SignedSlot06 = 76;
        SignedSlot09 = 104;
        ShortSlot06 = 100;
        ShortSlot05 = 104;
        ShortSlot01 = 108;
        ShortSlot02 = 136;
        ShortSlot04 = 137;
        ShortSlot03 = 138;
        SignedSlot04 = -1;
        SignedSlot08 = -1;
    }
}
