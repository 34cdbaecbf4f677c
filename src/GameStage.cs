/// <summary>
/// Nine stage values, numbered 0 to 8 as declared; None is 4.
/// </summary>
public enum GameStage
{
    DebugMODE,
    GameError,
    Incomplete,
    InvalidPointers,
    None,
    Outdated,
    RemoteConnection,
    Success,
    v20Connection
}
