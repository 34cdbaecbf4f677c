/// <summary>
/// Widths start at 8, 12, 16 and 32. Unlike the other size tables, no method here resets them.
/// </summary>
internal sealed class WidthSizes {
    public WidthSizes() {
    }

    internal static byte SmallWidth = 8;
    internal static byte MediumWidth = 12;
    internal static byte LargeWidth = 16;
    internal static byte XLargeWidth = 32;
}
