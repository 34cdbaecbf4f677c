/// <summary>
/// Six mutable static byte values, 0 through 12, shared across the program; nothing in this class
/// changes them.
/// </summary>
internal sealed class FlagOffsets
{
    internal static byte NoneFlag = 0;
    internal static byte FirstFlag = 4;
    internal static byte SecondFlag = 5;
    internal static byte ThirdFlag = 6;
    internal static byte FourthFlag = 7;
    internal static byte FifthFlag = 12;
}
