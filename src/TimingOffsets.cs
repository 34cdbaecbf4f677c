/// <summary>
/// Static byte offsets with three fixed sets. The initializers match the default set for TimeA
/// through TimeM and TimeQ, and also give TimeN through TimeU their starting values. The alternate
/// and compact sets both call SizeLimits.ApplySteps first, and differ from each other only in
/// TimeQ, TimeL, TimeP, TimeK and TimeT, for example TimeK 126 against 114.
/// </summary>
internal sealed class TimingOffsets
{
    internal static byte TimeA = 4;
    internal static byte TimeB = 8;
    internal static byte TimeC = 12;
    internal static byte TimeD = 20;
    internal static byte TimeE = 28;
    internal static byte TimeF = 42;
    internal static byte TimeG = 48;
    internal static byte TimeH = 56;
    internal static byte TimeI = 57;
    internal static byte TimeJ = 58;
    internal static byte TimeK = 66;
    internal static byte TimeL = 68;
    internal static byte TimeM = 77;

    internal static byte TimeN = 4;
    internal static byte TimeO = 8;
    internal static byte TimeP = 80;
    internal static byte TimeQ = 96;
    internal static byte TimeR = 104;
    internal static byte TimeS = 132;
    internal static byte TimeT = 108;
    internal static byte TimeU = 84;
    /// <summary>
    /// Leaves TimeN, TimeO, TimeP and TimeR through TimeU untouched, so after the alternate or
    /// compact set has run, those keep that set's values; TimeN and TimeO are never reassigned by
    /// any method here.
    /// </summary>
    internal static void ApplyDefaultTiming()
    {
        TimingOffsets.TimeA = 4;
        TimingOffsets.TimeB = 8;
        TimingOffsets.TimeC = 12;
        TimingOffsets.TimeD = 20;
        TimingOffsets.TimeE = 28;
        TimingOffsets.TimeF = 42;
        TimingOffsets.TimeG = 48;
        TimingOffsets.TimeH = 56;
        TimingOffsets.TimeI = 57;
        TimingOffsets.TimeJ = 58;
        TimingOffsets.TimeK = 66;
        TimingOffsets.TimeL = 68;
        TimingOffsets.TimeM = 77;
        TimingOffsets.TimeQ = 96;
    }

    internal static void ApplyAlternateTiming()
    {
        SizeLimits.ApplySteps();
        TimingOffsets.TimeA = 4;
        TimingOffsets.TimeB = 8;
        TimingOffsets.TimeC = 16;
        TimingOffsets.TimeD = 32;
        TimingOffsets.TimeE = 40;
        TimingOffsets.TimeF = 57;
        TimingOffsets.TimeH = 59;
        TimingOffsets.TimeI = 60;
        TimingOffsets.TimeJ = 61;
        TimingOffsets.TimeG = 68;
        TimingOffsets.TimeQ = 84;
        TimingOffsets.TimeL = 88;
        TimingOffsets.TimeP = 100;
        TimingOffsets.TimeK = 126;
        // TimeM becomes 12 in both of the other sets, against 77 in the default set.
        TimingOffsets.TimeM = 12;
        TimingOffsets.TimeR = 104;
        TimingOffsets.TimeS = 132;
        TimingOffsets.TimeT = 108;
        TimingOffsets.TimeU = 84;
    }

    /// <summary>
    /// Does not assign TimeR, so it keeps the value it last had, which is 104 from either the
    /// initializer or the alternate set.
    /// </summary>
    internal static void ApplyCompactTiming()
    {
        SizeLimits.ApplySteps();
        TimingOffsets.TimeA = 4;
        TimingOffsets.TimeB = 8;
        TimingOffsets.TimeC = 16;
        TimingOffsets.TimeD = 32;
        TimingOffsets.TimeE = 40;
        TimingOffsets.TimeF = 57;
        TimingOffsets.TimeH = 59;
        TimingOffsets.TimeI = 60;
        TimingOffsets.TimeJ = 61;
        TimingOffsets.TimeG = 68;
        TimingOffsets.TimeQ = 80;
        TimingOffsets.TimeL = 84;
        TimingOffsets.TimeP = 92;
        TimingOffsets.TimeK = 114;
        TimingOffsets.TimeM = 12;
        TimingOffsets.TimeS = 132;
        TimingOffsets.TimeT = 104;
        TimingOffsets.TimeU = 84;
    }
}
