/// <summary>
/// Static and shared process-wide, so the most recent Apply call wins. The -1 shorts stay unset
/// until an Apply call runs.
/// </summary>
internal sealed class OffsetTable2
{
	public OffsetTable2()
	{
	}

    internal static byte offsetByte1 = 4;

    internal static byte offsetByte2 = 64;

    internal static byte offsetByte3 = 72;

    internal static byte offsetByte4 = 52;

    internal static byte offsetByte5 = 53;

    internal static byte offsetByte6 = 80;

    internal static byte offsetByte7 = 84;

    internal static byte offsetByte8 = 88;

    internal static short offsetShort1 = 204;

    internal static short offsetShort2 = 188;

    internal static short offsetShort3 = 212;

    internal static short offsetShort4 = 280;

    internal static short offsetShort5 = -1;

    internal static short offsetShort6 = -1;

    internal static short offsetShort7 = -1;

    internal static short offsetShort8 = -1;

    internal static short offsetShort9 = -1;

    internal static short offsetShort10 = -1;

    internal static ScanMode3 PrimaryVersion = default(ScanMode3);

    /// <summary>
    /// ApplyOffsetsSetA and ApplyOffsetsSetB assign identical values, so either one leaves the same
    /// state and fills all six -1 shorts.
    /// </summary>
    internal static void ApplyOffsetsSetA()
    {
        offsetByte1 = 12;

        offsetShort9 = 20;

        offsetShort7 = 28;

        offsetShort8 = 44;

        offsetByte2 = 52;

        offsetByte3 = 60;

        offsetShort6 = 68;

        offsetByte4 = 74;

        offsetByte5 = 75;

        offsetShort5 = 77;

        offsetByte6 = 88;

        offsetByte7 = 92;

        offsetByte8 = 96;

        offsetShort2 = 196;

        offsetShort4 = 228;

        offsetShort1 = 248;

        offsetShort10 = 252;

        offsetShort3 = 256;
    }

    internal static void ApplyOffsetsSetB()
    {
        offsetByte1 = 12;

        offsetShort9 = 20;

        offsetShort7 = 28;

        offsetShort8 = 44;

        offsetByte2 = 52;

        offsetByte3 = 60;

        offsetShort6 = 68;

        offsetByte4 = 74;

        offsetByte5 = 75;

        offsetShort5 = 77;

        offsetByte6 = 88;

        offsetByte7 = 92;

        offsetByte8 = 96;

        offsetShort2 = 196;

        offsetShort4 = 228;

        offsetShort1 = 248;

        offsetShort10 = 252;

        offsetShort3 = 256;
    }
}
