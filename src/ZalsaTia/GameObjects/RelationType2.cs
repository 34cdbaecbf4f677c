namespace ZalsaTia.GameObjects
{
    /// <summary>
    /// Three values, 0 to 2; EligibleForNation is the default.
    /// </summary>
    public enum RelationType2
    {
        EligibleForNation,
        Legend,
        Other
    }
}
