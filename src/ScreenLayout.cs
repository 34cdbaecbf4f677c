/// <summary>
/// Nine static layout values, all 0 until one of the two methods overwrites every field with a
/// fixed set. Compared with the default set, the compact set moves originX through marginTop each
/// up by 4, for example cellWidth from 8 to 12, and sets padding to 0 instead of 16;
/// CurrencySetup.ConfigureOffsets picks the compact set.
/// </summary>
internal sealed class ScreenLayout
{
    internal static short originX = 0;

    internal static byte originY = 0;

    internal static byte cellWidth = 0;

    internal static byte cellHeight = 0;

    internal static byte marginLeft = 0;

    internal static byte marginTop = 0;

    internal static byte padding = 0;

    internal static byte scrollX = 0;

    internal static byte scrollY = 0;

    internal static void ApplyDefaultLayout()
    {
        ScreenLayout.originX = 0;
        ScreenLayout.originY = 4;
        ScreenLayout.cellWidth = 8;
        ScreenLayout.cellHeight = 12;
        ScreenLayout.marginLeft = 15;
        ScreenLayout.marginTop = 14;
        ScreenLayout.padding = 16;
        ScreenLayout.scrollX = 0;
        ScreenLayout.scrollY = 0;
    }

    internal static void ApplyCompactLayout()
    {
        // Every field is assigned, so the result does not depend on which set was applied before.
        ScreenLayout.padding = 0;
        ScreenLayout.originX = 4;
        ScreenLayout.originY = 8;
        ScreenLayout.cellWidth = 12;
        ScreenLayout.cellHeight = 16;
        ScreenLayout.marginLeft = 19;
        ScreenLayout.marginTop = 18;
        ScreenLayout.scrollX = 0;
        ScreenLayout.scrollY = 0;
    }
}
