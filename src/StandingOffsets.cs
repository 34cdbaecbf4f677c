/// <summary>
/// League, stage, standing and group offsets; LoadLayoutOne fills them. The values are the
/// editor's own choice for its stand-in image, not taken from a game build.
/// </summary>
internal static class StandingOffsets
{
    /// <summary>
    /// LoadLayoutOne leaves BaseAddressA, BaseAddressB and platformFlag at their defaults: 0, 0 and
    /// Mode0.
    /// </summary>
    internal static int BaseAddressA;
    internal static int BaseAddressB;
    internal static ScanMode3 platformFlag;
    /// <summary>
    /// All other offsets start at -1, and LoadLayoutOne sets every one of them.
    /// </summary>
    internal static int PrimaryOffsetA = -1;
    internal static int PrimaryOffsetB = -1;
    internal static int PrimaryOffsetC = -1;
    internal static int PrimaryOffsetD = -1;
    internal static int PrimaryOffsetE = -1;
    internal static int PrimaryOffsetF = -1;
    internal static int SecondaryOffsetA = -1;
    internal static int SecondaryOffsetB = -1;
    internal static int TertiaryOffsetA = -1;
    internal static int TertiaryOffsetB = -1;
    internal static int TertiaryOffsetC = -1;
    internal static int TertiaryOffsetD = -1;
    internal static int TertiaryOffsetE = -1;
    internal static int TertiaryOffsetF = -1;
    internal static int ListOffsetA = -1;
    internal static int ListOffsetB = -1;
    internal static int ListOffsetC = -1;
    internal static int ListOffsetD = -1;
    internal static int ListOffsetE = -1;
    internal static int ListOffsetF = -1;
    internal static int StrideA = -1;
    internal static int ZeroOffset = -1;
    internal static int FieldOffsetA = -1;
    internal static int FieldOffsetB = -1;
    internal static int FieldOffsetC = -1;
    internal static int FieldOffsetD = -1;
    internal static int FieldOffsetE = -1;
    internal static int FieldOffsetF = -1;
    internal static int FieldOffsetG = -1;
    internal static void LoadLayoutOne()
    {
        // Offsets climb from 20 to 72, mostly in steps of four. PrimaryOffsetF, at 46, sits only
        // two past PrimaryOffsetE.
        PrimaryOffsetA = 20;
        PrimaryOffsetB = 32;
        PrimaryOffsetC = 36;
        PrimaryOffsetD = 40;
        PrimaryOffsetE = 44;
        PrimaryOffsetF = 46;
        SecondaryOffsetA = 48;
        TertiaryOffsetA = 52;
        TertiaryOffsetB = 56;
        TertiaryOffsetC = 60;
        TertiaryOffsetD = 64;
        TertiaryOffsetE = 68;
        TertiaryOffsetF = 72;
        // SecondaryOffsetB is 8, far below SecondaryOffsetA at 48. Among the List offsets, 16
        // appears three times and 8 twice.
        SecondaryOffsetB = 8;
        ListOffsetB = 8;
        ListOffsetC = 16;
        ListOffsetD = 16;
        ListOffsetE = 12;
        ListOffsetF = 8;
        ListOffsetA = 16;
        ZeroOffset = 0;
        StrideA = 4;
        // FieldOffsetA to FieldOffsetF run from 5 to 10 in steps of one, and FieldOffsetG jumps to
        // 12.
        FieldOffsetA = 5;
        FieldOffsetB = 6;
        FieldOffsetC = 7;
        FieldOffsetD = 8;
        FieldOffsetE = 9;
        FieldOffsetF = 10;
        FieldOffsetG = 12;
    }
}
