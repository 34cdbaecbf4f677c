/// <summary>
/// Seven mutable static byte values; the last two break the ascending order, 48 then 44.
/// </summary>
internal sealed class ObjectOffsets
{
    internal static byte BaseOffset = 4;
    internal static byte SecondOffset = 8;
    internal static byte ThirdOffset = 12;
    internal static byte FourthOffset = 16;
    internal static byte FifthOffset = 24;
    internal static byte SixthOffset = 48;
    internal static byte SeventhOffset = 44;
}
