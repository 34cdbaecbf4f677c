namespace FMRTE_Core.Database
{
    /// <summary>
    /// Favourite types, as the favourites menus of the shell page group them.
    /// </summary>
    internal static class HTMLPageTypes
    {
        internal const string Teams = "C";
    }
}
