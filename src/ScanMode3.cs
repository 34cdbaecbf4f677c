/// <summary>
/// The scheme, 0 to 3, a build scrambles its protected values with. The decoders name the schemes
/// by platform, mode or version, the profiles by the edition that uses them.
/// </summary>
public enum ScanMode3
{
    None = -1,
    Mode0 = 0,
    Windows = 0,
    Primary = 0,
    Mode1 = 1,
    MacOS = 1,
    Version1 = 1,
    Secondary = 1,
    Standard = 1,
    Modern = 1,
    Extended = 1,
    Mode2 = 2,
    Version2 = 2,
    Mode3 = 3,
    Linux = 3,
    Version3 = 3,
    Fm2018 = 3,
    Current = 3,
    Legacy = 3
}
