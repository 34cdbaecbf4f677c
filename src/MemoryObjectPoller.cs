using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ZalsaTia.GameObjects;

/// <summary>
/// Finds the object the game currently shows. It scans for blocks tied to the LinkSlot13 high
/// address, picks the block whose pointed-to counters match, then maps the value found there to a
/// loaded object. The worker runs either one pass per request or in a loop every 800 ms.
/// </summary>
internal sealed class MemoryObjectPoller
{
    private MemoryScanner scanner = null;

    private GameContext context = null;

    private bool isScanning = false;

    private Thread workerThread = null;

    private List<int> addresses = null;

    private BaseObject currentObject = null;

    private ManualResetEvent scanDone = null;

    private int lastValue = 0;

    private bool needsRescan = true;

    private bool runInBackground = false;

    private Dictionary<int, int> snapshot = new Dictionary<int, int>();

    private DateTime snapshotTime = DateTime.MinValue;

    private List<NativeMemory.RegionRecord> savedBlocks = null;

    /// <summary>
    /// Every field stays null unless the context reports IsPaused. GetCachedObject makes the same
    /// check and returns null before touching any of them.
    /// </summary>
    internal MemoryObjectPoller(GameContext a)
    {
        this.context = a;

        if (a.IsPaused())
        {
            this.addresses = new List<int>();

            this.savedBlocks = null;

            this.scanner = new MemoryScanner();

            this.scanner.SetTracing(false);

            this.scanner.SetCapturing(false);

            if (AppPaths.Settings.RunCurrentScreenInBackground)
            {
                this.StartWorker(true);
            }
        }
    }

    /// <summary>
    /// Returns null while the context is not paused. The first call with no worker starts a single
    /// pass. A running pass is waited on for at most one second, and after a timeout the previous
    /// object (possibly null) is returned.
    /// </summary>
    internal BaseObject GetCachedObject()
    {
        if (this.context == null || this.context.IsPaused() == false)
        {
            return null;
        }

        if (this.workerThread != null)
        {
            if (this.isScanning == false)
            {
                return this.currentObject;
            }
            else
            {
                this.scanDone.WaitOne(1000);

                return this.currentObject;
            }
        }
        else
        {
            this.StartWorker(false);

            this.scanDone.WaitOne(1000);

            return this.currentObject; 
        }
    }

    /// <summary>
    /// a = true keeps WorkerLoop running until StopWorker, and false runs one pass. Each start
    /// installs a new unsignalled event, so WaitOne blocks until this worker completes a pass.
    /// </summary>
    private void StartWorker(bool a)
    {
        this.scanDone = new ManualResetEvent(false);

        this.runInBackground = a;

        this.workerThread = new Thread(this.WorkerLoop);

        this.workerThread.Priority = ThreadPriority.Highest;

        this.workerThread.Start();
    }

    /// <summary>
    /// scanDone.Set must stay after currentObject is assigned, otherwise a waiter can read the
    /// previous object. An exception ends the loop, and the finally clears workerThread so the next
    /// request starts a new worker.
    /// </summary>
    private void WorkerLoop(object a)
    {
        try
        {
            do
            {
                this.isScanning = true;

                this.scanDone.Reset();

                this.CheckForChanges();

                if (this.needsRescan)
                {
                    // savedBlocks narrows the scan to previously found blocks. It is dropped when
                    // a scan finds nothing, so the next scan runs without it.
                    int addr = this.context.Offsets.LinkSlot13.GetHighAddress();

                    this.addresses = this.scanner.ScanForBlocks(addr,false, this.savedBlocks);

                    // Duplicates are removed so each block is sampled once by the snapshot and by
                    // UpdateMainAddress.
                    this.addresses = this.addresses.Distinct().ToList();

                    if (this.addresses.Count > 0 && this.savedBlocks == null)
                    {
                        this.savedBlocks = this.scanner.FindBlocks(this.addresses);
                    }
                    else if(this.addresses.Count == 0)
                    {
                        this.savedBlocks = null;
                    }

                    this.needsRescan = false;

                    // The snapshot is retaken only after a rescan, so later passes compare against
                    // these addresses.
                    this.TakeSnapshot();
                }

                this.UpdateMainAddress();

                this.currentObject = this.ResolveCurrentObject();

                this.isScanning = false;

                this.scanDone.Set();

                if (this.runInBackground == true)
                {
                    Thread.Sleep(800);
                }
            }
            while (this.runInBackground == true);
        }
        catch (Exception e)
        {
            ErrorLogger.createErrorLog(e);
        }
        finally
        {
            this.workerThread = null;
        }
    }

    /// <summary>
    /// Records the first four 32-bit words (16 bytes) of every block, keyed by address. Example: a
    /// block at 0x1000 adds keys 0x1000, 0x1004, 0x1008 and 0x100C. Where blocks overlap, the first
    /// value read is kept.
    /// </summary>
    private void TakeSnapshot()
    {
        this.snapshot.Clear();

        if (this.addresses != null && this.addresses.Count > 0)
        {
            int i, addr, val;

            foreach (int num in this.addresses)
            {
                for (i = 0; i <= 3; i++)
                {
                    addr = num + 4 * i;

                    val = ProcessMemory.ReadInt32(addr);

                    if (!this.snapshot.ContainsKey(addr))
                    {
                        this.snapshot.Add(addr, val);
                    }
                }
            }
        }

        this.snapshotTime = DateTime.Now;
    }

    /// <summary>
    /// Sets needsRescan when the list is empty, when a sampled word changed or is missing from the
    /// snapshot, or when the snapshot has aged. The break leaves only the inner loop, so the outer
    /// loop keeps reading after the flag is set.
    /// </summary>
    private void CheckForChanges()
    {
        if (this.addresses != null && this.addresses.Count > 0)
        {
            int i, addr, val, val2;

            foreach (int num in this.addresses)
            {
                for (i = 0; i <= 3; i++)
                {
                    addr = num + 4 * i;

                    val = ProcessMemory.ReadInt32(addr);

                    val2 = 0;

                    if (this.snapshot.TryGetValue(addr,out val2))
                    {
                        if (val2 != val)
                        {
                            this.needsRescan = true;

                            break;
                        }
                    }
                    else
                    {
                        this.needsRescan = true;

                        break;
                    }
                }
            }
        }
        else
        {
            this.needsRescan = true;
        }

        if (this.needsRescan == false)
        {
            // MinValue means no snapshot has been taken yet.
            if (this.snapshotTime == DateTime.MinValue || DateTime.Now.Subtract(this.snapshotTime).Seconds > 10)
            {
                this.needsRescan = true;
            }
        }
    }

    /// <summary>
    /// For each block, follows the pointers at +4 and +8. A target whose int at +20 equals its int
    /// at +28 and is positive becomes the main address. Later matches overwrite earlier ones, so +8
    /// beats +4 and later blocks beat earlier ones. A failed read stops the loop and keeps the last
    /// match.
    /// </summary>
    private void UpdateMainAddress()
    {
        try
        {
            int fp, current, max;

            List<int> list = this.addresses;

            if (list != null && list.Count > 0)
            {
                foreach (int first in list)
                {
                    fp = ProcessMemory.ReadInt32(first + 4);

                    current = ProcessMemory.ReadInt32(fp + 20);

                    max = ProcessMemory.ReadInt32(fp + 20 + 8);

                    if (current == max && current > 0)
                    {
                        //Find Main Address
                        this.context.Offsets.LinkSlot13.RelativeOffset = first + 4;
                    }

                    fp = ProcessMemory.ReadInt32(first + 8);

                    current = ProcessMemory.ReadInt32(fp + 20);

                    max = ProcessMemory.ReadInt32(fp + 20 + 8);

                    if (current == max && current > 0)
                    {
                        this.context.Offsets.LinkSlot13.RelativeOffset = first + 8;
                    }
                }
            }
        }
        catch (Exception e)
        {
            ErrorLogger.createErrorLog(e);
        }
    }

    /// <summary>
    /// Returns the cached object while the main pointer value is unchanged. Otherwise the first int
    /// at that value is compared with the counters to choose Player, PlayerStaff or Agent, and each
    /// type's offset is subtracted to reach the object start. Other values are searched in the
    /// loaded lists in this order: team (its nation if it is a nation's first team, else its club),
    /// staff, league, official, nation. Any exception yields null.
    /// </summary>
    private BaseObject ResolveCurrentObject()
    {
        try
        {
            GameContext gv = this.context;

            // Zero means UpdateMainAddress has not yet found a main address.
            if (gv.Offsets.LinkSlot13.RelativeOffset == 0)
            {
                return null;
            }

            int value = ProcessMemory.ReadInt32(gv.Offsets.LinkSlot13.RelativeOffset);

            if (value == this.lastValue)
            {
                return this.currentObject;
            }
            else
            {
                // lastValue is updated before resolving, so a value that fails to resolve is not
                // tried again until the value changes.
                this.lastValue = value;
            }

            int addr = ProcessMemory.ReadInt32(value);

            if (addr == gv.Offsets.SecondCounter)
            {
                return new Player(value - OffsetTable4.TableOffset23);
            }
            else if (addr == gv.Offsets.FourthCounter)
            {
                return new PlayerStaff(value - ShortOffsetTable.Offset02);
            }
            else if (addr == gv.Offsets.FirstCounter)
            {
                return new Agent(value - OverrideOffsets.OverrideOffset11);
            }
            else 
            {
                if (DataLoader.Teams.Where(a => a.MemoryAddress == value).Count() > 0)
                {
                    // Single throws when two teams share the address, and the catch turns that
                    // into null.
                    int memAdd = DataLoader.Teams.Single(a => a.MemoryAddress == value).MemoryAddress;

                    Nation nation = DataLoader.Nations.Find(a =>a.Teams!=null && a.Teams[0].MemoryAddress == memAdd);

                    if (nation != null)
                    {
                        return nation;
                    }
                    else
                    {
                        return DataLoader.Teams.Single(a => a.MemoryAddress == value).Club;
                    }
                }
                else if (DataLoader.Staff.Where(a => a.PersonMemoryAddress == value).Count() > 0)
                {
                    return DataLoader.Staff.Single(a => a.PersonMemoryAddress == value);
                }
                else if (DataLoader.Leagues.Where(a => a.MemoryAddress == value).Count() > 0)
                {
                    return DataLoader.Leagues.Single(a => a.MemoryAddress == value);
                }
                else if (DataLoader.Officials.Where(a => a.PersonMemoryAddress == value).Count() > 0)
                {
                    return DataLoader.Officials.Single(a => a.PersonMemoryAddress == value);
                }
                else if (DataLoader.Nations.Where(a => a.MemoryAddress == value).Count() > 0)
                {
                    return DataLoader.Nations.Single(a => a.MemoryAddress == value);
                }
                else
                {
                    return null;
                }
            }
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// The finally always resets shared state, even if Abort throws. The next GetCachedObject then
    /// starts a fresh single-pass worker that scans without the earlier saved blocks.
    /// </summary>
    internal void StopWorker()
    {
        try
        {
            this.runInBackground = false;

            if (this.workerThread != null)
            {
                this.workerThread.Abort();
            }
        }
        catch (Exception)
        {

        }
        finally
        {
            this.workerThread = null;
            this.isScanning = false;
            this.scanDone = null;

            this.savedBlocks = null;
        }
    }
}
