/*
 * Keeps one process-wide session that finds the running game, stores the matching GameContext as
 * its source and then starts the DataLoader. The static readers reach that source through
 * GetInstance and read values from process memory, returning fallback values if anything fails,
 * including when Load has not yet set a source. A lazily built MemoryObjectPoller is shared
 * statically and is stopped by ResetInstance or ReleaseCache.
 */
using System;
using ZalsaTia.Exceptions;
using ZalsaTia.GameObjects;

internal sealed class GameSession2
{
    private ValidationMode version;

    private GameContext source;

    public GameLocator loader = null;

    public bool isRunning = false;

    private static MemoryObjectPoller cachedPoller = null;

    private static GameSession2 instance = null;

    public GameSession2()
    {
    }

    public ValidationMode GetVersion()
    {
        return this.version;
    }

    public void SetVersion(
        ValidationMode a)
    {
        this.version = a;
    }

    public GameContext GetSource()
    {
        return this.source;
    }

    public void SetSource(
        GameContext a)
    {
        this.source = a;
    }

    public static DateTime GetGameDate()
    {
        try
        {
            GameContext a = GetInstance().GetSource();
            DateTime b = ProcessMemory.ReadDate(ProcessMemory.CurrentProcess.BaseAddress + a.GetProcessor().LinkSlot12.RelativeOffset);
            return b;
        }
        catch
        {
            // Year 1900 falls outside the 2009 to 2199 window that HasValidBuildDate accepts, so
            // callers can tell this fallback from a real date.
            return new DateTime(1900, 1, 1);
        }
    }

    internal static BaseObject GetCachedObject()
    {
        if (GameSession2.cachedPoller == null)
        {
            // The poller keeps whatever source was set when it was first built; only ResetInstance
            // clears the field so that a later call builds a new one.
            cachedPoller = new MemoryObjectPoller(GetInstance().GetSource());
        }

        return cachedPoller.GetCachedObject();
    }

    public static int GetBaseYear()
    {
        try
        {
            GameContext a = GetInstance().GetSource();
            // This is the value HasLoadedPlayers checks; any failure returns -1.
            return ProcessMemory.ReadInt32(ProcessMemory.CurrentProcess.BaseAddress + a.GetProcessor().SeventhCounter);
        }
        catch
        {
            return -1;
        }
    }

    public static string GetBlankText()
    {
        string a = string.Empty;
        return a;
    }

    public static GameSession2 GetInstance()
    {
        if (GameSession2.instance == null)
        {
            instance = new GameSession2();
        }

        return instance;
    }

    public static GameSession2 ResetInstance()
    {
        GameSession2.instance = null;
        if (cachedPoller != null)
        {
            cachedPoller.StopWorker();
        }

        cachedPoller = null;
        return GetInstance();
    }

    public static void ReleaseCache()
    {
        // Unlike ResetInstance, this keeps the field set, so GetCachedObject goes on returning the
        // same poller.
        if (cachedPoller != null)
        {
            cachedPoller.StopWorker();
        }
    }

    private GameLoadResult LocateGame(
        ValidationMode a,
        string b,
        PlayerGeneratorBase c)
    {
        // The source is cleared first, so it stays null unless StartSession runs after a
        // successful result.
        SetSource(null);
        if (loader == null)
        {
            // The locator is created and attached only on the first call; later calls ignore the
            // new arguments and return the existing locator's result.
            loader = new GameLocator();
            loader.Attach(a, b, c);
        }

        return loader.GetLoadResult();
    }

    private void StartSession()
    {
        SetSource(loader.GetActiveHandler());
        DataLoader.GetInstance().Start();
        isRunning = true;
    }

    public void Load(
        ValidationMode a,
        string b,
        PlayerGeneratorBase c)
    {
        try
        {
            SetVersion(a);
            if (LocateGame(a, b, c) == GameLoadResult.Success)
            {
                StartSession();
            }
        }
        catch (ErrorCodeException e1)
        {
            throw e1;
        }
        catch (FMRTE_Exception e)
        {
            throw e;
        }
        catch (Exception e2)
        {
            // Any other exception is logged and swallowed, so the source stays null, isRunning
            // stays false and the caller sees a normal return.
            ErrorLogger.createErrorLog(e2);
            return;
        }
    }

    public void SetPaused(
        bool a)
    {
        DataLoader.GetInstance().Refresh(a);
    }
}
