/*
 * Abstract base for a version profile. Subclasses supply names, priority, matching, checks and the
 * MessageProcessor, and this class derives everything else from those. The person-key methods wrap
 * the processor in a ProcessorView, keyed by SecondCounter for the owner group, ThirdCounter for
 * type info, and FourthCounter for type markers and player staff. The ready flag starts false, so
 * IsBusy is true until SetReady(true) is called.
 */
using System.Collections.Generic;
using ZalsaTia.ProcessFunctions;

/// <summary>
/// A game version profile: found by reflection, it matches the running game's version and hands
/// out the offsets for it.
/// </summary>
internal abstract class GameContext
{
    private bool ready;

    public abstract List<string> GetVersionNames();
    public abstract ScanMode GetPriority();
    public abstract string GetDisplayName();
    public abstract bool MatchVersion(GameProcess gameProcess, ValidationMode mode);
    public abstract bool HasValidBuildDate();
    public abstract bool HasLoadedPlayers();
    public abstract MessageProcessor GetProcessor();

    /// <summary>
    /// The only overridable default here. UsesFuzzyMatch always returns false and cannot be
    /// overridden.
    /// </summary>
    public virtual bool IsPaused()
    {
        return false;
    }
    /// <summary>
    /// Offsets, VersionName and GetVersionDescription simply forward to the abstract members on
    /// every access.
    /// </summary>
    public MessageProcessor Offsets
    {
        get { return GetProcessor(); }
    }
    public string VersionName
    {
        get { return GetDisplayName(); }
    }
    public string GetVersionDescription()
    {
        return GetDisplayName();
    }
    public void SetReady(bool value)
    {
        this.ready = value;
    }
    public bool IsBusy()
    {
        return !this.ready;
    }
    public bool UsesFuzzyMatch()
    {
        return false;
    }

    #region Person keys of the processor
    public ProcessorView GetOwner()
    {
        return new ProcessorView(GetProcessor(), GetProcessor().SecondCounter);
    }
    public ProcessorView GetVersion()
    {
        return GetOwner();
    }
    public ProcessorView GetPersonTypeIds()
    {
        return GetOwner();
    }
    public ProcessorView Assistant()
    {
        return GetOwner();
    }
    public ProcessorView GetInGameDateSubject()
    {
        return GetOwner();
    }
    public ProcessorView GetPlayerInEdit()
    {
        return GetOwner();
    }
    public ProcessorView GetPlayer()
    {
        return GetOwner();
    }
    public ProcessorView GetTypeInfo()
    {
        return new ProcessorView(GetProcessor(), GetProcessor().ThirdCounter);
    }
    public ProcessorView GetTypeMarkers()
    {
        return new ProcessorView(GetProcessor(), GetProcessor().FourthCounter);
    }
    public ProcessorView GetPlayerStaff()
    {
        return GetTypeMarkers();
    }
    #endregion
}
