using System.Collections.Generic;
using ZalsaTia.ProcessFunctions;

/// <summary>
/// The handler a file attach ends with: VersionProfile's tables and checks, offered only for file
/// matching. Constructing it puts VersionProfile's tables in force.
/// </summary>
internal sealed class DefaultHandler : GameContext
{
    private readonly VersionProfile profile = new VersionProfile();

    public override List<string> GetVersionNames()
    {
        return profile.GetVersionNames();
    }
    public override ScanMode GetPriority()
    {
        return ScanMode.FileBased;
    }
    public override string GetDisplayName()
    {
        return profile.GetDisplayName();
    }
    public override bool MatchVersion(GameProcess gameProcess, ValidationMode mode)
    {
        return profile.MatchVersion(gameProcess, mode);
    }
    public override bool HasValidBuildDate()
    {
        return profile.HasValidBuildDate();
    }
    public override bool HasLoadedPlayers()
    {
        return profile.HasLoadedPlayers();
    }
    public override MessageProcessor GetProcessor()
    {
        return profile.GetProcessor();
    }
}
