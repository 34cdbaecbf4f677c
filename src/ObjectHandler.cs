/// <summary>
/// Three handler values, numbered 0 to 2; Default is 1.
/// </summary>
public enum ObjectHandler
{
    Bits64,
    Default,
    Settings
}
