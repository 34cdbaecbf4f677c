/// <summary>
/// Two static sbyte values start at -1 and become 0 and 8 once ApplyDefaults runs.
/// </summary>
internal sealed class SByteDefaults
{
    internal static sbyte defaultA = -1;

    internal static sbyte defaultB = -1;

    internal static void ApplyDefaults()
    {
        SByteDefaults.defaultA = 0;
        SByteDefaults.defaultB = 8;
    }
}
