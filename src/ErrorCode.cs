/// <summary>
/// Four codes numbered 0 to 3 in declaration order; Normal is 2.
/// </summary>
public enum ErrorCode
{
    GameError,
    INTERNAL_ERROR,
    Normal,
    Unknown
}
