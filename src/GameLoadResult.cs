/// <summary>
/// Seven load outcomes, numbered 0 to 6 in declaration order.
/// </summary>
public enum GameLoadResult
{
    AccessDenied,
    Attached,
    AttachedWithGenerator,
    Attaching,
    NotRunning,
    Success,
    VersionNotReady
}
