/// <summary>
/// Static short and byte values shared across the program, each fixed by its initializer here.
/// </summary>
internal sealed class MemoryOffsets
{
    internal static short OffsetA = 4;
    internal static short OffsetB = 8;
    internal static short OffsetC = 12;
    internal static short OffsetD = 16;
    internal static short OffsetE = 24;
    internal static short OffsetF = 40;
    internal static byte ByteLimit = 66;
    internal static short OffsetG = 12;
    internal static short OffsetH = 4;
    internal static byte CodeA = 161;
    internal static byte CodeB = 153;
    internal static byte CodeC = 156;
    internal static byte CodeD = 148;
    internal static byte CodeE = 144;
    internal static byte CodeF = 112;
    internal static byte CodeG = 116;
    internal static byte CodeH = 128;
    internal static byte CodeI = 132;
    internal static byte CodeJ = 120;
    internal static byte CodeK = 124;
    internal static byte CodeL = 136;
    internal static byte CodeM = 140;
    /// <summary>
    /// Empty body, so calling it, as CurrencySetup.ConfigureOffsets does, changes none of the
    /// values above.
    /// </summary>
    internal static void Initialize()
    {
    }

}
