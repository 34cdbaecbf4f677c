/// <summary>
/// Holds shared static offsets for extra record fields, starting from one default layout. The short
/// fields start at -1 and the byte fields at fixed values. ApplyExtraOffsets overwrites every
/// offset field and leaves only defaultScanMode as it was. Nothing in this class restores the
/// initial values, so once applied they stay unless other code writes the fields. VersionProfile's
/// nested ScanProfile calls ApplyExtraOffsets while building its profile and sets defaultScanMode
/// itself.
/// </summary>
internal sealed class ExtraOffsets
{
	public ExtraOffsets()
	{
	}

	internal static byte shirtOffset = 20;
	internal static byte contractSizeOffset = 28;
	internal static byte reputationOffset = 32;
	/// <summary>
	/// These short fields hold -1 until ApplyExtraOffsets gives them real offsets.
	/// </summary>
	internal static short leagueOffset = -1;
	internal static short squadCountOffset = -1;
	internal static short ratingOffset = -1;
	internal static short fitnessOffset = -1;
	internal static short valueOffset = -1;
	internal static short wageOffset = -1;
	internal static short bonusOffset = -1;
	internal static short moraleOffset = -1;
	internal static short injuryOffset = -1;
	internal static short suspensionOffset = -1;
	internal static short chemistryOffset = -1;
	internal static short scoutingOffset = -1;
	internal static short potentialOffset = -1;
	internal static short heightOffset = -1;
	internal static short buildDateOffset = -1;
	internal static byte sponsorOffset = 0x68;
	internal static byte kitOffset = 0x6c;
	internal static byte stadiumOffset = 0x70;
	internal static byte capacityOffset = 120;
	internal static byte budgetOffset = 0x80;
	internal static byte debtOffset = 130;
	internal static byte scoutOffset = 0x88;
	internal static byte youthOffset = 0x8a;
	/// <summary>
	/// In this default layout trainingOffset shares 0x88 with scoutOffset. After ApplyExtraOffsets
	/// they differ (0x98 and 0xac).
	/// </summary>
	internal static byte trainingOffset = 0x88;
	internal static byte facilityOffset = 0xb0;
	internal static byte coachOffset = 0xb6;
	internal static byte agentOffset = 0xb8;
	internal static byte flagOffset = 0;
	internal static ScanMode3 defaultScanMode = ScanMode3.None;

	/// <summary>
	/// Each byte field written here stays below 256; the largest is agentOffset at 0xe0, which is
	/// 224.
	/// </summary>
	internal static void ApplyExtraOffsets()
	{
		shirtOffset = 20;
		contractSizeOffset = 0x20;
		reputationOffset = 0x24;
		leagueOffset = 40;
		sponsorOffset = 0x8c;
		kitOffset = 0x90;
		stadiumOffset = 0x94;
		trainingOffset = 0x98;
		capacityOffset = 0x9c;
		squadCountOffset = 160;
		budgetOffset = 0xa4;
		debtOffset = 0xa6;
		scoutOffset = 0xac;
		youthOffset = 0xae;
		ratingOffset = 0xb0;
		fitnessOffset = 0xb1;
		bonusOffset = 0xb2;
		flagOffset = 0xb3;
		moraleOffset = 180;
		potentialOffset = 0xbc;
		buildDateOffset = 0xc0;
		heightOffset = 0xc4;
		injuryOffset = 0xc9;
		suspensionOffset = 0xce;
		facilityOffset = 0xd4;
		chemistryOffset = 220;
		scoutingOffset = 0xdd;
		coachOffset = 0xde;
		agentOffset = 0xe0;
		valueOffset = 0xec;
		wageOffset = 240;
	}
}
