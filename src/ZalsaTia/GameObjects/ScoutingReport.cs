namespace ZalsaTia.GameObjects
{
    /// <summary>
    /// Only 2 is named, so 0 (the default) and 1 have no name.
    /// </summary>
    public enum ScoutingReport
    {
        Experienced = 2
    }
}
