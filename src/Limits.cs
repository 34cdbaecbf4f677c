/// <summary>
/// Holds two shared byte limits; RaiseSecondLimit lifts the second one from 28 to 32, and nothing
/// here sets it back.
/// </summary>
internal sealed class Limits
{
    #region Campos/Atributos
    internal static System.Byte FirstLimit = 20;//20
    internal static System.Byte SecondLimit = 28;
    #endregion

    #region Métodos
    internal static void RaiseSecondLimit()
    {
        SecondLimit = 32;
    }
    #endregion
}
