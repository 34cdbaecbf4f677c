/// <summary>
/// Holds two mutable static byte values, 0 and 10, shared across the process.
/// </summary>
internal sealed class ByteLimits
{
	internal static byte MinValue = 0;
	internal static byte MaxValue = 10;
}
