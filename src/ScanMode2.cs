/// <summary>
/// Five values, numbered 0 to 4 in declaration order.
/// </summary>
public enum ScanMode2
{
    EncEnd,
    EncQ,
    EncRef,
    NEncoded,
    N_APC1830
}
