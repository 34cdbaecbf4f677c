/// <summary>
/// Three mutable static bytes, set to 8, 10 and 15 when the type initialises.
/// </summary>
internal static class ByteConstants2
{
    internal static byte ConstantEight = 8;

    internal static byte ConstantTen = 10;

    internal static byte ConstantFifteen = 15;
}
