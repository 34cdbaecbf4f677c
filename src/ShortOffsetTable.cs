/// <summary>
/// Process-wide mutable offsets. Each Apply method overwrites only the fields it lists, so the
/// final values depend on which method ran last.
/// </summary>
internal sealed class ShortOffsetTable {
    public ShortOffsetTable() {
    }

    internal static short Offset01 = 0;
    internal static short Offset02 = 348;
    /// <summary>
    /// Offset03 through Offset17 start negative, and both Apply methods replace all of them except
    /// Offset06's neighbours are set as pairs below.
    /// </summary>
    internal static short Offset03 = -308;
    internal static short Offset04 = -272;
    internal static short Offset05 = -268;
    internal static short Offset06 = -150;
    internal static short Offset07 = -148;
    internal static short Offset08 = -146;
    internal static short Offset09 = -142;
    internal static short Offset10 = -140;
    internal static short Offset11 = -138;
    internal static short Offset12 = -136;
    internal static short Offset13 = -134;
    internal static short Offset14 = -132;
    internal static short Offset15 = -130;
    internal static short Offset16 = -108;
    internal static short Offset17 = -68;
    internal static short Offset18 = 20;
    internal static short Offset19 = 44;
    internal static short Offset20 = 48;
    internal static short Offset21 = 52;
    internal static short Offset22 = 60;
    internal static short Offset23 = 68;
    internal static short Offset24 = 88;
    internal static short Offset25 = 108;
    internal static short Offset26 = 128;
    internal static short Offset27 = 168;
    /// <summary>
    /// Offset28 to Offset31 are consecutive bytes (236 to 239), and neither Apply method changes
    /// them.
    /// </summary>
    internal static short Offset28 = 236;
    internal static short Offset29 = 237;
    internal static short Offset30 = 238;
    internal static short Offset31 = 239;
    internal static short Offset32 = 248;
    internal static short Offset33 = 456;
    internal static short Offset34 = 0;
    internal static short Offset35 = 0;
    internal static short Offset36 = 0;
    internal static short Offset37 = 0;
    internal static short Offset38 = 0;
    internal static short Offset39 = 192;
    internal static short Offset40 = -1;

    /// <summary>
    /// Offset24 and Offset27 are written twice here, and the second values (564, 608) win.
    /// Offset17, Offset33, Offset39 and Offset26 end as 0.
    /// </summary>
    internal static void ApplyLegacyOffsets() {
        global::ShortOffsetTable.Offset17 = 0;
        global::ShortOffsetTable.Offset24 = 0;
        global::ShortOffsetTable.Offset33 = 0;
        global::ShortOffsetTable.Offset27 = 0;
        global::ShortOffsetTable.Offset39 = 0;
        global::ShortOffsetTable.Offset26 = 0;
        global::ShortOffsetTable.Offset03 = 228;
        global::ShortOffsetTable.Offset05 = 276;
        global::ShortOffsetTable.Offset04 = 280;
        global::ShortOffsetTable.Offset37 = 312;
        global::ShortOffsetTable.Offset40 = 320;
        // Offset07 to Offset15 step by 2, with Offset06 placed between Offset08 and Offset09: 324,
        // 326, 328, 330.
        global::ShortOffsetTable.Offset07 = 324;
        global::ShortOffsetTable.Offset08 = 326;
        global::ShortOffsetTable.Offset06 = 328;
        global::ShortOffsetTable.Offset09 = 330;
        global::ShortOffsetTable.Offset10 = 332;
        global::ShortOffsetTable.Offset11 = 334;
        global::ShortOffsetTable.Offset12 = 336;
        global::ShortOffsetTable.Offset13 = 338;
        global::ShortOffsetTable.Offset14 = 340;
        global::ShortOffsetTable.Offset15 = 342;
        global::ShortOffsetTable.Offset16 = 348;
        global::ShortOffsetTable.Offset01 = 352;
        global::ShortOffsetTable.Offset02 = 452;
        global::ShortOffsetTable.Offset24 = 564;
        global::ShortOffsetTable.Offset27 = 608;
        global::ShortOffsetTable.Offset32 = 700;
        global::ShortOffsetTable.Offset38 = 728;
    }

    /// <summary>
    /// Every field set here is also set by ApplyLegacyOffsets. In the MemoryScanner constructor
    /// this runs first, so the legacy values are the ones that remain.
    /// </summary>
    internal static void ApplyModernOffsets() {
        global::ShortOffsetTable.Offset37 = 272;
        global::ShortOffsetTable.Offset38 = 180;
        global::ShortOffsetTable.Offset03 = 188;
        global::ShortOffsetTable.Offset04 = 236;
        global::ShortOffsetTable.Offset05 = 240;
        global::ShortOffsetTable.Offset40 = 280;
        global::ShortOffsetTable.Offset07 = 284;
        global::ShortOffsetTable.Offset08 = 286;
        global::ShortOffsetTable.Offset06 = 288;
        global::ShortOffsetTable.Offset09 = 290;
        global::ShortOffsetTable.Offset10 = 292;
        global::ShortOffsetTable.Offset11 = 294;
        global::ShortOffsetTable.Offset12 = 296;
        global::ShortOffsetTable.Offset13 = 298;
        global::ShortOffsetTable.Offset14 = 300;
        global::ShortOffsetTable.Offset15 = 302;
        global::ShortOffsetTable.Offset16 = 308;
        global::ShortOffsetTable.Offset17 = 316;
        global::ShortOffsetTable.Offset02 = 628;
        global::ShortOffsetTable.Offset24 = 444;
        global::ShortOffsetTable.Offset33 = 448;
        global::ShortOffsetTable.Offset27 = 488;
        global::ShortOffsetTable.Offset32 = 700;
        global::ShortOffsetTable.Offset39 = 600;
        global::ShortOffsetTable.Offset26 = 608;
        global::ShortOffsetTable.Offset01 = 312;
    }
}
