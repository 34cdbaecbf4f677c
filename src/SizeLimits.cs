internal sealed class SizeLimits {
    public SizeLimits() {
    }

    internal static byte SmallStep = 0;
    internal static byte MediumStep = 0;
    internal static byte LargeStep = 0;
    internal static byte MaxStep = 0;

    /// <summary>
    /// The steps read zero until this runs; after it they are 4, 12, 16 and 25.
    /// </summary>
    internal static void ApplySteps() {
        SmallStep = 4;
        MediumStep = 12;
        LargeStep = 16;
        MaxStep = 25;
    }
}
