/// <summary>
/// Holds fifteen shared byte values that the rest of the program reads, plus two methods that each
/// overwrite them all with one fixed set. Because the fields are static, the last Load call made
/// applies everywhere.
/// </summary>
internal sealed class CodeTables
{
    #region Campos/Atributos
    /// <summary>
    /// These starting values hold until a Load method runs; several of them differ from the
    /// LoadDefaultCodes set, for example Digit1, which is 49 here and 0x41 there.
    /// </summary>
    internal static System.Byte Threshold = 20;//20
    internal static System.Byte Limit = 28;
    internal static System.Byte Bound = 41;
    internal static System.Byte Digit0 = 48;
    internal static System.Byte Digit1 = 49;
    internal static System.Byte Digit2 = 50;
    internal static System.Byte Digit3 = 51;
    internal static System.Byte Digit4 = 52;
    internal static System.Byte Digit5 = 53;
    internal static System.Byte Digit9 = 57;
    internal static System.Byte Comma = 44;
    internal static System.Byte Colon = 58;
    internal static System.Byte GreaterThan = 62;
    internal static System.Byte At = 64;
    internal static System.Byte Digit8 = 56;
    #endregion

    #region Métodos
    internal static void ClearCodes()
    {
    }
    internal static void LoadDefaultCodes()
    {
        Threshold = 20;
        Limit = 28;
        Bound = 41;
        Comma = 44;
        Digit0 = 48;
        Digit1 = 0x41;
        Digit2 = 0x42;
        Digit3 = 0x43;
        Digit4 = 0x44;
        Digit5 = 0x45;
        Digit8 = 0x48;
        Digit9 = 0x49;
        Colon = 0x4a;
        GreaterThan = 48;
        At = 50;
    }
    internal static void LoadAlternateCodes()
    {
        Threshold = 20;
        // Compared with LoadDefaultCodes, Threshold stays at 20 and every other value except
        // Digit0 is 4 higher; Digit0 goes from 48 to 0x44.
        Limit = 32;
        Bound = 45;
        Comma = 48;
        Digit0 = 0x44;
        Digit1 = 0x45;
        Digit2 = 0x46;
        Digit3 = 0x47;
        Digit4 = 0x48;
        Digit5 = 0x49;
        Digit8 = 0x4c;
        Digit9 = 0x4d;
        Colon = 0x4e;
        GreaterThan = 52;
        At = 54;
    }
    #endregion
}
