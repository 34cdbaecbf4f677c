/// <summary>
/// Holds a set of static short offsets and three presets that overwrite them. The field
/// initializers and ResetToDefaultLayout give the same values for ConfigOffset01 to 18, while
/// ApplyAlternateLayout and ApplyCompactLayout write other values. No preset writes every field, so
/// the final values depend on which presets ran and in what order. For example, ApplyCompactLayout,
/// which PlayerScanState's constructor calls, leaves ConfigOffset15 to 18 and ConfigOffset24 at
/// their earlier values.
/// </summary>
internal sealed class OffsetTable
{
    public OffsetTable()
    {
    }

    internal static short ConfigOffset01 = -656;
    internal static short ConfigOffset02 = -648;
    internal static short ConfigOffset03 = -608;
    internal static short ConfigOffset04 = -606;
    internal static short ConfigOffset05 = -604;
    internal static short ConfigOffset06 = -602;
    internal static short ConfigOffset07 = -600;
    internal static short ConfigOffset08 = -151;
    internal static short ConfigOffset09 = -150;
    internal static short ConfigOffset10 = -149;
    internal static short ConfigOffset11 = -148;
    internal static short ConfigOffset12 = -147;
    internal static short ConfigOffset13 = -146;
    internal static short ConfigOffset14 = 68;
    internal static short ConfigOffset15 = 304;
    internal static short ConfigOffset16 = 305;
    internal static short ConfigOffset17 = 306;
    internal static short ConfigOffset18 = 307;
    /// <summary>
    /// ConfigOffset19 to 25 start at 0, and only the alternate and compact presets give them
    /// non-zero values.
    /// </summary>
    internal static short ConfigOffset19 = 0;
    internal static short ConfigOffset20 = 0;
    internal static short ConfigOffset21 = 0;
    internal static short ConfigOffset22 = 0;
    internal static short ConfigOffset23 = 0;
    internal static short ConfigOffset24 = 0;
    internal static short ConfigOffset25 = 0;

    internal static void ResetToDefaultLayout()
    {
        // ConfigOffset21, 22, 23 and 25 are zeroed, but 19, 20 and 24 are not, so values left by
        // an earlier alternate or compact preset, such as -243 and 120, survive a reset.
        ConfigOffset25 = 0;
        ConfigOffset21 = 0;
        ConfigOffset22 = 0;
        ConfigOffset23 = 0;

        ConfigOffset01 = -656;
        ConfigOffset02 = -648;
        ConfigOffset03 = -608;
        ConfigOffset04 = -606;
        ConfigOffset05 = -604;
        ConfigOffset06 = -602;
        ConfigOffset07 = -600;
        ConfigOffset08 = -151;
        ConfigOffset09 = -150;
        ConfigOffset10 = -149;
        ConfigOffset11 = -148;
        ConfigOffset12 = -147;
        ConfigOffset13 = -146;
        ConfigOffset14 = 68;
        ConfigOffset15 = 304;
        ConfigOffset16 = 305;
        ConfigOffset17 = 306;
        ConfigOffset18 = 307;
    }

    internal static void ApplyAlternateLayout()
    {
        // ConfigOffset21 and 22 are zeroed here and then set to 536 and 376 below; 23 and 25 stay
        // 0, and 15 to 18 are not touched.
        ConfigOffset25 = 0;
        ConfigOffset21 = 0;
        ConfigOffset22 = 0;
        ConfigOffset23 = 0;

        ConfigOffset01 = -1424;
        ConfigOffset02 = -1416;
        ConfigOffset03 = -1368;
        ConfigOffset04 = -1366;
        ConfigOffset05 = -1364;
        ConfigOffset06 = -1362;
        ConfigOffset07 = -1360;
        ConfigOffset08 = -249;
        ConfigOffset09 = -248;
        ConfigOffset10 = -247;
        ConfigOffset11 = -246;
        ConfigOffset12 = -245;
        ConfigOffset13 = -244;
        ConfigOffset19 = -243;
        ConfigOffset20 = 0;
        ConfigOffset14 = 220;
        ConfigOffset21 = 536;
        ConfigOffset22 = 376;
        ConfigOffset24 = 120;
    }

    internal static void ApplyCompactLayout()
    {
        ConfigOffset01 = -1360;
        ConfigOffset02 = -1336;
        ConfigOffset03 = -1288;
        ConfigOffset04 = -1286;
        ConfigOffset05 = -1284;
        ConfigOffset06 = -1282;
        ConfigOffset07 = -1280;
        // The values -619 to -613 (ConfigOffset08 to 13, then 19) are seven consecutive positions,
        // the same pattern as -249 to -243 in the alternate preset.
        ConfigOffset08 = -619;
        ConfigOffset09 = -618;
        ConfigOffset10 = -617;
        ConfigOffset11 = -616;
        ConfigOffset12 = -615;
        ConfigOffset13 = -614;
        ConfigOffset19 = -613;
        ConfigOffset20 = -632;
        ConfigOffset14 = 172;
        ConfigOffset21 = 456;
        ConfigOffset22 = 312;
        ConfigOffset23 = 296;
        ConfigOffset25 = 448;
    }
}
