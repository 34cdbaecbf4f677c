/*
 * Locates the game, either as a running process or as a file, and picks a handler that recognizes
 * its version. Attach sends file mode to AttachToFile. In live mode it finds the process by name,
 * then by window title, publishes a new GameProcess through ProcessMemory.CurrentProcess and reads
 * its version string. Candidate GameContext types from the calling assembly are then created by
 * reflection and asked to MatchVersion. The first one that also passes its readiness checks
 * becomes the active handler, and otherwise an error listing every candidate is thrown. loadStatus
 * records the progress, and GetLoadResult folds both attached states into Success.
 */
using ZalsaTia.ProcessFunctions;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.IO;
using ZalsaTia.Exceptions;
using MonoMac.Foundation;

internal sealed class GameLocator
{
    /// <summary>
    /// Starts at NotRunning and moves to Attaching once a target is found. It ends as Attached,
    /// AttachedWithGenerator, VersionNotReady or AccessDenied, or stays Attaching when an exception
    /// escapes.
    /// </summary>
    private GameLoadResult loadStatus;
    /// <summary>
    /// Set only through SetActiveHandler; neither attach path clears it before searching.
    /// </summary>
    private GameContext activeHandler;

    public GameLocator()
    {
        this.loadStatus = GameLoadResult.NotRunning;
    }

    internal GameContext GetActiveHandler()
    {
        return this.activeHandler;
    }
    private void SetActiveHandler(GameContext handler)
    {
        this.activeHandler = handler;
    }
    public GameLoadResult GetLoadStatus()
    {
        return this.loadStatus;
    }
    /// <summary>
    /// An attach that ends with a handler, matched or generator, is a successful load.
    /// </summary>
    public GameLoadResult GetLoadResult()
    {
        if (this.loadStatus == GameLoadResult.Attached || this.loadStatus == GameLoadResult.AttachedWithGenerator)
        {
            return GameLoadResult.Success;
        }
        return this.loadStatus;
    }
    /// <summary>
    /// Returns the active handler whichever way it was set, so a generator passed to Attach and a
    /// matched context come back the same way.
    /// </summary>
    internal GameContext GetGenerator()
    {
        return this.GetActiveHandler();
    }
    /// <summary>
    /// When the file does not exist no state changes, and the previous loadStatus is returned as it
    /// was.
    /// </summary>
    private GameLoadResult AttachToFile(string filePath)
    {
        GameProcess gameProcess;
        gameProcess = new GameProcess();
        if (File.Exists(filePath))
        {
            this.loadStatus = GameLoadResult.Attaching;
            try
            {
                gameProcess.Pointer = new IntPtr(0x12345);
                gameProcess.EndPoint = 0x54321;
                gameProcess.Process = null;
                gameProcess.accessMethod = ValidationMode.FromFile;
                // Closes the previous process's file stream before CurrentProcess is replaced, so
                // the old handle is not left open.
                if (ProcessMemory.CurrentProcess != null)
                {
                    if (ProcessMemory.CurrentProcess.fileStream != null)
                    {
                        ProcessMemory.CurrentProcess.fileStream.Close();
                    }
                }
                // FileShare.Read lets other readers open the file at the same time but blocks
                // writers.
                gameProcess.fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                ProcessMemory.CurrentProcess = gameProcess;
                gameProcess.VersionDescription = StringResolver.ResolveString(982717085);
                gameProcess.FileName = filePath;
                StringBuilder summary = new StringBuilder();
                // Types are searched in the assembly that called this method. IsGameContextType
                // keeps interfaces and abstract types, so the loop filters interfaces itself.
                var contextTypes = Assembly.GetCallingAssembly().GetTypes()
                    .Where(IsGameContextType)
                    .ToList();
                foreach (var contextType in contextTypes)
                {
                    if (contextType.IsInterface)
                    {
                        continue;
                    }
                    try
                    {
                        GameContext context;
                        context = (GameContext) Activator.CreateInstance(contextType);
                        // Each constructed context adds its name to the summary before the
                        // priority filter. The summary therefore lists file-based and
                        // process-based contexts alike.
                        summary.AppendLine(context.GetDisplayName());
                        if (context.GetPriority() != ScanMode.FileBased)
                        {
                            continue;
                        }
                        if (context.MatchVersion(gameProcess, ValidationMode.FromFile))
                        {
                            this.SetActiveHandler(context);
                            break;
                        }
                    }
                    catch (Exception exception)
                    {
                        // A failing constructor or match shows the message and moves on to the
                        // next type.
                        FMRTE_MacOS.MessageBox.Show(exception.Message);
                    }
                }
                // After the loop the active handler is replaced by a new DefaultHandler, so a
                // handler matched above does not stay active on this path.
                this.SetActiveHandler(new DefaultHandler());
                if (this.GetActiveHandler() == null)
                {
                    string message;
                    message = StringResolver.ResolveString(982717103) +
                              Assembly.GetExecutingAssembly().GetName().Version + StringResolver.ResolveString(982717117) +
                              gameProcess.VersionDescription + StringResolver.ResolveString(982717161) + Environment.NewLine + Environment.NewLine +
                              StringResolver.ResolveString(982717207) + Environment.NewLine + summary;
                    throw new FMRTE_Exception(message, ErrorCode.GameError);
                }
                this.loadStatus = GameLoadResult.Attached;
            }
            catch (Win32Exception accessException)
            {
                ErrorLogger.createErrorLog(accessException);
                this.loadStatus = GameLoadResult.AccessDenied;
            }
        }
        return this.loadStatus;
    }
    /// <summary>
    /// With a generator, that generator becomes the handler without any version matching. Without
    /// one, each candidate type is tried in turn.
    /// </summary>
    internal GameLoadResult Attach(ValidationMode mode, string filePath, PlayerGeneratorBase generator)
    {
        if (mode == ValidationMode.FromFile)
        {
            return this.AttachToFile(filePath);
        }
        GameProcess gameProcess = new GameProcess();
        // The new GameProcess is published before any process is found, so even a failed search
        // replaces CurrentProcess.
        ProcessMemory.CurrentProcess = gameProcess;
        Process gameSystemProcess = null;
        var processes = Process.GetProcessesByName(StringResolver.ResolveString(982729912));
        if (processes.Length > 0)
        {
            if (processes.Length > 0)
            {
                // When several processes share the name, the first one returned is used.
                gameSystemProcess = processes[0];
            }
        }
        else
        {
            // Fallback search: the first process whose main window title equals the resolved
            // string, ignoring case under the current culture.
            foreach (Process candidate in Process.GetProcesses())
            {
                if (candidate.MainWindowTitle.Equals(StringResolver.ResolveString(982717234), StringComparison.CurrentCultureIgnoreCase))
                {
                    gameSystemProcess = candidate;
                    break;
                }
            }
        }
        if (gameSystemProcess != null)
        {
            NativeMemory.OpenProcess(new IntPtr(gameSystemProcess.Id));
            this.loadStatus = GameLoadResult.Attaching;
            // This check throws before any handler is tried, which leaves status at Attaching.
            if ((gameSystemProcess.MainWindowTitle.Contains(StringResolver.ResolveString(982717262))) || (gameSystemProcess.MainWindowTitle.Contains(StringResolver.ResolveString(982717273))))
            {
                throw new FMRTE_Exception(StringResolver.ResolveString(982717284), ErrorCode.GameError);
            }
            try
            {
                // When Handle is zero nothing more happens, and Attaching is returned.
                if (gameSystemProcess.Handle != IntPtr.Zero)
                {
                    gameProcess.accessMethod = ValidationMode.Live;
                    gameProcess.fileStream = null;
                    gameProcess.EndPoint = 0x7fffffff;
                    gameProcess.Process = gameSystemProcess;
                    ProcessMemory.CurrentProcess = gameProcess;
                    try
                    {
                        // The version comes from the native process name with three resolved
                        // substrings removed. If any step throws, the main module's product
                        // version is used instead.
                        IntPtr versionHandle = NativeMemory.GetProcessName(new IntPtr(gameSystemProcess.Id));
                        NSString versionString = new NSString(versionHandle);
                        string version = (string) versionString;
                        version = version.Replace(StringResolver.ResolveString(982717234), string.Empty).Replace(StringResolver.ResolveString(982729291), string.Empty).Replace(StringResolver.ResolveString(982717477), string.Empty);
                        gameProcess.VersionDescription = version;
                    }
                    catch (Exception)
                    {
                        gameProcess.VersionDescription = gameProcess.Process.MainModule.FileVersionInfo.ProductVersion;
                    }
                    gameProcess.FileName = gameSystemProcess.MainModule.FileVersionInfo.FileName;
                    // Handlers read memory relative to BaseAddress; for example, VersionProfile
                    // reads the player count at BaseAddress + SeventhCounter.
                    gameProcess.BaseAddress = 0x1000 + (int) gameSystemProcess.MainModule.BaseAddress;
                    StringBuilder summary = new StringBuilder();
                    if (generator != null)
                    {
                        this.SetActiveHandler(generator);
                        // The session source is set before Execute runs, so the generator runs
                        // against the session already pointing at it.
                        GameSession2.GetInstance().SetSource(this.GetActiveHandler());
                        generator.Execute();
                    }
                    else
                    {
                        var contextTypes = Assembly.GetCallingAssembly().GetTypes().Where(@in => typeof(GameContext).IsAssignableFrom(@in)).ToList<Type>();
                        foreach (var contextType in contextTypes)
                        {
                            if (contextType.IsInterface)
                            {
                                continue;
                            }
                            // Types whose name contains the resolved string are skipped before
                            // construction.
                            if (contextType.Name.Contains(StringResolver.ResolveString(982717485)))
                            {
                                continue;
                            }
                            try
                            {
                                if (contextType.IsAbstract)
                                {
                                    continue;
                                }
                                // Only this exact base type is skipped; generators normally arrive
                                // through the generator parameter.
                                if (contextType == typeof(PlayerGeneratorBase))
                                {
                                    continue;
                                }
                                GameContext context = (GameContext) Activator.CreateInstance(contextType);
                                // Only process-based contexts take part here, the mirror of the
                                // file-based filter in AttachToFile.
                                if (context.GetPriority() != ScanMode.ProcessBased)
                                {
                                    continue;
                                }
                                if (!string.IsNullOrEmpty(context.GetDisplayName()))
                                {
                                    summary.AppendLine(context.GetDisplayName());
                                }
                                // Each version name is split at its first 'f'. The text before it
                                // in the first name becomes the product name, and the text after
                                // it in each name is a build, joined with a resolved separator.
                                // For example, names "Af1" and "Af2" give product "A" and builds
                                // "1", separator, "2". A name without 'f' makes Substring throw,
                                // and the per-type catch shows that message.
                                if ((context.GetVersionNames() != null) && (context.GetVersionNames().Count > 0))
                                {
                                    string productName = string.Empty;
                                    string builds = string.Empty;
                                    foreach (string versionName in context.GetVersionNames())
                                    {
                                        if (string.IsNullOrEmpty(productName))
                                        {
                                            productName = versionName.Substring(0, versionName.IndexOf('f'));
                                        }
                                        if (string.IsNullOrEmpty(builds))
                                        {
                                            builds = versionName.Substring(versionName.IndexOf('f') + 1);
                                        }
                                        else
                                        {
                                            builds = builds + StringResolver.ResolveString(982729702) + versionName.Substring(versionName.IndexOf('f') + 1);
                                        }
                                    }
                                    summary.AppendLine(productName + StringResolver.ResolveString(982729299) + builds + StringResolver.ResolveString(982741127));
                                }
                                // A version match alone is not enough: the build date must be
                                // plausible and players must be loaded. Otherwise status becomes
                                // VersionNotReady and the search goes on, so a later type can
                                // still be chosen.
                                if (context.MatchVersion(gameProcess, ValidationMode.Live))
                                {
                                    if (context.HasValidBuildDate() && context.HasLoadedPlayers())
                                    {
                                        this.SetActiveHandler(context);
                                        break;
                                    }
                                    this.loadStatus = GameLoadResult.VersionNotReady;
                                }
                            }
                            catch (Exception exception)
                            {
                                FMRTE_MacOS.MessageBox.Show(exception.Message);
                            }
                        }
                    }
                    // Both error variants list every candidate summary. Each replaces 'f' with a
                    // space in the version, matching how VersionProfile builds its display name.
                    if (this.GetActiveHandler() == null)
                    {
                        string message;
                        if (this.loadStatus == GameLoadResult.VersionNotReady)
                        {
                            message = StringResolver.ResolveString(982717499) + gameProcess.VersionDescription.Replace('f', ' ') +
                                      StringResolver.ResolveString(982717545) + Environment.NewLine + Environment.NewLine +
                                      StringResolver.ResolveString(982717606) + Environment.NewLine + Environment.NewLine +
                                      StringResolver.ResolveString(982717207) + Environment.NewLine + summary;
                            throw new FMRTE_Exception(message, ErrorCode.GameError);
                        }
                        else
                        {
                            message = StringResolver.ResolveString(982717713) +
                                      gameProcess.VersionDescription.Replace('f', ' ') +
                                      StringResolver.ResolveString(982717762) + Environment.NewLine +
                                      Environment.NewLine + StringResolver.ResolveString(982717207) +
                                      Environment.NewLine + summary;
                            throw new FMRTE_Exception(message, ErrorCode.GameError);
                        }
                    }
                    if (generator == null)
                    {
                        this.loadStatus = GameLoadResult.Attached;
                    }
                    else
                    {
                        this.loadStatus = GameLoadResult.AttachedWithGenerator;
                    }
                }
            }
            catch (Win32Exception accessException)
            {
                ErrorLogger.createErrorLog(accessException);
                this.loadStatus = GameLoadResult.AccessDenied;
            }
        }
        else
        {
            // Status is set to NotRunning before throwing, so GetLoadStatus reflects the failed
            // search.
            this.loadStatus = GameLoadResult.NotRunning;
            throw new FMRTE_Exception(StringResolver.ResolveString(982717771), ErrorCode.GameError);
        }
        return this.loadStatus;
    }
    /// <summary>
    /// Returns an empty string when nothing is wrong. It returns one message when the tracker has
    /// no signature and another when the signature differs from a non-empty expected one. A null or
    /// empty expected signature skips the comparison, and any exception's message is returned
    /// instead of thrown.
    /// </summary>
    public string CheckVersionMismatch(string path, string expectedSignature)
    {
        string result = string.Empty;
        try
        {
            IChangeTracker tracker = null;
            bool opened = tracker.TryOpen(path);
            if (string.IsNullOrEmpty(tracker.GetSignature()))
            {
                result = StringResolver.ResolveString(982717870);
            }
            else if (!(string.IsNullOrEmpty(expectedSignature) || expectedSignature.Equals(tracker.GetSignature())))
            {
                result = StringResolver.ResolveString(982717914);
            }
            // The tracker is closed only when TryOpen reported that it opened it.
            if (opened)
            {
                tracker.SetOpen(false);
            }
        }
        catch (Exception exception)
        {
            result = exception.Message;
        }
        return result;
    }
    /// <summary>
    /// Also true for GameContext itself and for interfaces and abstract subtypes. Callers filter
    /// these out, or hit the per-type catch when CreateInstance fails.
    /// </summary>
    private static bool IsGameContextType(System.Type type)
    {
        return typeof(GameContext).IsAssignableFrom(type);
    }
}
