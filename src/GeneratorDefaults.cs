/// <summary>
/// Holds fourteen default byte values that can be reset to their initial state.
/// </summary>
internal sealed class GeneratorDefaults
{
    /// <summary>
    /// Default values
    /// </summary>
    public GeneratorDefaults()
    {

    }

    internal static byte DefaultByte01 = 124;

    internal static byte DefaultByte02 = 76;

    internal static byte DefaultByte03 = 92;

    internal static byte DefaultByte04 = 168;

    internal static byte DefaultByte05 = 169;

    internal static byte DefaultByte06 = 16;

    internal static byte DefaultByte07 = 128;

    internal static byte DefaultByte08 = 40;

    internal static byte DefaultByte09 = 44;

    internal static byte DefaultByte10 = 36;

    internal static byte DefaultByte11 = 100;

    internal static byte DefaultByte12 = 104;

    internal static byte DefaultByte13 = 4;

    internal static byte DefaultByte14 = 8;

    /// <summary>
    /// Reverts everything to initial state
    /// </summary>
    internal static void ResetDefaults()
    {
        DefaultByte09 = 44;
        DefaultByte01 = 124;
        DefaultByte02 = 76;
        DefaultByte03 = 92;
        DefaultByte04 = 168;
        DefaultByte05 = 169;
        DefaultByte06 = 16;
        DefaultByte07 = 128;
        DefaultByte08 = 40;
        DefaultByte10 = 36;
        DefaultByte11 = 100;
        DefaultByte12 = 104;
        DefaultByte13 = 4;
        DefaultByte14 = 8;

    }
}
