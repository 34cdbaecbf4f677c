internal sealed class ScanModeSettings
{
    public ScanModeSettings()
    {

    }

    internal static byte Mode = 0;
    internal static byte Width = 24;
    internal static void ResetMode()
    {
        Mode = 0;
        Width = 24;
    }

    /// <summary>
    /// Sets the static Mode to 8 for every user; Width stays 24.
    /// </summary>
    internal static void SetLegacyMode()
    {
        Mode = 8;
        Width = 24;
    }
}
