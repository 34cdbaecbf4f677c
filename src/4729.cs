/// <summary>
/// Holds two groups of byte offsets as mutable static fields that any code can read. AddressOffsets
/// starts with one set of eleven values, and ApplyAlternateOffsets overwrites all of them with a
/// second set. OverrideOffsets starts with all thirteen values at zero, and ApplyOverrideOffsets
/// fills them in. Readers see whichever values were assigned last, so each apply method has to run
/// before any code that depends on its values.
/// </summary>
internal sealed class AddressOffsets
{
	internal static byte PlayerOffset01 = 68;
	internal static byte PlayerOffset02 = 28;
	internal static byte PlayerOffset03 = 20;
	internal static byte PlayerOffset04 = 40;
	internal static byte PlayerOffset05 = 44;
	internal static byte PlayerOffset06 = 60;
	internal static byte PlayerOffset07 = 63;
	internal static byte PlayerOffset08 = 65;
	internal static byte PlayerOffset09 = 36;
	internal static byte PlayerOffset10 = 56;
	internal static byte PlayerOffset11 = 48;
	/// <summary>
	/// Every offset except 03 grows by 4, so 28 becomes 32 and 68 becomes 72, while 03 stays at 20.
	/// No method here restores the starting values.
	/// </summary>
	internal static void ApplyAlternateOffsets()
	{
		PlayerOffset03 = 20;
		PlayerOffset02 = 32;
		PlayerOffset09 = 40;
		PlayerOffset04 = 44;
		PlayerOffset05 = 48;
		PlayerOffset11 = 52;
		PlayerOffset10 = 60;
		PlayerOffset06 = 64;
		PlayerOffset07 = 67;
		PlayerOffset08 = 69;
		PlayerOffset01 = 72;
	}
}

internal sealed class OverrideOffsets
{
	internal static byte OverrideOffset01 = 0;
	internal static byte OverrideOffset02 = 0;
	internal static byte OverrideOffset03 = 0;
	internal static byte OverrideOffset04 = 0;
	internal static byte OverrideOffset05 = 0;
	internal static byte OverrideOffset06 = 0;
	internal static byte OverrideOffset07 = 0;
	internal static byte OverrideOffset08 = 0;
	internal static byte OverrideOffset09 = 0;
	internal static byte OverrideOffset10 = 0;
	internal static byte OverrideOffset11 = 0;
	internal static byte OverrideOffset12 = 0;
	internal static byte OverrideOffset13 = 0;
	/// <summary>
	/// Until this runs, every override offset reads as 0. All thirteen are assigned here, and 13
	/// (72) sits between 05 and 06 by value.
	/// </summary>
	internal static void ApplyOverrideOffsets()
	{
		OverrideOffset01 = 36;
		OverrideOffset02 = 48;
		OverrideOffset03 = 52;
		OverrideOffset04 = 56;
		OverrideOffset05 = 64;
		OverrideOffset13 = 72;
		OverrideOffset06 = 80;
		OverrideOffset07 = 96;
		OverrideOffset08 = 112;
		OverrideOffset09 = 113;
		OverrideOffset10 = 115;
		OverrideOffset11 = 120;
		OverrideOffset12 = 140;
	}
}
