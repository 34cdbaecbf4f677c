/// <summary>
/// Static and not readonly, so any caller can reassign these values at run time.
/// </summary>
internal sealed class ByteConstants
{
	public ByteConstants()
	{
	}

    internal static byte ByteConstant1 = 20;

    internal static byte ByteConstant2 = 32;

    internal static byte ByteConstant3 = 44;

    internal static byte ByteConstant4 = 45;

    internal static byte ByteConstant5 = 56;
}
