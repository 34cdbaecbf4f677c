/// <summary>
/// Holds nine byte offsets as mutable statics that start with the V1 values. UseLayoutV1 and
/// UseLayoutV2 each overwrite all nine; V2 adds 4 to every one except Setting01, so Setting02 goes
/// from 0x8 to 0xC. The three Index fields start at -1, and nothing here changes them.
/// </summary>
internal sealed class MemoryLayout
{
	internal static byte Setting01 = 0x4;
	internal static byte Setting02 = 0x8;
	internal static byte Setting03 = 0xC;
	internal static byte Setting04 = 0x10;
	internal static byte Setting05 = 0x11;
	internal static byte Setting06 = 0x12;
	internal static byte Setting07 = 0x15;
	internal static byte Setting08 = 0xC;
	internal static byte Setting09 = 0x8;
	internal static int Index01 = -1;
	internal static int Index02 = -1;
	internal static int Index03 = -1;

	internal static void ClearStateA()
	{
	}

	internal static void ClearStateB()
	{
	}

	/// <summary>
	/// Restores the starting values, which lets code switch back after UseLayoutV2.
	/// </summary>
	internal static void UseLayoutV1()
	{
		Setting01 = 0x4;
		Setting02 = 0x8;
		Setting03 = 0xC;
		Setting04 = 0x10;
		Setting05 = 0x11;
		Setting06 = 0x12;
		Setting07 = 0x15;
		Setting08 = 0xC;
		Setting09 = 0x8;
	}

	internal static void UseLayoutV2()
	{
		Setting01 = 0x4;
		Setting02 = 0xC;
		Setting03 = 0x10;
		Setting04 = 0x14;
		Setting05 = 0x15;
		Setting06 = 0x16;
		Setting07 = 0x19;
		Setting08 = 0x10;
		Setting09 = 0xC;
	}
}
