/// <summary>
/// Twenty-two static short values with one alternate set. Initialize has an empty body, and
/// ApplyAlternateOffsets, which CurrencySetup.ConfigureOffsets calls, overwrites every field, so
/// the initializers hold only until then. No method here brings the initial values back.
/// </summary>
internal sealed class ViewOffsets
{
    internal static short HeaderWidth = 228;

    internal static short ItemPadding = 8;

    internal static short PanelOffsetX = 132;

    internal static short PanelOffsetY = 128;

    internal static short PanelOffsetZ = 130;

    internal static short FooterHeight = 168;

    internal static short RowOffset = 44;

    internal static short ColumnOffset = 48;

    internal static short CellOffset = 52;

    internal static short GridOffset = 60;

    internal static short MarginOffset = 64;

    internal static short TotalHeight = 216;

    internal static short LeadOffset = 20;

    internal static short ButtonOffsetA = 134;

    internal static short ButtonOffsetB = 135;

    internal static short ButtonOffsetC = 136;

    internal static short ButtonOffsetD = 137;

    internal static short ButtonOffsetE = 138;

    internal static short ButtonOffsetF = 139;

    internal static short ButtonOffsetG = 140;

    internal static short ScrollOffset = 92;

    internal static short NoOffset = -1;

    internal static void Initialize()
    {
    }

    /// <summary>
    /// ItemPadding stays 8, the seven button values move from 134 through 140 to the consecutive
    /// run 178 through 184, and NoOffset changes from -1 to 236.
    /// </summary>
    internal static void ApplyAlternateOffsets()
    {
        ViewOffsets.ItemPadding = 8;
        ViewOffsets.LeadOffset = 44;
        ViewOffsets.RowOffset = 56;
        ViewOffsets.ColumnOffset = 60;
        ViewOffsets.CellOffset = 64;
        ViewOffsets.GridOffset = 68;
        ViewOffsets.MarginOffset = 72;
        ViewOffsets.ScrollOffset = 100;
        ViewOffsets.PanelOffsetY = 172;
        ViewOffsets.PanelOffsetZ = 174;
        ViewOffsets.PanelOffsetX = 176;
        ViewOffsets.ButtonOffsetA = 178;
        ViewOffsets.ButtonOffsetB = 179;
        ViewOffsets.ButtonOffsetC = 180;
        ViewOffsets.ButtonOffsetD = 181;
        ViewOffsets.ButtonOffsetE = 182;
        ViewOffsets.ButtonOffsetF = 183;
        ViewOffsets.ButtonOffsetG = 184;
        ViewOffsets.FooterHeight = 212;
        ViewOffsets.HeaderWidth = 192;
        ViewOffsets.TotalHeight = 260;
        ViewOffsets.NoOffset = 236;
    }
}
