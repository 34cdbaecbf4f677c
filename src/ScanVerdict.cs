/// <summary>
/// Three verdicts: Match is 0, Mismatch is 1, Skip is 2.
/// </summary>
public enum ScanVerdict
{
    Match,
    Mismatch,
    Skip
}
