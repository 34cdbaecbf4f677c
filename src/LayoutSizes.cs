internal sealed class LayoutSizes {
    public LayoutSizes() {
    }

    internal static byte HeaderSize = 8;
    internal static byte BodySize = 16;
    internal static byte FooterSize = 24;
    internal static byte TrailerSize = 30;

    /// <summary>
    /// Both layouts keep TrailerSize at 30; only the first three sizes trade places.
    /// </summary>
    internal static void ApplyDefaultSizes() {
        HeaderSize = 8;
        BodySize = 16;
        FooterSize = 24;
        TrailerSize = 30;
    }

    internal static void ApplyAlternateSizes() {
        HeaderSize = 24;
        BodySize = 8;
        FooterSize = 16;
        TrailerSize = 30;
    }
}
