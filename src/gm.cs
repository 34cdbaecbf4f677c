/// <summary>
/// Public enum with no named values; only 0 or casts.
/// </summary>
public enum gm
{

}
