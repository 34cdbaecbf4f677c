/// <summary>
/// Eleven static sbyte values that all read -1 until ApplyOffsets assigns fixed values ascending
/// from 20 to 124; CurrencySetup.ConfigureOffsets calls it, and code reading them before that sees
/// -1.
/// </summary>
internal sealed class ShortcutOffsets
{
    internal static sbyte OffsetA = -1;
    internal static sbyte OffsetB = -1;
    internal static sbyte OffsetC = -1;
    internal static sbyte OffsetD = -1;
    internal static sbyte OffsetE = -1;
    internal static sbyte OffsetF = -1;
    internal static sbyte OffsetG = -1;
    internal static sbyte OffsetH = -1;
    internal static sbyte OffsetI = -1;
    internal static sbyte OffsetJ = -1;
    internal static sbyte OffsetK = -1;
    /// <summary>
    /// Assigns all eleven values on every call, so repeated calls give the same result.
    /// </summary>
    internal static void ApplyOffsets()
    {
        ShortcutOffsets.OffsetA = 20;
        ShortcutOffsets.OffsetB = 56;
        ShortcutOffsets.OffsetC = 60;
        ShortcutOffsets.OffsetD = 80;
        ShortcutOffsets.OffsetE = 84;
        ShortcutOffsets.OffsetF = 88;
        ShortcutOffsets.OffsetG = 100;
        ShortcutOffsets.OffsetH = 102;
        ShortcutOffsets.OffsetI = 120;
        ShortcutOffsets.OffsetJ = 121;
        ShortcutOffsets.OffsetK = 124;
    }
}
