/// <summary>
/// Holds shared static offsets and sizes for a record layout, with three ways to set them.
/// ResetOffsetsDefault restores the initializer values, ApplyOffsetsV2 switches to 4-byte pointers
/// and ints, and ApplyOffsetsV3 keeps 8-byte pointers with 4-byte ints. Each of the three writes
/// every field except staffOffset, which keeps whatever value it last had. Because the fields are
/// static, the last method called decides the layout that all readers see.
/// </summary>
internal sealed class VersionOffsets
{
	public VersionOffsets()
	{
	}

	internal static byte pointerSize = 8;
	internal static byte intSize = 8;
	internal static byte nameOffset = 0x20;
	internal static byte nationOffset = 0x30;
	internal static byte clubOffset = 50;
	internal static byte contractOffset = 0x34;
	internal static byte positionOffset = 0x36;
	internal static byte ageOffset = 0x38;
	internal static byte teamOffset = 0x44;
	internal static short squadOffset = 0x9c;
	internal static byte staffOffset = 0xb0;
	internal static short languageOffset = 0xbc;
	internal static short traitOffset = 0xc0;
	internal static short attributeOffset = 0xc4;
	internal static short historyOffset = 0xec;
	internal static short playerIdOffset = 0x137;
	/// <summary>
	/// In every layout playerFlagOffset is playerIdOffset + 1: 0x137/0x138 here, 0x18a/0x18b in V2
	/// and 0x1b2/0x1b3 in V3.
	/// </summary>
	internal static short playerFlagOffset = 0x138;
	internal static byte roleOffset = 60;
	internal static byte skillOffset = 0x3d;
	internal static byte moodOffset = 0x3e;
	internal static byte formOffset = 0x3f;
	internal static byte statusOffset = 0x2c;
	internal static short sizeOffset = 440;

	/// <summary>
	/// Writes exactly the initializer values, so a layout applied later can be undone.
	/// </summary>
	internal static void ResetOffsetsDefault()
	{
		pointerSize = 8;
		intSize = 8;
		nameOffset = 0x20;
		nationOffset = 0x30;
		clubOffset = 50;
		contractOffset = 0x34;
		positionOffset = 0x36;
		ageOffset = 0x38;
		teamOffset = 0x44;
		squadOffset = 0x9c;
		staffOffset = 0xb0;
		languageOffset = 0xbc;
		traitOffset = 0xc0;
		attributeOffset = 0xc4;
		historyOffset = 0xec;
		playerIdOffset = 0x137;
		playerFlagOffset = 0x138;
		roleOffset = 60;
		skillOffset = 0x3d;
		moodOffset = 0x3e;
		formOffset = 0x3f;
		statusOffset = 0x2c;
		sizeOffset = 440;
	}

	internal static void ApplyOffsetsV2()
	{
		// In this layout both ints and pointers are 4 bytes. V3 keeps 8-byte pointers with 4-byte
		// ints.
		intSize = 4;
		pointerSize = 4;
		nameOffset = 40;
		statusOffset = 0x44;
		nationOffset = 0x48;
		clubOffset = 0x4a;
		contractOffset = 0x4c;
		positionOffset = 0x4e;
		ageOffset = 80;
		roleOffset = 0x54;
		skillOffset = 0x55;
		moodOffset = 0x56;
		formOffset = 0x57;
		teamOffset = 0x5c;
		squadOffset = 0xbc;
		historyOffset = 0xe8;
		languageOffset = 0x16c;
		traitOffset = 0x170;
		attributeOffset = 0x178;
		playerIdOffset = 0x18a;
		playerFlagOffset = 0x18b;
		// The size is 396 here, against 440 in both the default layout and V3.
		sizeOffset = 396;
	}

	internal static void ApplyOffsetsV3()
	{
		intSize = 4;
		pointerSize = 8;
		nameOffset = 28;
		statusOffset = 40;
		// V3 values are written as an amount minus 4. For example, 80 - 4 = 76 (0x4c) for nation
		// and 104 - 4 = 100 for team.
		nationOffset = 80 - 4;
		clubOffset = 82 - 4;
		contractOffset = 84 - 4;
		positionOffset = 86 - 4;
		ageOffset = 88 - 4;
		roleOffset = 92 - 4;
		skillOffset = 93 - 4;
		moodOffset = 94 - 4;
		formOffset = 95 - 4;
		teamOffset = 104 - 4;
		squadOffset = 0xd4;
		historyOffset = 0x100;
		languageOffset = 0x194;
		traitOffset = 0x198;
		attributeOffset = 0x1a0;
		playerIdOffset = 0x1b2;
		playerFlagOffset = 0x1b3;
		sizeOffset = 440;
	}
}
