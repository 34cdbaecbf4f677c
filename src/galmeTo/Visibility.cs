namespace galmeTo
{
    /// <summary>
    /// Three states valued 0 to 2; Visible is the default.
    /// </summary>
    internal enum Visibility
    {
        Visible,
        Hidden,
        Collapsed
    }
}
