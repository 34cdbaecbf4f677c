/*
 * Reads a running game's memory through MemoryScanner and ProcessMemory and fills shared static
 * lists (players, staff, clubs, teams, nations, leagues and lookup tables) with objects built from
 * the addresses it finds. LoadWorker does the main load: it resets the lists, counts where the
 * processor's signature values occur, and picks one of three paths: a direct entity scan, a
 * club-first search (LoadFromClubs), or one retry after RecoverFromTransfers. It then derives
 * nations, continents, teams and leagues, removes duplicates, sorts by address and sets loadState.
 * LoadAll fills the secondary tables after that, and Refresh reloads entities when forced or when
 * enough game days have passed. Progress goes out through Current, Total, CurrentText and the
 * events, and every method relies on the static context being set first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using ZalsaTia.Exceptions;
using ZalsaTia.GameObjects;
using ZalsaTia.Scouting;
using FMRTE_GUI.Core.Exporters;

/// <summary>
/// Single instance from GetInstance. The instance itself holds only progress state; all loaded data
/// sits in static fields shared with the rest of the program.
/// </summary>
sealed class DataLoader : IProgressOperation
{
    /// <summary>
    /// Holds both Player and PlayerStaff objects, because LoadEntities adds each PlayerStaff here
    /// as well as to PlayerStaffs. MergePlayers later adds team rosters and agent clients and
    /// removes duplicates by BaseObjectComparer.
    /// </summary>
    public static List<Player> Players;
    /// <summary>
    /// Maps PlayerSID to the player's MemoryAddress. It is filled only in LoadEntities, and when
    /// two players share a SID the first one scanned keeps the entry.
    /// </summary>
    public static Dictionary<int, int> PlayerAddressBySid;
    public static List<Official> Officials;
    public static List<Club> Clubs;
    public static List<Team> Teams;
    public static List<Stadium> Stadiums;
    public static List<Staff> Staff;
    /// <summary>
    /// Declared as Staff but filled with Gamer objects; every gamer added by LoadEntities,
    /// LoadGamers or LoadFromClubs also goes into Staff.
    /// </summary>
    public static List<Staff> Gamers;
    /// <summary>
    /// HumanManagers and HumanPlayers both return the current Gamers reference, so any reassignment
    /// of Gamers (Distinct, OrderBy, FindAll) is seen through them at once.
    /// </summary>
    public static List<Staff> HumanManagers { get { return Gamers; } }
    public static List<Staff> HumanPlayers { get { return Gamers; } }
    public static List<Staff> binViewerBufferStaffs = new List<Staff>();
    public static List<PlayerStaff> PlayerStaffs;
    public static List<TransferInfo> Transfers;
    public static List<TransferDate> TransferDates;
    public static List<Retire> Retirements;
    public static List<PlayerRating> PlayerRatings;
    public static List<Training> Trainings;
    public static List<Agent> Agents;
    public static List<Award> Awards;
    public static List<League> Leagues;
    public static List<Nation> Nations;
    public static List<Continent> Continents;
    public static List<City> Cities;
    public static List<Language> Languages;
    public static List<GameCurrency> Currencies;
    public static List<Weather> Weathers;
    public static List<MediaSource> MediaSources;
    public static List<Injury> Injuries;
    public static List<Agreement> Agreements;
    public static List<LocalRegion> LocalRegions;
    /// <summary>
    /// Game date of the last completed load. LoadWorker sets it, and the non-pending branch of
    /// Refresh updates it; the pending branch only reads it.
    /// </summary>
    private static DateTime lastRefresh;
    /// <summary>
    /// Set at the end of a successful LoadWorker to Incomplete or Success, depending on whether
    /// league data was judged sufficient; the catch in LoadWorker may set it to an error stage.
    /// </summary>
    internal static GameStage loadState = GameStage.None;
    /// <summary>
    /// Created lazily by GetInstance. Validate uses this same instance, so its progress events go
    /// to the same subscribers.
    /// </summary>
    private static DataLoader instance = null;
    /// <summary>
    /// Every scan reads its signature values and link slots from this context's processor.
    /// LoadWorker replaces it from GameSession2, Execute sets it, and LoadEntities adopts its
    /// argument only while this is still null.
    /// </summary>
    private static GameContext context = null;
    /// <summary>
    /// True only while LoadAll runs; the finally block there resets it even if loading fails.
    /// </summary>
    public bool IsLoading = false;
    /// <summary>
    /// Address count from the most recent LoadEntities. HasEntityCountChanged compares it with a
    /// freshly resolved count to decide whether Refresh must rescan.
    /// </summary>
    private int lastEntityCount = 0;
    private bool indeterminate = true;
    public bool Indeterminate { get { return indeterminate; } }
    /// <summary>
    /// Raises ProgressChanged and then ProgressIndeterminateChanged, so listeners can redraw before
    /// they switch the bar mode.
    /// </summary>
    private void SetIndeterminate(bool value)
    {
        indeterminate = value;
        OnProgressChanged(EventArgs.Empty);
        OnProgressIndeterminateChanged(EventArgs.Empty);
    }
    private int total = 0;
    private int current;
    private string currentText;
    private string title;
    private bool cancelRequested = false;
    public string Title { get { return title; } }
    /// <summary>
    /// Unlike the other setters, this raises no event, so listeners see a new title only on their
    /// next progress event.
    /// </summary>
    private void SetTitle(String value)
    {
        title = value;
    }
    public int Total { get { return total; } }
    /// <summary>
    /// Raises only ProgressTotalChanged. Loops set Total to 0 before scanning and to the real count
    /// afterwards, which makes the bar restart.
    /// </summary>
    private void SetTotal(int value)
    {
        total = value;
        OnProgressTotalChanged(EventArgs.Empty);
    }
    public string CurrentText { get { return currentText; } }
    private void SetCurrentText(String value)
    {
        currentText = value;
        OnProgressChanged(EventArgs.Empty);
    }
    public int Current { get { return current; } }
    /// <summary>
    /// Raises ProgressChanged on every call, so the loops throttle their calls instead of reporting
    /// each index.
    /// </summary>
    private void SetCurrent(int value)
    {
        current = value;
        OnProgressChanged(EventArgs.Empty);
    }

    public event EventHandler ProgressChanged;
    public event EventHandler ProgressTotalChanged;
    public event EventHandler ProgressIndeterminateChanged;
    public event EventHandler Complete;
    /// <summary>
    /// Returns the one shared DataLoader and creates it on first use.
    /// </summary>
    internal static DataLoader GetInstance()
    {
        if (instance == null)
        {
            instance = new DataLoader();
        }
        return instance;
    }

    /// <summary>
    /// Each On* helper checks for subscribers first, so raising an event with no handlers does
    /// nothing.
    /// </summary>
    protected void OnProgressChanged(EventArgs e)
    {
        if (ProgressChanged != null)
            ProgressChanged(this, e);
    }
    protected void OnProgressTotalChanged(EventArgs e)
    {
        if (ProgressTotalChanged != null)
            ProgressTotalChanged(this, e);
    }
    protected void OnComplete(EventArgs e)
    {
        if (Complete != null)
            Complete(this, e);
    }
    protected void OnProgressIndeterminateChanged(EventArgs e)
    {
        if (ProgressIndeterminateChanged != null)
            ProgressIndeterminateChanged(this, e);
    }
    /// <summary>
    /// Runs LoadWorker directly on the calling thread, so the caller blocks until loading ends and
    /// Complete is not raised; only Execute runs the load in the background.
    /// </summary>
    public void Start()
    {
        new BackgroundWorker();
        LoadWorker(null, null);
    }
    /// <summary>
    /// Also runs LoadWorker synchronously; the sender it passes is not read by LoadWorker.
    /// </summary>
    internal void Run()
    {
        LoadWorker(this, null);
    }
    public void CancelAsync()
    {
        cancelRequested = true;
    }
    /// <summary>
    /// Collects candidate addresses for six signature values, reads the first int at each one, and
    /// turns it into a Player, Staff, Gamer, Official, Agent or PlayerStaff, subtracting a per-type
    /// offset to reach the object's start. It returns how many addresses were classified. With
    /// resetLists false, results are appended to what LoadFromClubs already found.
    /// </summary>
    public int LoadEntities(ColumnMappingAttribute location, string name, GameContext gameContext, bool logDetails, MemoryScanner scanner, bool resetLists)
    {
        int found = 0;
        try
        {
            List<int> offsets;
            int address, index, count, signature;
            Stopwatch safetyWatch = null;
            List<int> addresses = null;
            Player player;
            bool useOffsets;
            Gamer gamer;
            PlayerStaff playerStaff;
            int baseAddress = 0;
            count = 0;
            useOffsets = false;
            // Replaces the per-entity lists with new objects, so references taken earlier keep the
            // old contents. Clubs, Teams and lookup lists are not touched here.
            if (resetLists)
            {
                PlayerStaffs = new List<PlayerStaff>();
                Staff = new List<Staff>();
                Gamers = new List<Staff>();
                Players = new List<Player>();
                Officials = new List<Official>();
                Agents = new List<Agent>();
                PlayerAddressBySid = new Dictionary<int, int>();
            }
            // Addresses are gathered only when the location is read-only. Otherwise count stays 0,
            // the loop below does not run, and the method returns 0 after updating progress.
            if (location.IsReadOnly)
            {
                addresses = new List<int>();
                useOffsets = true;
                if (scanner == null)
                {
                    scanner = MemoryScanner.GetInstance();
                }
                SetCurrent(0);
                SetTotal(0);
                if (scanner.IsDebugMode())
                {
                    safetyWatch = new Stopwatch();
                    safetyWatch.Start();
                    scanner.ClearLog();
                }
                offsets = new List<int>();
                // Each GetOffsets call returns the addresses that hold one signature value. They
                // are all concatenated in this order; each address is still classified below by
                // the value actually read there.
                offsets.AddRange(scanner.GetOffsets(context.GetProcessor().SecondCounter, 2));
                offsets.AddRange(scanner.GetOffsets(context.GetProcessor().ThirdCounter, 2));
                offsets.AddRange(scanner.GetOffsets(context.GetProcessor().FourthCounter, 2));
                offsets.AddRange(scanner.GetOffsets(context.GetProcessor().CurrentCounter, 2));
                offsets.AddRange(scanner.GetOffsets(context.GetProcessor().FirstCounter, 2));
                offsets.AddRange(scanner.GetOffsets(context.GetProcessor().SixthCounter, 2));
                if (scanner.IsDebugMode())
                {
                    safetyWatch.Stop();
                    debugLog.AppendLine(StringResolver.ResolveString(982737612));
                    debugLog.AppendLine(StringResolver.ResolveString(982737636));
                }
                // Whatever the scanner returned becomes the list the loop walks by index.
                if (offsets != null)
                {
                    addresses.AddRange(offsets);
                }
                count = addresses.Count;
            }
            if (!String.IsNullOrEmpty(name))
            {
                // Progress text is the resolved prefix, the given name and the resolved suffix; it
                // is skipped when name is null or empty.
                SetCurrentText(StringResolver.ResolveString(982737663) + name + StringResolver.ResolveString(982737678));
            }
            SetCurrent(0);
            SetTotal(count);
            // A gameContext passed by the caller is used only when no context is set yet; the call
            // sites in this class pass null.
            if (context == null)
            {
                context = gameContext;
            }
            if (logDetails)
            {
                debugLog.AppendLine(StringResolver.ResolveString(982737688) + count + StringResolver.ResolveString(982737710) + baseAddress.ToString(StringResolver.ResolveString(982729158)));
            }
            // Stored for HasEntityCountChanged, which Refresh uses to decide whether a rescan is
            // needed.
            lastEntityCount = count;
            if (logDetails)
            {
                debugLog.AppendLine(StringResolver.ResolveString(982737741) + count);
            }
            for (index = 0; index < count; index++)
            {
                if (useOffsets)
                {
                    address = addresses[index];
                }
                else
                {
                    address = ProcessMemory.ReadInt32(baseAddress + (index * 4));
                }
                // The first int at each candidate decides its type. The branches are tried in a
                // fixed order and the first match wins, so one address yields at most one object
                // even if fuzzy matching would accept more than one signature.
                signature = ProcessMemory.ReadInt32(address);
                if (MatchesSignature(signature, context.GetProcessor().SecondCounter, context))
                {
                    // Player objects start TableOffset23 bytes before the matched address. For
                    // example, a match at 0x2000 with an offset of 0x10 builds a Player at 0x1FF0.
                    player = new Player(address - OffsetTable4.TableOffset23);
                    Players.Add(player);
                    // PlayerAddressBySid keeps the first address seen for a SID; later duplicates
                    // are still added to Players.
                    if (!PlayerAddressBySid.ContainsKey(player.PlayerSID))
                    {
                        PlayerAddressBySid.Add(player.PlayerSID, player.MemoryAddress);
                    }
                    found++;
                }
                else if (MatchesSignature(signature, context.GetProcessor().ThirdCounter, context))
                {
                    Staff.Add(new Staff(address - VersionOffsets.teamOffset));
                    int staffId = new Staff(address - VersionOffsets.teamOffset).ID;
                    found++;
                }
                else if (MatchesSignature(signature, context.GetProcessor().SixthCounter, context))
                {
                    // A gamer is added both to Gamers and to Staff, so Staff counts include
                    // user-controlled staff.
                    gamer = new Gamer(address - OffsetTable.ConfigOffset14);
                    Gamers.Add(gamer);
                    Staff.Add(gamer);
                    found++;
                }
                else if (MatchesSignature(signature, context.GetProcessor().CurrentCounter, context) && context.GetProcessor().CurrentCounter != -1)
                {
                    Officials.Add(new Official(address - ViewOffsets.HeaderWidth));
                    found++;
                }
                else if (MatchesSignature(signature, context.GetProcessor().FirstCounter, context) && context.GetProcessor().FirstCounter != -1)
                {
                    Agents.Add(new Agent(address - OverrideOffsets.OverrideOffset11));
                    found++;
                }
                else if (MatchesSignature(signature, context.GetProcessor().FourthCounter, context))
                {
                    // A PlayerStaff goes into Players and into PlayerStaffs, so Players.Count
                    // includes these entries.
                    playerStaff = new PlayerStaff(address - ShortOffsetTable.Offset02);
                    Players.Add(playerStaff);
                    PlayerStaffs.Add(playerStaff);
                    found++;
                }
                // Progress is reported once index is more than 50 past the last reported value,
                // and again at the last index. For example, with current at 0, index 51 reports,
                // and the next report is at 102.
                if (index - current > 50 || index == count - 1)
                {
                    SetCurrent(index);
                }
            }
            // Writes the number found, the scan time (empty when no stopwatch ran) and each list's
            // size to the shared debug log.
            if (AppPaths.Settings.DebugMode)
            {
                debugLog.AppendLine(StringResolver.ResolveString(982737767) + found + StringResolver.ResolveString(982737790) + (safetyWatch != null ? safetyWatch.Elapsed.ToString() : string.Empty));
                debugLog.AppendLine(StringResolver.ResolveString(982737804) + Players.Count);
                debugLog.AppendLine(StringResolver.ResolveString(982737827) + PlayerStaffs.Count);
                debugLog.AppendLine(StringResolver.ResolveString(982737850) + Staff.Count);
                debugLog.AppendLine(StringResolver.ResolveString(982737873) + Gamers.Count);
                debugLog.AppendLine(StringResolver.ResolveString(982737612));
            }
        }
        catch (Exception ex)
        {
            ErrorLogger.createErrorLog(ex);
            throw ex;
        }
        return found;
    }
    /// <summary>
    /// Rebuilds Agents from the FirstCounter signature alone. It reuses the existing list object by
    /// clearing it, so references to Agents held elsewhere see the new contents.
    /// </summary>
    internal void LoadAgents(ColumnMappingAttribute location, MemoryScanner scanner)
    {
        List<int> addresses;
        int index;
        List<int> offsets;
        try
        {
            addresses = null;
            int count = 0;
            if (Agents == null)
            {
                Agents = new List<Agent>();
            }
            else
            {
                Agents.Clear();
            }
            // When the location is not read-only, Agents is left empty and nothing is scanned.
            if (location.IsReadOnly)
            {
                addresses = new List<int>();
                if (scanner == null)
                {
                    scanner = MemoryScanner.GetInstance();
                }
                SetCurrent(0);
                SetTotal(0);
                if (scanner.IsDebugMode())
                {
                    scanner.ClearLog();
                }
                offsets = new List<int>();
                offsets.AddRange(scanner.GetOffsets(context.GetProcessor().FirstCounter, 2));
                if (offsets != null)
                {
                    addresses.AddRange(offsets);
                }
                count = addresses.Count;
            }
            for (index = 0; index < count; index++)
            {
                int address = addresses[index];
                int signature = ProcessMemory.ReadInt32(address);
                // Uses the same test and base offset as the agent branch of LoadEntities, so
                // agents found here match those found by a full scan.
                if (MatchesSignature(signature, context.GetProcessor().FirstCounter, context) && context.GetProcessor().FirstCounter != -1)
                {
                    Agents.Add(new Agent(address - OverrideOffsets.OverrideOffset11));
                }
            }
        }
        catch (Exception ex)
        {
            ErrorLogger.createErrorLog(ex);
            throw ex;
        }
    }
    /// <summary>
    /// Rebuilds Gamers from the SixthCounter signature and clears the existing list object. Staff
    /// is not cleared, so each gamer is appended to Staff again; LoadWorker removes the repeats
    /// with its Distinct pass when it runs afterwards.
    /// </summary>
    internal void LoadGamers(ColumnMappingAttribute location, MemoryScanner scanner)
    {
        List<int> addresses;
        int index;
        List<int> offsets;
        try
        {
            addresses = null;
            int count = 0;
            if (Gamers == null)
            {
                Gamers = new List<Staff>();
            }
            else
            {
                Gamers.Clear();
            }
            if (location.IsReadOnly)
            {
                addresses = new List<int>();
                if (scanner == null)
                {
                    scanner = MemoryScanner.GetInstance();
                }
                SetCurrent(0);
                SetTotal(0);
                if (scanner.IsDebugMode())
                {
                    scanner.ClearLog();
                }
                offsets = new List<int>();
                offsets.AddRange(scanner.GetOffsets(context.GetProcessor().SixthCounter, 2));
                if (offsets != null)
                {
                    addresses.AddRange(offsets);
                }
                count = addresses.Count;
            }
            for (index = 0; index < count; index++)
            {
                int address = addresses[index];
                Gamer gamer;
                int signature = ProcessMemory.ReadInt32(address);
                if (MatchesSignature(signature, context.GetProcessor().SixthCounter, context))
                {
                    // The Gamer base is the matched address minus ConfigOffset14, the same offset
                    // that LoadEntities and FindUserManager's fallback scan use.
                    gamer = new Gamer(address - OffsetTable.ConfigOffset14);
                    Gamers.Add(gamer);
                    Staff.Add(gamer);
                }
            }
        }
        catch (Exception ex)
        {
            ErrorLogger.createErrorLog(ex);
            throw ex;
        }
    }
    public List<BaseObject> GetBaseObjects(ColumnMappingAttribute location, string name, GameContext gameContext)
    {
        List<BaseObject> result = new List<BaseObject>();
        return result;
    }
    public List<Gamer> GetGamers(ColumnMappingAttribute location, string name, GameContext gameContext)
    {
        List<Gamer> result = new List<Gamer>();
        return result;
    }
    /// <summary>
    /// Resolves the current count from LinkSlot11 and reports whether it differs from the count
    /// seen by the last LoadEntities. It throws when the slot is read-only, so Refresh calls it
    /// only on its non-pending branch.
    /// </summary>
    private bool HasEntityCountChanged()
    {
        ColumnMappingAttribute location = context.GetProcessor().LinkSlot11;
        int count = 0;
        if (location.IsReadOnly)
        {
            throw new Exception(StringResolver.ResolveString(982737896));
        }
        count = location.ResolveValue();
        if (count != lastEntityCount)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Builds a List of T from memory. With no pending processor state, or a location that is not
    /// read-only, it uses LoadListDirect's pointer array. Otherwise it scans for every address
    /// holding location.Address and constructs one T per address. It returns an empty list when
    /// Address is not positive or no address is found.
    /// </summary>
    public List<T> LoadList<T>(ColumnMappingAttribute location, string name, int limit, bool reportTotal, bool quiet, MemoryScanner scanner)
    {
        if (!context.GetProcessor().HasPending() || !location.IsReadOnly)
        {
            return LoadListDirect<T>(location, name, limit, reportTotal, quiet);
        }
        int count;
        List<int> offsets;
        int address, index;

        // Equivalent to new List<T>(), created through reflection because T is unconstrained.
        List<T> result = (List<T>)typeof(List<T>).GetConstructor(Type.EmptyTypes).Invoke(new object[] { });
        if (location.Address > 0)
        {
            if (scanner == null)
            {
                scanner = MemoryScanner.GetInstance();
            }
            SetCurrent(0);
            SetTotal(0);
            if (!String.IsNullOrEmpty(name))
            {
                SetCurrentText(StringResolver.ResolveString(982737663) + name + StringResolver.ResolveString(982737678));
            }
            Stopwatch safetyWatch = null;
            if (scanner.IsDebugMode())
            {
                safetyWatch = new Stopwatch();
                safetyWatch.Start();
                scanner.ClearLog();
            }
            // Every address where the location's value occurs becomes one candidate item, so the
            // item count is the number of matches the scanner reports.
            offsets = scanner.GetOffsetsLong(location.Address, 2);
            if (scanner.IsDebugMode())
            {
                safetyWatch.Stop();
                debugLog.AppendLine(StringResolver.ResolveString(982737612));
                debugLog.AppendLine(StringResolver.ResolveString(982737908) + name + StringResolver.ResolveString(982737925) + location.Address.ToString(StringResolver.ResolveString(982729158)));
                debugLog.AppendLine(StringResolver.ResolveString(982737949) + offsets.Count + StringResolver.ResolveString(982737790) + safetyWatch.Elapsed);
            }
            if (offsets != null && offsets.Count > 0)
            {
                count = offsets.Count;
                // Items are built only when name is non-empty. With a null or empty name, this
                // returns an empty list even when addresses were found.
                if (!String.IsNullOrEmpty(name))
                {
                    // reportTotal false leaves Total at 0, so listeners see an indeterminate count
                    // while Current still advances.
                    if (reportTotal)
                    {
                        SetCurrent(0);
                        SetTotal(count);
                    }
                    else
                    {
                        SetCurrent(0);
                        SetTotal(0);
                    }

                    // A limit of -1 means the caller set no cap. Otherwise at most limit items are
                    // built; for example, 1200 matches with a limit of 500 yield the first 500.
                    if (limit != -1)
                    {
                        if (count > limit)
                        {
                            count = limit;
                        }
                    }
                    else
                    {
                        if (count > 300000)
                        {
                            count = 100000;
                        }
                    }
                    if (!quiet && AppPaths.Settings.DebugMode)
                    {
                        debugLog.AppendLine(StringResolver.ResolveString(982737965) + typeof(T).Name + StringResolver.ResolveString(982737982) + count);
                    }
                    // Uses a public constructor taking one int if there is one, else the first
                    // non-public instance constructor with any int parameter. Invoke passes a
                    // single argument, so that fallback constructor must take just the int.
                    ConstructorInfo constructor = typeof(T).GetConstructor(new Type[] { typeof(int) });
                    if (constructor == null)
                    {
                        constructor = typeof(T).GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic).ToList().Find(candidate => { return candidate.GetParameters().ToList().Find(parameter => parameter.ParameterType == typeof(int)) != null; });
                    }
                    for (index = 0; index < count; index++)
                    {
                        address = offsets[index];
                        // Each T receives the raw matched address as its constructor argument; no
                        // offset is subtracted, unlike LoadEntities.
                        T item = (T)constructor.Invoke(new object[] { address });
                        result.Add(item);

                        // Same throttle as LoadEntities: a report after more than 50 items, plus
                        // one at the last index.
                        if (index - current > 50 || index == count - 1)
                        {
                            SetCurrent(index);
                        }
                    }
                    if (AppPaths.Settings.DebugMode)
                    {
                        debugLog.AppendLine(StringResolver.ResolveString(982737612));
                    }
                    return result;
                }
            }
            return result;
        }
        return result;
    }
    /// <summary>
    /// Reads the item count via ResolveValue and the array start via ResolveTarget, then reads
    /// count 4-byte pointers from consecutive slots and passes each to T's int constructor. For
    /// example, with the array at 0x1000, index 2 reads the pointer at 0x1008. It returns an empty
    /// list when RelativeOffset is not positive.
    /// </summary>
    public List<T> LoadListDirect<T>(ColumnMappingAttribute location, string name, int limit, bool reportTotal, bool quiet)
    {
        List<T> result = (List<T>)typeof(List<T>).GetConstructor(Type.EmptyTypes).Invoke(new object[] { });
        if (!String.IsNullOrEmpty(name))
        {
            SetCurrentText(StringResolver.ResolveString(982737663) + name + StringResolver.ResolveString(982737678));
        }
        if (location.RelativeOffset > 0)
        {
            int count = location.ResolveValue();
            int listAddress = location.ResolveTarget();
            if (reportTotal)
            {
                SetCurrent(0);
                SetTotal(count);
            }
            else
            {
                SetCurrent(0);
                SetTotal(0);
            }
            // Same cap rule as LoadList: -1 means no caller limit, otherwise the count is cut to
            // limit.
            if (limit != -1)
            {
                if (count > limit)
                {
                    count = limit;
                }
            }
            else
            {
                if (count > 300000)
                {
                    count = 100000;
                }
            }
            if (!quiet && AppPaths.Settings.DebugMode)
            {
                debugLog.AppendLine(StringResolver.ResolveString(982737612));
                debugLog.AppendLine(StringResolver.ResolveString(982737965) + typeof(T).Name + StringResolver.ResolveString(982737982) + count);
            }
            for (int index = 0; index < count; index++)
            {
                int address = ProcessMemory.ReadInt32(listAddress + (index * 4));
                // Requires a public int constructor on T; unlike LoadList, there is no fallback to
                // non-public constructors.
                T item = (T)typeof(T).GetConstructor(new Type[] { typeof(int) }).Invoke(new object[] { address });
                result.Add(item);
                if (index - current > 50 || index == count - 1)
                {
                    SetCurrent(index);
                }
            }
            if (AppPaths.Settings.DebugMode)
            {
                debugLog.AppendLine(StringResolver.ResolveString(982737612));
            }
        }
        return result;
    }
    /// <summary>
    /// Compares a value read from memory with a signature. Without fuzzy matching, only exact
    /// equality counts. With it, both ints are formatted with the same resolved format string, and
    /// the value matches if its text starts or ends with the signature's text; for example, a value
    /// text of 12345 matches a signature text of 123 or 345. A null context matches nothing.
    /// </summary>
    private bool MatchesSignature(int value, int signature, GameContext gameContext)
    {
        if (gameContext == null)
        {
            return false;
        }
        if (!gameContext.UsesFuzzyMatch())
        {
            if (value == signature)
            {
                return true;
            }
            return false;
        }
        string valueText = value.ToString(StringResolver.ResolveString(982729158));
        string signatureText = signature.ToString(StringResolver.ResolveString(982729158));
        if (valueText.StartsWith(signatureText) || valueText.EndsWith(signatureText))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Loads cities, nations and continents through the shared instance and accepts the layout only
    /// if there are exactly 7 continents, at least 1000 cities and between 1 and 250 nations. For
    /// example, 6 continents or 260 nations give false. The address argument appears only in the
    /// diagnostics text.
    /// </summary>
    public static bool Validate(int address, MessageProcessor parseData)
    {
        DataLoader temp = GetInstance();

        // quiet is true, so these loads skip their per-type debug line; a null scanner makes
        // LoadList fetch the shared MemoryScanner.
        List<City> cities = temp.LoadList<City>(parseData.LinkSlot02, StringResolver.ResolveString(982738018), -1, true, true, null);
        List<Nation> nations = temp.LoadList<Nation>(parseData.LinkSlot05, StringResolver.ResolveString(982738031), -1, true, true, null);
        List<Continent> continents = temp.LoadList<Continent>(parseData.LinkSlot04, StringResolver.ResolveString(982738045), -1, true, true, null);

        if (AppPaths.Settings.DebugMode)
        {
            // Diagnostics only: lists the three counts with their slot offsets, formatted with the
            // same resolved format string.
            ErrorLogger.createDiagnosticsLog(StringResolver.ResolveString(982738062) + parseData.LinkSlot27.RelativeOffset.ToString(StringResolver.ResolveString(982729158)) + StringResolver.ResolveString(982744422) + address.ToString(StringResolver.ResolveString(982729158)) + StringResolver.ResolveString(982741127) + Environment.NewLine + StringResolver.ResolveString(982738109) + cities.Count + StringResolver.ResolveString(982738136) + parseData.LinkSlot02.RelativeOffset.ToString(StringResolver.ResolveString(982729158)) + Environment.NewLine + StringResolver.ResolveString(982738153) + nations.Count + StringResolver.ResolveString(982738136) + parseData.LinkSlot05.RelativeOffset.ToString(StringResolver.ResolveString(982729158)) + Environment.NewLine + StringResolver.ResolveString(982738183) + continents.Count + StringResolver.ResolveString(982738136) + parseData.LinkSlot04.RelativeOffset.ToString(StringResolver.ResolveString(982729158)));
        }
        if (continents.Count != 7 || cities.Count == 0 || cities.Count < 1000 || nations.Count == 0 || nations.Count > 250)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Reloads entities when forced or when enough game time has passed. The pending branch re-runs
    /// OnStateChanged, the entity scan, MergePlayers and CompleteLists. The other branch rescans
    /// entities only, but also reacts to a changed entity count. Both reload retirements and
    /// transfers for the slots whose RelativeOffset is not -1.
    /// </summary>
    public void Refresh(bool force)
    {
        if (context.GetProcessor().HasPending())
        {
            // More than 2 whole days means at least 3. For example, a last refresh on day 10 and a
            // game date on day 12 give 2, so nothing reloads unless forced.
            if (force || GameSession2.GetGameDate().Subtract(lastRefresh).Days > 2)
            {
                MemoryScanner parseHandle = MemoryScanner.GetInstance();
                context.GetProcessor().OnStateChanged(parseHandle);
                // resetLists is true, so Players, Staff, Gamers, Officials, Agents and
                // PlayerStaffs are replaced before MergePlayers adds team and agent players back.
                LoadEntities(context.GetProcessor().LinkSlot11, StringResolver.ResolveString(982738214), null, false, null, true);
                MergePlayers();
                CompleteLists();
                if (context.GetProcessor().LinkSlot17.RelativeOffset != -1)
                {
                    Retirements = LoadList<Retire>(context.GetProcessor().LinkSlot17, StringResolver.ResolveString(982738228), -1, true, false, null);
                }
                if (context.GetProcessor().LinkSlot15.RelativeOffset != -1)
                {
                    Transfers = LoadList<TransferInfo>(context.GetProcessor().LinkSlot15, StringResolver.ResolveString(982738246), -1, true, false, null);
                }
                if (context.GetProcessor().LinkSlot16.RelativeOffset != -1)
                {
                    TransferDates = LoadList<TransferDate>(context.GetProcessor().LinkSlot16, StringResolver.ResolveString(982738274), -1, true, false, null);
                }
            }
        }
        else if (force || (GameSession2.GetGameDate().Subtract(lastRefresh).Days > 1 || HasEntityCountChanged()))
        {
            LoadEntities(context.GetProcessor().LinkSlot11, StringResolver.ResolveString(982738214), null, false, null, true);

            if (context.GetProcessor().LinkSlot17.RelativeOffset != -1)
            {
                Retirements = LoadList<Retire>(context.GetProcessor().LinkSlot17, StringResolver.ResolveString(982738228), -1, true, false, null);
            }
            if (context.GetProcessor().LinkSlot15.RelativeOffset != -1)
            {
                Transfers = LoadList<TransferInfo>(context.GetProcessor().LinkSlot15, StringResolver.ResolveString(982738246), -1, true, false, null);
            }
            if (context.GetProcessor().LinkSlot16.RelativeOffset != -1)
            {
                TransferDates = LoadList<TransferDate>(context.GetProcessor().LinkSlot16, StringResolver.ResolveString(982738274), -1, true, false, null);
            }
            // Only this branch stores the new game date.
            lastRefresh = GameSession2.GetGameDate();
        }
    }
    /// <summary>
    /// Appends every team's Players and every agent's Clients to Players, then keeps one entry per
    /// object by BaseObjectComparer. Distinct keeps the first occurrence, so existing entries keep
    /// their place ahead of the added ones. PlayerAddressBySid is not updated.
    /// </summary>
    private void MergePlayers()
    {
        List<Player> playerList = Players;
        List<Player> tempPlayers;

        List<Team> teams = Teams;
        if (teams != null)
        {
            foreach (var team in teams)
            {
                tempPlayers = team.Players;
                if (tempPlayers != null && tempPlayers.Count > 0)
                {
                    playerList.AddRange(tempPlayers);
                }
            }
        }

        List<Agent> agents = Agents;
        List<Player> agentClients;
        if (agents != null)
        {
            foreach (var agent in agents)
            {
                agentClients = agent.Clients;
                if (agentClients != null && agentClients.Count > 0)
                {
                    playerList.AddRange(agentClients);
                }
            }
        }
        playerList = playerList.Distinct<Player>(new BaseObjectComparer()).ToList();
        Players = playerList;
    }
    /// <summary>
    /// Runs LoadWorker on a BackgroundWorker and raises Complete from RunWorkerCompleted, which
    /// fires whether the load succeeded or not, since LoadWorker catches its own exceptions.
    /// LoadWorker replaces the stored context with GameSession2's source as its first step.
    /// </summary>
    public void Execute(GameContext parseData)
    {
        context = parseData;
        BackgroundWorker work = new BackgroundWorker();
        work.DoWork += new DoWorkEventHandler(LoadWorker);
        work.RunWorkerCompleted += delegate (object sender, RunWorkerCompletedEventArgs e)
        {
            OnComplete(EventArgs.Empty);
            return;
        };
        work.RunWorkerAsync();
    }
    /// <summary>
    /// The main load, in this order: reset the lists, count the signature occurrences, pick a
    /// discovery path with at most one retry, filter by age, load clubs, nations, continents and
    /// teams, derive leagues, complete the lists, remove duplicates, sort, then set loadState.
    /// context.SetReady(true) is reached only when every step succeeds.
    /// </summary>
    private void LoadWorker(object sender, DoWorkEventArgs args)
    {
        try
        {
            // Forces the global debug setting on, so every DebugMode branch in this class runs
            // from here on and debugLog is created just below.
            AppPaths.Settings.DebugMode = true;
            context = GameSession2.GetInstance().GetSource();
            #region Method variables
            Player player;
            bool retried = false;
            MemoryScanner parseHandle;
            bool retryMain;
            List<League> leagues;
            int clubPointer;
            int staffPointer;
            int playerPointer;
            int totalStandings;
            bool getLeagues;
            Stopwatch sw = null;
            #endregion
            if (AppPaths.Settings.DebugMode)
            {
                sw = new Stopwatch();
                sw.Start();
                // Other methods append to debugLog whenever DebugMode is set, so this is where it
                // must be created before they run.
                debugLog = new StringBuilder();
            }
            // Marks the context not ready for the whole load; the catch path leaves it that way.
            context.SetReady(false);
            // ResetLists creates fresh lists, so the Clear calls that follow act on already-empty
            // lists.
            ResetLists();
            Players.Clear();
            PlayerStaffs.Clear();
            Staff.Clear();
            Gamers.Clear();
            SetIndeterminate(true);
            SetTotal(0);
            SetCurrentText(StringResolver.ResolveString(982738295));
            parseHandle = MemoryScanner.GetInstance();
            // Lets the processor update its state from the scanner before any counts are taken.
            context.GetProcessor().OnStateChanged(parseHandle);
            SetTotal(0);
            // Runs once, or twice when the first pass sets retryMain and RecoverFromTransfers
            // succeeds. A second failure throws FMRTE_Exception, which the outer catch logs.
            while (true)
            {
                // These four variables hold occurrence counts, not addresses: how often
                // SecondCounter, FourthCounter, ThirdCounter and the LinkSlot03 address appear in
                // memory.
                clubPointer = parseHandle.CountOffsets(context.GetProcessor().SecondCounter, 2);
                staffPointer = parseHandle.CountOffsets(context.GetProcessor().FourthCounter, 2);
                playerPointer = parseHandle.CountOffsets(context.GetProcessor().ThirdCounter, 2);
                totalStandings = parseHandle.CountOffsets((int)context.GetProcessor().LinkSlot03.Address, 2);
                retryMain = false;
                player = null;
                if (AppPaths.Settings.DebugMode)
                {
                    debugLog.AppendLine(StringResolver.ResolveString(982738313) + clubPointer);
                    debugLog.AppendLine(StringResolver.ResolveString(982738338) + staffPointer);
                    debugLog.AppendLine(StringResolver.ResolveString(982738367) + playerPointer);
                    debugLog.AppendLine(StringResolver.ResolveString(982738398) + totalStandings);
                }
                // If SecondCounter or ThirdCounter is never found, the club-first path runs when
                // LinkSlot03 has hits, and otherwise a retry is requested. If both are found but
                // LinkSlot03 has no hits, entities are scanned and LinkSlot03 is derived from a
                // player. If everything is found, only the entity scan runs.
                if (clubPointer <= 0 || playerPointer <= 0)
                {
                    if (totalStandings > 0)
                    {
                        if (AppPaths.Settings.DebugMode)
                        {
                            debugLog.AppendLine(StringResolver.ResolveString(982738421));
                        }
                        // LoadFromClubs reports success only if it ends with at least one player
                        // and one staff member; otherwise the transfer-based recovery gets one
                        // chance.
                        if (LoadFromClubs())
                        {
                            if (AppPaths.Settings.DebugMode)
                            {
                                debugLog.AppendLine(StringResolver.ResolveString(982738471));
                            }
                        }
                        else
                        {
                            if (AppPaths.Settings.DebugMode)
                            {
                                debugLog.AppendLine(StringResolver.ResolveString(982738510));
                            }
                            retryMain = true;
                        }
                    }
                    else
                    {
                        if (AppPaths.Settings.DebugMode)
                        {
                            debugLog.AppendLine(StringResolver.ResolveString(982738561));
                        }
                        retryMain = true;
                    }
                }
                else if (totalStandings <= 0)
                {
                    LoadEntities(context.GetProcessor().LinkSlot11, StringResolver.ResolveString(982738214), null, false, parseHandle, true);
                    if (AppPaths.Settings.DebugMode)
                    {
                        debugLog.AppendLine(StringResolver.ResolveString(982738633));
                    }
                    // Finds the first contracted player, whose club supplies a value for
                    // LinkSlot03.
                    player = Players.Find(tb => { return tb.HasContract; });
                    if (player != null && player.Contract != null)
                    {
                        if (AppPaths.Settings.DebugMode)
                        {
                            debugLog.AppendLine(StringResolver.ResolveString(982738681) + player.DisplayedName);
                        }
                        // The first int at the club's address becomes the new LinkSlot03 address,
                        // and its occurrences are counted again.
                        context.GetProcessor().LinkSlot03.Address = ProcessMemory.ReadInt32(player.Contract.Club.MemoryAddress);
                        totalStandings = parseHandle.CountOffsets((int)context.GetProcessor().LinkSlot03.Address, 2);
                        if (totalStandings <= 0)
                        {
                            if (AppPaths.Settings.DebugMode)
                            {
                                debugLog.AppendLine(StringResolver.ResolveString(982738728));
                            }
                            // Fallback when the derived address still has no hits: one Club per
                            // player's team. The same club can be added many times; the Distinct
                            // pass near the end removes the repeats.
                            foreach (Player teamPlayer in Players)
                            {
                                if (teamPlayer.TeamAddress > 0)
                                {
                                    Team atTeam = new Team(teamPlayer.TeamAddress);
                                    Club atClub = atTeam.Club;
                                    Clubs.Add(atClub);
                                }
                            }
                            if (AppPaths.Settings.DebugMode)
                            {
                                debugLog.AppendLine(StringResolver.ResolveString(982738838) + Clubs.Count);
                            }
                            // No club could be built, so a retry is requested.
                            if (Clubs.Count <= 0)
                            {
                                retryMain = true;
                            }
                        }
                        else
                        {
                            if (AppPaths.Settings.DebugMode)
                            {
                                debugLog.AppendLine(StringResolver.ResolveString(982738899));
                            }
                        }
                    }
                    else
                    {
                        if (AppPaths.Settings.DebugMode)
                        {
                            debugLog.AppendLine(StringResolver.ResolveString(982738974));
                        }
                    }
                }
                else
                {
                    LoadEntities(context.GetProcessor().LinkSlot11, StringResolver.ResolveString(982738214), null, false, parseHandle, true);
                }
                if (!retryMain)
                {
                    break;
                }
                // Retries only once, and only if RecoverFromTransfers could reseed the signatures.
                if (!RecoverFromTransfers() || retried)
                {
                    throw new FMRTE_Exception(StringResolver.ResolveString(982739037));
                }
                retried = true;
            }

            if (AppPaths.Settings.DebugMode)
            {
                debugLog.AppendLine(StringResolver.ResolveString(982739083) + Players.Count);
                debugLog.AppendLine(StringResolver.ResolveString(982739118) + Staff.Count);
            }
            // Removes entries above fixed age limits (players over 90, staff over 100, agents over
            // 90, player-staff over 60); for example, a Player with Age 91 is dropped before the
            // club and team steps below.
            Players.RemoveAll(tb => { return tb.Age > 90; });
            Staff.RemoveAll(tb => { return tb.Age > 100; });
            Agents.RemoveAll(tb => { return tb.Age > 90; });
            PlayerStaffs.RemoveAll(tb => { return tb.Age > 60; });
            if (AppPaths.Settings.DebugMode)
            {
                debugLog.AppendLine(StringResolver.ResolveString(982739153) + Players.Count);
                debugLog.AppendLine(StringResolver.ResolveString(982739187) + Staff.Count);
            }

            // Loads clubs from LinkSlot03 only when none of the earlier paths produced any.
            if (Clubs.Count <= 0)
            {
                Clubs = LoadList<Club>(context.GetProcessor().LinkSlot03, StringResolver.ResolveString(982739221), -1, true, false, parseHandle);
            }
            // A contracted player seeds any unset nation slot (LinkSlot05) and continent slot
            // (LinkSlot04) from the first int at its nation's and continent's addresses.
            player = Players.Find(btn => { return btn.HasContract; });
            if (player != null && player.Contract != null)
            {
                if (AppPaths.Settings.DebugMode)
                {
                    debugLog.AppendLine(StringResolver.ResolveString(982739233));
                }

                if (context.GetProcessor().LinkSlot05.Address <= 0)
                {
                    context.GetProcessor().LinkSlot05.Address = ProcessMemory.ReadInt32(player.Nation.MemoryAddress);
                }
                if (context.GetProcessor().LinkSlot04.Address <= 0)
                {
                    context.GetProcessor().LinkSlot04.Address = ProcessMemory.ReadInt32(player.Nation.Continent.MemoryAddress);
                }
                // If that player has no agent, the first player with one is used instead; if none
                // has one, player becomes null and FirstCounter keeps its value.
                if (player.AgentAddress <= 0)
                {
                    player = Players.Find(tb => { return tb.AgentAddress > 0; });
                }
                if (player != null)
                {
                    context.GetProcessor().FirstCounter = ProcessMemory.ReadInt32(player.Agent.PersonMemoryAddress);
                }
            }

            #region Get Nations and Teams and Continents
            // These loads rely on the slots just seeded; an unset slot can give an empty list,
            // which CompleteLists and BuildContinents later try to repair.
            Nations = LoadList<Nation>(context.GetProcessor().LinkSlot05, StringResolver.ResolveString(982738031), -1, true, false, parseHandle);
            Continents = LoadList<Continent>(context.GetProcessor().LinkSlot04, StringResolver.ResolveString(982738045), -1, true, false, parseHandle);
            if (AppPaths.Settings.DebugMode)
            {
                debugLog.AppendLine(StringResolver.ResolveString(982739259));
            }

            // LinkSlot07 is seeded from the first club that owns teams, and only when it is unset
            // and the processor has pending state.
            if (context.GetProcessor().LinkSlot07.Address == 0 && context.GetProcessor().HasPending() && Clubs.Count > 0)
            {
                Club temp = Clubs.Find(buf => { return buf.Teams != null && buf.Teams.Length > 0; });
                Team firstTeam = temp.Teams[0];
                if (firstTeam != null)
                {
                    context.GetProcessor().LinkSlot07.Address = ProcessMemory.ReadInt32(firstTeam.MemoryAddress);
                }
            }

            Teams = LoadList<Team>(context.GetProcessor().LinkSlot07, StringResolver.ResolveString(982739282), -1, true, false, parseHandle);
            if (AppPaths.Settings.DebugMode)
            {
                debugLog.AppendLine(StringResolver.ResolveString(982739294) + Teams.Count);
            }
            // ResolveTeams may clear and rebuild Teams from player and club data when the loaded
            // list does not match the players' team pointers.
            ResolveTeams();

            // Adds every club's teams and removes duplicates, so teams reachable only through a
            // club are included.
            if (Clubs != null && Clubs.Count > 0)
            {
                List<Team> tempTeams = new List<Team>();
                foreach (Club clubItem in Clubs)
                {
                    Team[] clubTeams = clubItem.Teams;
                    if (clubTeams != null)
                    {
                        tempTeams.AddRange(clubTeams);
                    }
                }
                Teams.AddRange(tempTeams);
                Teams = Teams.Distinct<Team>(new BaseObjectComparer()).ToList();
            }
            getLeagues = true;
            // && binds tighter than ||, so this reads Leagues == null || (Leagues.Count <= 1 &&
            // Teams != null). Since ResetLists left Leagues empty, the branch runs whenever Teams
            // is non-null; otherwise ErrorCodeException is thrown.
            if (Leagues == null || Leagues.Count <= 1 && Teams != null)
            {
                if (AppPaths.Settings.DebugMode)
                {
                    debugLog.AppendLine(StringResolver.ResolveString(982739315));
                }
                leagues = new List<League>();

                // Leagues come only from team competitions; after removing duplicates, those with
                // an empty name are dropped.
                foreach (Team team in Teams)
                {
                    List<League> compLeagues = team.Competitions;
                    if (compLeagues != null && compLeagues.Count > 0)
                    {
                        leagues.AddRange(compLeagues);
                    }
                }
                leagues = leagues.Distinct<League>(new BaseObjectComparer()).ToList();
                leagues.RemoveAll(league => { return string.IsNullOrEmpty(league.Name); });
                Leagues = leagues;
                if (AppPaths.Settings.DebugMode)
                {
                    debugLog.AppendLine(StringResolver.ResolveString(982739345) + Leagues.Count);
                }
                // Counts distinct nations that have a league with a known address and non-null
                // standings; the count feeds the getLeagues decision below.
                List<Nation> compNations = new List<Nation>();
                if (leagues != null)
                {
                    foreach (League league in Leagues)
                    {
                        Nation nation = league.Nation;
                        List<object> standings = league.Standings(null);
                        if (nation.MemoryAddress > 0 && standings != null)
                        {
                            compNations.Add(nation);
                        }
                    }
                    compNations = compNations.Distinct<Nation>(new BaseObjectComparer()).ToList();
                }

                // getLeagues stays true only if no contracted staff member has the Scout job and
                // at most 5 such nations were found. For example, 6 nations set it to false, and
                // loadState becomes Success.
                if (getLeagues && Staff != null && Staff.Count > 0)
                {
                    foreach (Staff staffMember in Staff)
                    {
                        if (staffMember.HasContract && staffMember.Job == JobType.Scout)
                        {
                            getLeagues = false;
                        }
                    }
                }
                if (getLeagues && compNations.Count > 5)
                {
                    getLeagues = false;
                }
                if (getLeagues)
                {
                    if (AppPaths.Settings.DebugMode)
                    {
                        debugLog.AppendLine(StringResolver.ResolveString(982739373));
                    }
                }
            }
            else
            {
                if (AppPaths.Settings.DebugMode)
                {
                    debugLog.AppendLine(StringResolver.ResolveString(982739403));
                }
                throw new ErrorCodeException(StringResolver.ResolveString(982739403));
            }
            #endregion
            // Gives Refresh its starting point for the day comparisons.
            lastRefresh = GameSession2.GetGameDate();
            SetCurrentText(string.Empty);
            // Written directly, so no progress events fire for this reset.
            current = 0;
            total = 0;
            // Continents are rebuilt first from the loaded nations; CompleteLists may rebuild
            // nations and call BuildContinents again.
            BuildContinents();
            CompleteLists();
            // Seeds FifthCounter from the club of the first gamer with a non-null contract. Any
            // exception here is discarded and FifthCounter keeps its value.
            try
            {
                if (Gamers != null && Gamers.Count > 0)
                {
                    Staff staff = Gamers.Find(cmd => { return cmd.Contract != null && !cmd.Contract.IsNull; });
                    if (staff != null)
                    {
                        Contract currentContract = staff.Contract;
                        if (currentContract != null)
                        {
                            Club userClub = (Club)currentContract.Club;
                            if (userClub != null && userClub.Finances != null)
                            {
                                context.GetProcessor().FifthCounter = userClub.Finances.getFlag();
                            }
                        }
                    }
                }
            }
            catch { }
            if (AppPaths.Settings.DebugMode)
            {
                debugLog.AppendLine(StringResolver.ResolveString(982739484));
            }
            // Each Distinct and OrderBy creates a new list, so references taken before this point
            // still see the old, unsorted contents.
            Players = Players.Distinct<Player>(new BaseObjectComparer()).ToList();
            PlayerStaffs = PlayerStaffs.Distinct<PlayerStaff>(new BaseObjectComparer()).ToList();
            Staff = Staff.Distinct<Staff>(new BaseObjectComparer()).ToList();
            Agents = Agents.Distinct<Agent>(new BaseObjectComparer()).ToList();
            Clubs = Clubs.Distinct<Club>(new BaseObjectComparer()).ToList();
            Teams = Teams.Distinct<Team>(new BaseObjectComparer()).ToList();
            Gamers = Gamers.Distinct<Staff>(new BaseObjectComparer()).ToList();

            if (AppPaths.Settings.DebugMode)
            {
                debugLog.AppendLine(StringResolver.ResolveString(982739514));
            }

            // Sorting by MemoryAddress gives every list a stable order that does not depend on
            // which discovery path filled it.
            Players = Players.OrderBy(doc => { return doc.MemoryAddress; }).ToList();
            PlayerStaffs = PlayerStaffs.OrderBy(doc => { return doc.MemoryAddress; }).ToList();
            Staff = Staff.OrderBy(doc => { return doc.MemoryAddress; }).ToList();
            Agents = Agents.OrderBy(doc => { return doc.MemoryAddress; }).ToList();
            Clubs = Clubs.OrderBy(doc => { return doc.MemoryAddress; }).ToList();
            Teams = Teams.OrderBy(evt => { return evt.MemoryAddress; }).ToList();
            Gamers = Gamers.OrderBy(fck => { return fck.MemoryAddress; }).ToList();

            if (AppPaths.Settings.DebugMode)
            {
                debugLog.AppendLine(StringResolver.ResolveString(982739544));
            }
            // getLeagues still true means league coverage was judged insufficient; the load state
            // and the blockedCode value follow from that.
            if (getLeagues)
            {
                loadState = GameStage.Incomplete;
                ProcessMemory.blockedCode = 47;
            }
            else
            {
                loadState = GameStage.Success;
                ProcessMemory.blockedCode = 1;
            }
            if (AppPaths.Settings.DebugMode)
            {
                sw.Stop();
                debugLog.AppendLine();
                debugLog.AppendLine(StringResolver.ResolveString(982739568) + sw.Elapsed + StringResolver.ResolveString(982739613) + Environment.NewLine + this.ToString());
            }
            // Reached only when every step above succeeded.
            context.SetReady(true);
        }
        catch (Exception mainEx)
        {
            if (AppPaths.Settings.DebugMode)
            {
                debugLog.AppendLine(StringResolver.ResolveString(982739648) + mainEx.Message);
            }
            ErrorLogger.createErrorLog(mainEx);
            // Only ErrorCodeException changes loadState here; any other exception type leaves it
            // as it was.
            if (mainEx is ErrorCodeException)
            {
                if (((ErrorCodeException)mainEx).GetErrorCode() != -1)
                    loadState = GameStage.InvalidPointers;
                else
                    loadState = GameStage.GameError;
                loadState = GameStage.Outdated;
            }
        }
        finally
        {
            // Writes and clears the debug log on every exit, including failures.
            if (AppPaths.Settings.DebugMode)
            {
                ErrorLogger.createDiagnosticsLog(debugLog);
                debugLog.Clear();
            }
        }
    }
    /// <summary>
    /// Reloads Transfers and takes the first transfer with a positive player person address and
    /// buyer team address. It sets SecondCounter from the player, LinkSlot07 from the team and
    /// LinkSlot03 from the club, each only if that object is valid. It returns true once such a
    /// transfer exists, even if none of the three passed isValid.
    /// </summary>
    private bool RecoverFromTransfers()
    {
        if (AppPaths.Settings.DebugMode)
        {
            debugLog.AppendLine(StringResolver.ResolveString(982739681));
        }
        if (context.GetProcessor().LinkSlot15.RelativeOffset != -1)
        {
            Transfers = LoadList<TransferInfo>(context.GetProcessor().LinkSlot15, StringResolver.ResolveString(982738246), -1, true, false, null);
        }
        // Transfers is non-null here because ResetLists created it, even when LinkSlot15 is unset.
        if (Transfers.Count > 0)
        {
            TransferInfo temp = Transfers.Find(transfer => { return transfer.PlayerPersonAddress > 0 && transfer.BuyerTeam.MemoryAddress > 0; });
            if (temp != null)
            {
                Player player = temp.Player;
                Team buyerTeam = temp.BuyerTeam;
                Club club = buyerTeam.Club;

                if (player.isValid())
                {
                    context.GetProcessor().SecondCounter = ProcessMemory.ReadInt32(player.PersonMemoryAddress);
                }
                if (buyerTeam.isValid())
                {
                    context.GetProcessor().LinkSlot07.Address = ProcessMemory.ReadInt32(buyerTeam.MemoryAddress);
                }
                if (club.isValid())
                {
                    context.GetProcessor().LinkSlot03.Address = ProcessMemory.ReadInt32(club.MemoryAddress);
                }

                if (AppPaths.Settings.DebugMode)
                {
                    debugLog.AppendLine(StringResolver.ResolveString(982739744) + player.DisplayedName);
                }
                return true;
            }
            else
            {
                if (AppPaths.Settings.DebugMode)
                {
                    debugLog.AppendLine(StringResolver.ResolveString(982739811));
                }
            }
        }
        else
        {
            if (AppPaths.Settings.DebugMode)
            {
                debugLog.AppendLine(StringResolver.ResolveString(982739905));
            }
        }
        return false;
    }
    /// <summary>
    /// Club-first discovery. It loads clubs and teams, then reads the first int at each roster
    /// player's person address to find the SecondCounter and FourthCounter signatures. Team
    /// managers supply ThirdCounter and SixthCounter, and a final LoadEntities pass appends all
    /// matching entities to what was found.
    /// </summary>
    private bool LoadFromClubs()
    {
        int pointer;
        Team team;
        MemoryScanner parseHandle = MemoryScanner.GetInstance();
        if (AppPaths.Settings.DebugMode)
        {
            debugLog.AppendLine(StringResolver.ResolveString(982739987));
        }
        Clubs = LoadList<Club>(context.GetProcessor().LinkSlot03, StringResolver.ResolveString(982739221), -1, true, false, parseHandle);

        if (AppPaths.Settings.DebugMode)
        {
            debugLog.AppendLine(StringResolver.ResolveString(982740010) + Clubs.Count);
        }
        if (Clubs != null && Clubs.Count > 0)
        {
            if (AppPaths.Settings.DebugMode)
            {
                debugLog.AppendLine(StringResolver.ResolveString(982739259));
            }
            // LinkSlot07 is seeded from the first team of the first club that has any, but only
            // when unset.
            if (context.GetProcessor().LinkSlot07.Address == 0)
            {
                team = Clubs.Find(club => { return club.Teams.Length > 0; }).Teams[0];
                if (team != null)
                {
                    context.GetProcessor().LinkSlot07.Address = ProcessMemory.ReadInt32(team.MemoryAddress);
                }
            }
            Teams = LoadList<Team>(context.GetProcessor().LinkSlot07, StringResolver.ResolveString(982739282), -1, true, false, parseHandle);
            if (AppPaths.Settings.DebugMode)
            {
                debugLog.AppendLine(StringResolver.ResolveString(982739294) + Clubs.Count);
            }
            // Without teams there are no rosters to search, so this path fails.
            if (Teams == null || Teams.Count == 0)
            {
                return false;
            }
            // Both counters are cleared so the group loop below can rediscover them.
            context.GetProcessor().SecondCounter = 0;
            context.GetProcessor().FourthCounter = 0;
            // Pairs each team with every raw player on its roster, drops null players, then groups
            // players by the first int at their person address. Each triple holds that value, the
            // group size and the group.
            IEnumerable<Pair<Team, Player>> searchResult =
                from teamItem in Teams
                from rawPlayer in teamItem.RawPlayers
                select new Pair<Team, Player>(teamItem, rawPlayer);
            searchResult =
                from pair in searchResult
                where pair.GetSecond() != null
                select pair;
            var searchResult2 =
                from pair in searchResult
                group pair.GetSecond() by ProcessMemory.ReadInt32(pair.GetSecond().PersonMemoryAddress)
                into grd
                select new Triple<int, int, IGrouping<int, Player>>(grd.Key, grd.Count(), grd);
            if (AppPaths.Settings.DebugMode)
            {
                debugLog.AppendLine(StringResolver.ResolveString(982740031) + searchResult2.Count() + StringResolver.ResolveString(982741127));
            }

            int staffCount = 0;
            PlayerStaff playerObject;
            // Only the first player of each group is examined, since every path ends in a break.
            // The first group whose player is valid fixes SecondCounter to the group's value and
            // adds one Player at that value minus TableOffset23. Any later group, while
            // FourthCounter is still 0, is tried as a PlayerStaff and sets FourthCounter if valid.
            foreach (Triple<int, int, IGrouping<int, Player>> result in searchResult2)
            {
                foreach (Player playerResult in result.GetThird())
                {
                    pointer = result.GetFirst();
                    ProcessMemory.ReadInt32(playerResult.MemoryAddress);
                    if ((context.GetProcessor().SecondCounter == 0 && playerResult.isValid()) || context.GetProcessor().SecondCounter == pointer)
                    {
                        if (staffCount > 0)
                        {
                            break;
                        }
                        context.GetProcessor().SecondCounter = pointer;
                        if (AppPaths.Settings.DebugMode && context.GetProcessor().SecondCounter == 0)
                        {
                            debugLog.AppendLine(StringResolver.ResolveString(982740064) + result.GetSecond());
                        }
                        Players.Add(new Player(pointer - OffsetTable4.TableOffset23));
                        // A positive occurrence count for the chosen value ends the inner loop;
                        // keys are unique, so later groups fall through to the FourthCounter test.
                        if ((staffCount = parseHandle.CountOffsets(pointer, 2)) > 0)
                        {
                            break;
                        }
                    }
                    else if (context.GetProcessor().FourthCounter == 0)
                    {
                        playerObject = new PlayerStaff(playerResult.MemoryAddress);
                        pointer = ProcessMemory.ReadInt32(playerObject.PersonMemoryAddress);
                        if (playerObject.isValid())
                        {
                            context.GetProcessor().FourthCounter = pointer;
                        }
                    }
                    break;
                }
            }
            // Staff and Gamers are emptied before the manager search; Players keeps the entry
            // added above.
            Staff.Clear();
            Gamers.Clear();
            // Stops once both ThirdCounter and SixthCounter are positive. Until then, each valid
            // manager overwrites ThirdCounter and is added to Staff. A manager that fails isValid
            // is tried as a Gamer at ConfigOffset01 below its address, and only while SixthCounter
            // is 0.
            foreach (Team jobSearch in Teams)
            {
                if (context.GetProcessor().ThirdCounter > 0 && context.GetProcessor().SixthCounter > 0)
                {
                    break;
                }
                int managerAddress = jobSearch.getManagerAddress();
                if (managerAddress > 0)
                {
                    Staff manager = new Staff(managerAddress);
                    if (manager.isValid())
                    {
                        context.GetProcessor().ThirdCounter = ProcessMemory.ReadInt32(manager.PersonMemoryAddress);
                        if (AppPaths.Settings.DebugMode && context.GetProcessor().ThirdCounter == 0)
                        {
                            debugLog.AppendLine(StringResolver.ResolveString(982740103));
                        }
                        Staff.Add(manager);
                    }
                    else
                    {
                        if (context.GetProcessor().SixthCounter != 0)
                        {
                            continue;
                        }
                        int gamerOffset = OffsetTable.ConfigOffset01;
                        managerAddress = managerAddress - gamerOffset;
                        Gamer gamer = new Gamer(managerAddress);
                        if (gamer.isValid())
                        {
                            context.GetProcessor().SixthCounter = ProcessMemory.ReadInt32(gamer.PersonMemoryAddress);
                            if (AppPaths.Settings.DebugMode)
                            {
                                debugLog.AppendLine(StringResolver.ResolveString(982740151));
                            }
                            Staff.Add(gamer);
                            Gamers.Add(gamer);
                        }
                    }
                }
            }
            if (AppPaths.Settings.DebugMode)
            {
                debugLog.AppendLine(StringResolver.ResolveString(982740181) + Staff.Count());
            }
            if (AppPaths.Settings.DebugMode)
            {
                debugLog.AppendLine(StringResolver.ResolveString(982740226));
            }
            // resetLists is false, so the scan appends to the players, staff and gamers found
            // above instead of replacing them.
            LoadEntities(context.GetProcessor().LinkSlot11, StringResolver.ResolveString(982738214), null, false, parseHandle, false);
            if (AppPaths.Settings.DebugMode)
            {
                debugLog.AppendLine(StringResolver.ResolveString(982740251) + Players.Count);
                debugLog.AppendLine(StringResolver.ResolveString(982740274) + Staff.Count);
                debugLog.AppendLine(StringResolver.ResolveString(982740303) + PlayerStaffs.Count);
                debugLog.AppendLine(StringResolver.ResolveString(982740330) + Gamers.Count);
            }
            // Success needs at least one player and one staff member; LoadWorker otherwise asks
            // for a retry.
            if (Players.Count > 0 && Staff.Count > 0)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// When FirstCounter is 0, it is taken from the first int at the person address of the agent of
    /// the first player who has one, and LoadAgents then rescans Agents with it.
    /// </summary>
    private void FindAgents()
    {
        if (context.GetProcessor().FirstCounter == 0)
        {
            Player player = Players.Find(candidate => { return candidate.AgentAddress > 0; });
            context.GetProcessor().FirstCounter = ProcessMemory.ReadInt32(player.Agent.PersonMemoryAddress);
        }
        if (context.GetProcessor().FirstCounter > 0)
        {
            LoadAgents(context.GetProcessor().LinkSlot11, null);
        }
    }
    /// <summary>
    /// Finds the user manager's signature. If no current gamer fails isValid (including when there
    /// are none), it checks each team manager and takes the first valid Gamer with a positive
    /// person value, then loads gamers. If that finds nothing, it tries scanner addresses one by
    /// one as Gamer positions until one is valid.
    /// </summary>
    private void FindUserManager()
    {
        if (Teams != null)
        {
            if (Gamers.Count(candidate => { return !candidate.isValid(); }) <= 0)
            {
                if (AppPaths.Settings.DebugMode)
                {
                    debugLog.AppendLine(StringResolver.ResolveString(982740352));
                }
                foreach (Team team in Teams)
                {
                    int managerAddress = team.getManagerAddress();
                    if (managerAddress != 0)
                    {
                        // Managers whose value equals ThirdCounter or FourthCounter are skipped,
                        // because LoadEntities already classifies those values as Staff or
                        // PlayerStaff.
                        int staffPointer = ProcessMemory.ReadInt32(managerAddress + VersionOffsets.teamOffset);
                        if (staffPointer == context.GetProcessor().ThirdCounter || staffPointer == context.GetProcessor().FourthCounter)
                        {
                            continue;
                        }
                        // The gamer candidate starts ConfigOffset01 below the manager address, the
                        // same offset LoadFromClubs uses.
                        Gamer gamer = new Gamer(managerAddress - OffsetTable.ConfigOffset01);
                        int correct = ProcessMemory.ReadInt32(gamer.PersonMemoryAddress);
                        if (gamer.isValid() && correct > 0)
                        {
                            if (AppPaths.Settings.DebugMode)
                            {
                                debugLog.AppendLine(StringResolver.ResolveString(982740375) + gamer.DisplayedName + StringResolver.ResolveString(982740389) + team.Club.Name + StringResolver.ResolveString(982735887));
                            }
                            context.GetProcessor().SixthCounter = correct;
                            break;
                        }
                    }
                }
            }
        }
        if (context.GetProcessor().SixthCounter != 0)
        {
            LoadGamers(context.GetProcessor().LinkSlot11, null);
            if (AppPaths.Settings.DebugMode)
            {
                if (Gamers.Count > 0)
                {
                    debugLog.AppendLine(Gamers.Count + StringResolver.ResolveString(982740417));
                }
                else
                {
                    debugLog.AppendLine(StringResolver.ResolveString(982740445));
                }
            }
        }
        else
        {
            if (AppPaths.Settings.DebugMode)
            {
                debugLog.AppendLine(StringResolver.ResolveString(982740477));
            }
            MemoryScanner parseHandle = MemoryScanner.GetInstance();
            // Fallback: each returned address is tried as a signature position with the Gamer
            // starting ConfigOffset14 below it, matching LoadEntities. The first valid one sets
            // SixthCounter from the int stored at that address.
            List<int> signatureList = parseHandle.GetOffsetsUpTo(6);
            foreach (int result in signatureList)
            {
                int signature = result - OffsetTable.ConfigOffset14;
                Gamer gamer = new Gamer(signature);
                if (gamer.isValid())
                {
                    int correct = ProcessMemory.ReadInt32(result);
                    context.GetProcessor().SixthCounter = correct;
                    break;
                }
            }
            if (context.GetProcessor().SixthCounter != 0)
            {
                if (AppPaths.Settings.DebugMode)
                {
                    debugLog.AppendLine(StringResolver.ResolveString(982740543));
                }
                LoadGamers(context.GetProcessor().LinkSlot11, null);
            }
            else if (AppPaths.Settings.DebugMode)
            {
                debugLog.AppendLine(StringResolver.ResolveString(982740602));
            }
        }
    }
    /// <summary>
    /// Rebuilds Continents from each nation's Continent when the list is null, or has at most one
    /// entry while Nations is non-null (&amp;&amp; binds before ||). Duplicates and unnamed
    /// continents are removed.
    /// </summary>
    private void BuildContinents()
    {
        if (Continents == null || Continents.Count <= 1 && Nations != null)
        {
            Continents = new List<Continent>();
            foreach (Nation nation in Nations)
            {
                Continent con = nation.Continent;
                if (con != null)
                {
                    Continents.Add(con);
                }
            }
            Continents = Continents.Distinct<Continent>(new BaseObjectComparer()).ToList();
            Continents.RemoveAll(continent => { return string.IsNullOrEmpty(continent.Name); });
        }
    }
    /// <summary>
    /// Repairs the entity lists after loading: it may rebuild nations from players, calls
    /// ResolveTeams, finds gamers when there are none but clubs exist, drops invalid gamers, and
    /// finds agents when none were loaded. Refresh and LoadWorker both call it after the entity
    /// scan.
    /// </summary>
    private void CompleteLists()
    {
        if (AppPaths.Settings.DebugMode)
        {
            debugLog.AppendLine(StringResolver.ResolveString(982740665));
        }

        // Nations are checked only when fewer than 100 were loaded.
        if (Nations.Count < 100)
        {
            Nation firstItem = Nations.Count <= 0 ? null : Nations.First();
            int nationAddress = 0;
            if (firstItem != null)
            {
                nationAddress = ProcessMemory.ReadInt32(firstItem.MemoryAddress);
            }

            // Players must be non-empty here; First throws on an empty list.
            Person playerNat = Players.First();
            int playerNation = 0;
            if (playerNat != null)
            {
                playerNation = ProcessMemory.ReadInt32(playerNat.Nation.MemoryAddress);
            }

            // A mismatch means the loaded nations do not share the players' nation value. For
            // example, a first nation reading 0x500 against a player reading 0x600 clears Nations
            // and rebuilds it from players' nations, then rebuilds continents. A player value of 0
            // keeps the list.
            if (playerNation != nationAddress && playerNation != 0)
            {
                Nations.Clear();
                foreach (Player player in Players)
                {
                    Nation playerNation2 = player.Nation;
                    if (playerNation2 != null)
                    {
                        Nations.Add(playerNation2);
                    }
                }

                Nations = Nations.Distinct<Nation>(new BaseObjectComparer()).ToList();
                Nations.RemoveAll(nation => { return string.IsNullOrEmpty(nation.Name); });
                BuildContinents();
            }
        }
        ResolveTeams();
        if (Gamers.Count == 0 && Clubs.Count > 0)
        {
            FindUserManager();
        }
        if (Gamers.Count > 0)
        {
            if (AppPaths.Settings.DebugMode)
            {
                debugLog.AppendLine(StringResolver.ResolveString(982740697) + Gamers.Count + StringResolver.ResolveString(982741127));
            }
            // Keeps only gamers that pass isValid; FindAll creates a new list object.
            Gamers = Gamers.FindAll(gamer => { return gamer.isValid(); });
            if (AppPaths.Settings.DebugMode)
            {
                debugLog.AppendLine(StringResolver.ResolveString(982740734) + Gamers.Count + StringResolver.ResolveString(982741127));
            }
        }

        // Agents are searched only when none exist and there is at least one player to take an
        // agent from.
        if (Agents.Count == 0 && Players.Count > 0)
        {
            FindAgents();
        }
        if (AppPaths.Settings.DebugMode)
        {
            debugLog.AppendLine(StringResolver.ResolveString(982740767));
        }
    }
    /// <summary>
    /// Compares the first int at the first team's address with the first int at the first player's
    /// team address. On a mismatch it rebuilds Teams from every player's team and every club's
    /// teams, then removes duplicates. An empty Teams gives 0 for that comparison, which forces a
    /// rebuild unless the player's value is also 0.
    /// </summary>
    private void ResolveTeams()
    {
        Team firstItem = Teams.Count <= 0 ? null : Teams.First();
        int clubAddress = 0;
        if (firstItem != null)
        {
            clubAddress = ProcessMemory.ReadInt32(firstItem.MemoryAddress);
        }

        // At least one player must have a positive TeamAddress; First throws otherwise.
        Player playerAddress = Players.First(candidate => { return candidate.TeamAddress > 0; });
        int teamAddress = ProcessMemory.ReadInt32(playerAddress.TeamAddress);
        if (clubAddress != teamAddress)
        {
            Teams.Clear();
            List<Player> playersWithTeam = Players.FindAll(candidate => { return candidate.TeamAddress > 0; });
            foreach (Player playerObject in playersWithTeam)
            {
                int teamAddress1 = playerObject.TeamAddress;
                if (teamAddress1 > 0)
                {
                    Team add = new Team(teamAddress1);
                    Teams.Add(add);
                }
            }
            List<Club> clubsWithTeams = Clubs.FindAll(candidate => { return candidate.NumberOfTeams > 0; });
            foreach (Club club in clubsWithTeams)
            {
                Team[] clubTeams = club.Teams;
                if (clubTeams != null && clubTeams.Length > 0)
                {
                    Teams.AddRange(clubTeams);
                }
            }
            Teams = Teams.Distinct<Team>(new BaseObjectComparer()).ToList();
        }
    }
    /// <summary>
    /// Creates a new empty list for every shared collection and a new SID map. Callers keep their
    /// old references, so they must reread these fields after a load.
    /// </summary>
    private void ResetLists()
    {
        Players = new List<Player>();
        PlayerAddressBySid = new Dictionary<int, int>();
        Officials = new List<Official>();
        Clubs = new List<Club>();
        Teams = new List<Team>();
        Stadiums = new List<Stadium>();
        Staff = new List<Staff>();
        Gamers = new List<Staff>();
        PlayerStaffs = new List<PlayerStaff>();
        Transfers = new List<TransferInfo>();
        TransferDates = new List<TransferDate>();
        Retirements = new List<Retire>();
        PlayerRatings = new List<PlayerRating>();
        Trainings = new List<Training>();
        Agents = new List<Agent>();
        Leagues = new List<League>();
        Nations = new List<Nation>();
        Continents = new List<Continent>();
        Cities = new List<City>();
        Languages = new List<Language>();
        Weathers = new List<Weather>();
        MediaSources = new List<MediaSource>();
        Injuries = new List<Injury>();
        Agreements = new List<Agreement>();
        LocalRegions = new List<LocalRegion>();
        Awards = new List<Award>();
        Currencies = new List<GameCurrency>();
    }
    /// <summary>
    /// Loads the secondary tables after LoadWorker: retirements, transfers and transfer dates (for
    /// slots whose RelativeOffset is not -1), currencies, stadiums, languages, cities, agreements,
    /// injuries, awards, media, weather and regions. It finishes with MergePlayers. Exceptions are
    /// logged and not rethrown, and IsLoading is reset in the finally block.
    /// </summary>
    internal void LoadAll(MemoryScanner scanner)
    {
        try
        {
            context.SetReady(true);
            if (context.IsBusy())
            {
                GameSession2.GetCachedObject();
            }
            Stopwatch safetyWatch = null;
            if (AppPaths.Settings.DebugMode)
            {
                safetyWatch = new Stopwatch();
                safetyWatch.Start();
                debugLog.AppendLine();
            }
            // Lets the processor restore its state from the scanner before the slots below are
            // read.
            context.GetProcessor().OnStateRestored(scanner);
            IsLoading = true;
            if (context.GetProcessor().LinkSlot17.RelativeOffset != -1)
            {
                Retirements = LoadList<Retire>(context.GetProcessor().LinkSlot17, StringResolver.ResolveString(982738228), -1, true, false, null);
            }
            if (context.GetProcessor().LinkSlot15.RelativeOffset != -1)
            {
                Transfers = LoadList<TransferInfo>(context.GetProcessor().LinkSlot15, StringResolver.ResolveString(982738246), -1, true, false, null);
            }
            if (context.GetProcessor().LinkSlot16.RelativeOffset != -1)
            {
                TransferDates = LoadList<TransferDate>(context.GetProcessor().LinkSlot16, StringResolver.ResolveString(982738274), -1, true, false, null);
            }
            // Trainings is reset to an empty list here and is not loaded from memory.
            Trainings = new List<Training>();
            Currencies = LoadList<GameCurrency>(context.GetProcessor().LinkSlot29, StringResolver.ResolveString(982740804), -1, true, false, scanner);
            Stadiums = LoadList<Stadium>(context.GetProcessor().LinkSlot06, StringResolver.ResolveString(982740821), -1, true, false, scanner);
            Languages = LoadList<Language>(context.GetProcessor().LinkSlot18, StringResolver.ResolveString(982740836), -1, true, false, scanner);
            Cities = LoadList<City>(context.GetProcessor().LinkSlot02, StringResolver.ResolveString(982738018), -1, true, false, scanner);
            Agreements = LoadList<Agreement>(context.GetProcessor().LinkSlot25, StringResolver.ResolveString(982740852), -1, true, false, scanner);
            // When the agreements slot gives nothing, agreements are collected from every nation's
            // agreement list, duplicates are removed and unnamed entries are dropped.
            if (Agreements == null || Agreements.Count == 0)
            {
                Agreements = new List<Agreement>();
                foreach (Nation nation in Nations)
                {
                    List<AgreementInfo> nationAgreements = nation.Agreements;
                    if (nationAgreements != null && nationAgreements.Count > 0)
                    {
                        foreach (AgreementInfo thisAgree in nationAgreements)
                        {
                            Agreements.Add(thisAgree.Agreement);
                        }
                    }
                }
                Agreements = Agreements.Distinct<Agreement>(new BaseObjectComparer()).ToList();
                Agreements.RemoveAll(agreement => { return string.IsNullOrEmpty(agreement.Name); });
            }
            // An unset injury slot is seeded from the first injured player with a PlayerInjury,
            // using the first int at that injury's address.
            if (context.GetProcessor().LinkSlot22.Address == 0)
            {
                if (Players != null && Players.Count > 0)
                {
                    Player injuredPlayer = Players.Find(w => { return w.IsInjured && w.PlayerInjury != null; });
                    if (injuredPlayer != null)
                    {
                        PlayerInjury playerInjury = injuredPlayer.PlayerInjury;
                        if (playerInjury != null)
                        {
                            int injuryPointer = ProcessMemory.ReadInt32(playerInjury.Injury.MemoryAddress);
                            context.GetProcessor().LinkSlot22.Address = injuryPointer;
                        }
                    }
                }
            }
            Injuries = LoadList<Injury>(context.GetProcessor().LinkSlot22, StringResolver.ResolveString(982740869), -1, true, false, scanner);
            Awards = LoadList<Award>(context.GetProcessor().LinkSlot26, StringResolver.ResolveString(982740884), -1, true, false, scanner);
            MediaSources = LoadList<MediaSource>(context.GetProcessor().LinkSlot21, StringResolver.ResolveString(982740897), -1, true, false, scanner);
            Weathers = LoadList<Weather>(context.GetProcessor().LinkSlot20, StringResolver.ResolveString(982740917), -1, true, false, scanner);
            LocalRegions = LoadList<LocalRegion>(context.GetProcessor().LinkSlot23, StringResolver.ResolveString(982740931), -1, true, false, scanner);
            // Adds team rosters and agent clients to Players again and removes duplicates, so
            // players reachable only through teams appear after this load.
            MergePlayers();
            if (AppPaths.Settings.DebugMode)
            {
                safetyWatch.Stop();
                debugLog.AppendLine(StringResolver.ResolveString(982740951) + safetyWatch.Elapsed + StringResolver.ResolveString(982739613) + Environment.NewLine + this.ToString());
            }
        }
        catch (Exception e)
        {
            ErrorLogger.createErrorLog(e, StringResolver.ResolveString(982716425));
        }
        finally
        {
            IsLoading = false;
            if (AppPaths.Settings.DebugMode)
            {
                ErrorLogger.createDiagnosticsLog(debugLog);
                debugLog.Clear();
            }
        }
    }
    /// <summary>
    /// Shared by all loads and created only in LoadWorker, which writes it to the diagnostics log
    /// and clears it when each load finishes.
    /// </summary>
    internal static StringBuilder debugLog = null;
    /// <summary>
    /// Builds one line per shared collection with its count, or a resolved placeholder when that
    /// collection is null. LoadWorker and LoadAll append this text to their debug summaries.
    /// </summary>
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine(StringResolver.ResolveString(982716449) + (PlayerAddressBySid != null ? string.Empty + PlayerAddressBySid.Count.ToString() : StringResolver.ResolveString(982716474)));
        sb.AppendLine(StringResolver.ResolveString(982716485) + (Players != null ? string.Empty + Players.Count.ToString() : StringResolver.ResolveString(982716474)));
        sb.AppendLine(StringResolver.ResolveString(982716510) + (PlayerStaffs != null ? string.Empty + PlayerStaffs.Count.ToString() : StringResolver.ResolveString(982716474)));
        sb.AppendLine(StringResolver.ResolveString(982716535) + (Staff != null ? string.Empty + Staff.Count.ToString() : StringResolver.ResolveString(982716474)));
        sb.AppendLine(StringResolver.ResolveString(982716560) + (Gamers != null ? string.Empty + Gamers.Count.ToString() : StringResolver.ResolveString(982716474)));
        sb.AppendLine(StringResolver.ResolveString(982716585) + (Officials != null ? string.Empty + Officials.Count.ToString() : StringResolver.ResolveString(982716474)));
        sb.AppendLine(StringResolver.ResolveString(982716610) + (Agents != null ? string.Empty + Agents.Count.ToString() : StringResolver.ResolveString(982716474)));
        sb.AppendLine(StringResolver.ResolveString(982716635) + (Nations != null ? string.Empty + Nations.Count.ToString() : StringResolver.ResolveString(982716474)));
        sb.AppendLine(StringResolver.ResolveString(982716660) + (Clubs != null ? string.Empty + Clubs.Count.ToString() : StringResolver.ResolveString(982716474)));
        sb.AppendLine(StringResolver.ResolveString(982716685) + (Teams != null ? string.Empty + Teams.Count.ToString() : StringResolver.ResolveString(982716474)));
        sb.AppendLine(StringResolver.ResolveString(982716710) + (Stadiums != null ? string.Empty + Stadiums.Count.ToString() : StringResolver.ResolveString(982716474)));
        sb.AppendLine(StringResolver.ResolveString(982716735) + (Transfers != null ? string.Empty + Transfers.Count.ToString() : StringResolver.ResolveString(982716474)));
        sb.AppendLine(StringResolver.ResolveString(982716760) + (TransferDates != null ? string.Empty + TransferDates.Count.ToString() : StringResolver.ResolveString(982716474)));
        sb.AppendLine(StringResolver.ResolveString(982716785) + (Retirements != null ? string.Empty + Retirements.Count.ToString() : StringResolver.ResolveString(982716474)));
        sb.AppendLine(StringResolver.ResolveString(982716810) + (Trainings != null ? string.Empty + Trainings.Count.ToString() : StringResolver.ResolveString(982716474)));
        sb.AppendLine(StringResolver.ResolveString(982716835) + (Awards != null ? string.Empty + Awards.Count.ToString() : StringResolver.ResolveString(982716474)));
        sb.AppendLine(StringResolver.ResolveString(982716860) + (Leagues != null ? string.Empty + Leagues.Count.ToString() : StringResolver.ResolveString(982716474)));
        sb.AppendLine(StringResolver.ResolveString(982716885) + (Continents != null ? string.Empty + Continents.Count.ToString() : StringResolver.ResolveString(982716474)));
        sb.AppendLine(StringResolver.ResolveString(982716910) + (Cities != null ? string.Empty + Cities.Count.ToString() : StringResolver.ResolveString(982716474)));
        sb.AppendLine(StringResolver.ResolveString(982716935) + (Languages != null ? string.Empty + Languages.Count.ToString() : StringResolver.ResolveString(982716474)));
        sb.AppendLine(StringResolver.ResolveString(982716960) + (Weathers != null ? string.Empty + Weathers.Count.ToString() : StringResolver.ResolveString(982716474)));
        sb.AppendLine(StringResolver.ResolveString(982716985) + (MediaSources != null ? string.Empty + MediaSources.Count.ToString() : StringResolver.ResolveString(982716474)));
        sb.AppendLine(StringResolver.ResolveString(982717010) + (Injuries != null ? string.Empty + Injuries.Count.ToString() : StringResolver.ResolveString(982716474)));
        sb.AppendLine(StringResolver.ResolveString(982717035) + (Agreements != null ? string.Empty + Agreements.Count.ToString() : StringResolver.ResolveString(982716474)));
        sb.AppendLine(StringResolver.ResolveString(982717060) + (LocalRegions != null ? string.Empty + LocalRegions.Count.ToString() : StringResolver.ResolveString(982716474)));
        sb.AppendLine(StringResolver.ResolveString(982716985) + (MediaSources != null ? string.Empty + MediaSources.Count.ToString() : StringResolver.ResolveString(982716474)));
        return sb.ToString();
    }
}
