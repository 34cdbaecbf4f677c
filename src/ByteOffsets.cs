/// <summary>
/// Holds two mutable static byte values, 0 and 4, shared across the process.
/// </summary>
internal sealed class ByteOffsets
{
	internal static byte FirstOffset = 0;
	internal static byte SecondOffset = 4;
}
