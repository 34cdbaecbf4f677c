/// <summary>
/// Nine scan modes, numbered 0 to 8. FileBased, which is 2, is DefaultHandler's priority.
/// </summary>
public enum ScanMode
{
    Bits64,
    ByCache,
    FileBased,
    MonoBleedingEdge,
    Passive,
    Phoenix,
    ProcessBased,
    Standard,
    Text
}
