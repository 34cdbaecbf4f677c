/*
 * Finds values and byte patterns in a target process's memory, or in a file stream when no process
 * is attached, and follows chains of pointers back from known game records. Region lists come from
 * CollectReadableBlocks, CollectModuleBlocks or CollectBlocksInRange and are cached in
 * MemoryRegions. Each Scan* entry point first sets shared mode fields (pType, refBaseOff,
 * faceUpdate, fuzzy, memPatt) and then calls ScanThreaded. ScanThreaded splits MemoryRegions
 * across worker threads, and each worker runs ScanBlock. ScanBlock either adds addresses holding a
 * 4- or 8-byte little-endian value to searchResults through the spin-locked AddResult, or, in
 * EncRef mode, fills offsetsByValue and linksByOffset. The mode lives in fields of a single shared
 * instance, so one scan must be set up and finished before the next one starts.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Diagnostics;
using System.Collections.Generic;

using ZalsaTia.GameObjects;


internal sealed partial class MemoryScanner
{
    /// <summary>
    /// Takes the debug flag from the settings at construction; GetInstance reads it again on every
    /// call.
    /// </summary>
    internal MemoryScanner()
    {
        SetDebugMode(AppPaths.Settings.DebugMode);
    }

    #region Local Variables

    /// <summary>
    /// Singleton created on the first GetInstance call and reused by every later call.
    /// </summary>
    static MemoryScanner instance = null;

    /// <summary>
    /// Backing field for citi, which IsValidContinentTable uses to reach LinkSlot04.
    /// </summary>
    MessageProcessor citInfo;
    /// <summary>
    /// Workers from the most recent ScanThreaded run. StopWorkers aborts any that are still alive
    /// and sets the array back to null before a new set is made.
    /// </summary>
    Thread[] _threads;

    /// <summary>
    /// Exposed only through IsDebugMode and SetDebugMode; it gates diagnostics output and the
    /// one-time region collection in GetInstance.
    /// </summary>
    bool debugMode = false;
    /// <summary>
    /// Exposed only through the IsTracing and SetTracing pair.
    /// </summary>
    bool instantiateObjects = false;
    /// <summary>
    /// Exposed only through the IsCapturing and SetCapturing pair.
    /// </summary>
    bool supportEncodedValues = false;

    /// <summary>
    /// Maximum number of bytes requested per ReadBytesWithCount call in ScanBlock and
    /// DumpBlockToFile; 65536 is 64 KiB.
    /// </summary>
    UInt32 ScanRegionSize = 65536;
    /// <summary>
    /// Added to the probe address in IsValidContinentTable; it starts at 0.
    /// </summary>
    int scannerThreads = 0;
    /// <summary>
    /// Number of worker threads ScanThreaded creates. ScanSnapshot sets it to 3 and no method here
    /// sets it back, so every scan after ScanSnapshot also uses 3 threads.
    /// </summary>
    int totalThreads = 4;

    /// <summary>
    /// Address hits for the current scan. ScanThreaded replaces it with a new list at the start of
    /// each run, so a list returned by an earlier scan is not changed by a later one.
    /// </summary>
    List<int> searchResults = null;
    /// <summary>
    /// Built by BuildOffsetMap. Each key is a 4-byte value accepted in EncRef mode, and its list
    /// holds every address where that value was found, newest first. CountOffsets, GetOffsets and
    /// GetOffsetsUpTo dereference it, so BuildOffsetMap must have run before they are called.
    /// </summary>
    internal Dictionary<int, LinkedList<int>> offsetsByValue = null;
    /// <summary>
    /// Keyed by the distance in bytes between an EncRef hit and the previous hit in the same
    /// ScanBlock call. An entry is added only when the hit's value already had an entry in
    /// offsetsByValue.
    /// </summary>
    internal Dictionary<int, LinkedList<CodePair>> linksByOffset = null;
    /// <summary>
    /// Uses a BytePattern instance as the equality comparer, so keys match by pattern content;
    /// ScanSnapshot fills it with one empty list per key.
    /// </summary>
    Dictionary<BytePattern, List<int>> byteSeqResults = null;
    /// <summary>
    /// Reset to an empty map by BuildOffsetMap.
    /// </summary>
    internal Dictionary<int, List<BytePattern>> signaturesByValue = null;
    /// <summary>
    /// Cached region list that ScanThreaded splits between threads. ScanForValue and ScanForLong
    /// rebuild it on every call; ScanThreaded builds it only when it is still null.
    /// </summary>
    List<NativeMemory.RegionRecord> MemoryRegions = null;

    /// <summary>
    /// SpinLock is a mutable struct, so it is kept as a plain field and used in place; a copy would
    /// carry its own separate lock state.
    /// </summary>
    SpinLock slMemoryAddress = new SpinLock();

    /// <summary>
    /// Value searched for in NEncoded mode. ScanBlock converts it with Convert.ToUInt32 or
    /// Convert.ToUInt64, so a negative value throws inside ScanBlock, is logged, and that block
    /// yields no hits.
    /// </summary>
    long refBaseOff = 0;

    /// <summary>
    /// Chooses the pattern width in ScanBlock: true gives 4 bytes, false gives 8 bytes.
    /// </summary>
    bool faceUpdate = true;

    /// <summary>
    /// Scan mode that ScanBlock branches on; every Scan* method sets it before calling
    /// ScanThreaded.
    /// </summary>
    ScanMode2 pType = ScanMode2.NEncoded;
    /// <summary>
    /// Byte pattern and its mask; ScanForBytes, ScanForString and ScanForInt set them.
    /// </summary>
    byte[] memPatt = null;
    string patternByteMask = null;
    /// <summary>
    /// Set by ScanSnapshot together with the distance held in fuzzyDistance; ScanForValue and
    /// ScanForLong turn them off again.
    /// </summary>
    bool fuzzy = false;
    byte fuzzyDistance = 2;

    /// <summary>
    /// Created on first use by CreateDiagnosticsLog; GetLog and ClearLog treat null as an empty
    /// log.
    /// </summary>
    StringBuilder sbDiagnosticsLog = null;

    /// <summary>
    /// Set by GetInstance once the debug-mode header has been written and the regions collected, so
    /// that work runs only once per instance.
    /// </summary>
    internal bool isInitialized = false;

    #endregion

    #region Local Properties

    MessageProcessor citi
    {
        get { return citInfo; }
        set { citInfo = value; }
    }

    internal bool IsDebugMode()
    {
        return debugMode;
    }

    internal void SetDebugMode(bool value)
    {
        debugMode = value;
    }

    /// <summary>
    /// Exposes the instantiateObjects flag.
    /// </summary>
    internal bool IsTracing()
    {
        return instantiateObjects;
    }

    internal void SetTracing(bool value)
    {
        instantiateObjects = value;
    }

    /// <summary>
    /// Exposes the supportEncodedValues flag.
    /// </summary>
    internal bool IsCapturing()
    {
        return supportEncodedValues;
    }

    internal void SetCapturing(bool value)
    {
        supportEncodedValues = value;
    }

    #endregion

    #region Local Methods

    internal List<NativeMemory.RegionRecord> FindBlocks(List<int> refAddresses)
    {
        return null;
    }

    /// <summary>
    /// Returns the shared scanner and re-reads the debug setting on every call, so a settings
    /// change takes effect at the next call. Only in debug mode does the first call write a
    /// diagnostics header and fill MemoryRegions. Otherwise MemoryRegions is filled later, the
    /// first time ScanThreaded finds it null.
    /// </summary>
    internal static MemoryScanner GetInstance()
    {
        if (instance == null)
        {
            instance = new MemoryScanner();
        }

        instance.SetDebugMode(AppPaths.Settings.DebugMode);

        if (instance.IsDebugMode())
        {
            // Guards the header and region collection so they run only once, even though
            // GetInstance is called repeatedly.
            if (!instance.isInitialized)
            {
                var sb = new StringBuilder("DIAGNOSTICS LOG : Debug is On.");
                sb.AppendLine();

                // A failure to build the path text is written into the header as the exception
                // message, so the header is still logged and initialization goes on.
                try
                {
                    sb.AppendLine("Database Path: " + new LicenseKeyGenerator().BuildLicenseKey("fmte.ldb", string.Empty));
                }
                catch (Exception ex)
                {
                    sb.AppendLine(ex.Message);
                }

                ErrorLogger.createDiagnosticsLog(sb);

                // Caches the region list that later scans split across threads when they do not
                // rebuild it themselves.
                instance.MemoryRegions = instance.CollectReadableBlocks();
                instance.isInitialized = true;
            }
        }

        return instance;
    }

    /// <summary>
    /// Appends one line to the in-memory log, creating the builder if needed. The builder itself is
    /// the lock object for the append.
    /// </summary>
    void CreateDiagnosticsLog(string diag)
    {
        if (sbDiagnosticsLog == null)
        {
            sbDiagnosticsLog = new StringBuilder();
        }

        lock (sbDiagnosticsLog)
        {
            sbDiagnosticsLog.AppendLine(diag);
        }
    }

    /// <summary>
    /// Does nothing when no log has been created yet.
    /// </summary>
    internal void ClearLog()
    {
        if (sbDiagnosticsLog == null)
            return;

        sbDiagnosticsLog.Clear();
    }

    /// <summary>
    /// Returns an empty string when nothing has been logged.
    /// </summary>
    internal string GetLog()
    {
        if (sbDiagnosticsLog == null)
            return String.Empty;

        return sbDiagnosticsLog.ToString();
    }

    /// <summary>
    /// Splits an open file into about three equal chunks and returns the chunks that lie fully
    /// inside [rangeStart, rangeEnd]. CollectReadableBlocks uses this when a file stream is open
    /// but no process is attached. The code treats GetEnd() as the chunk length, because the end is
    /// computed as start plus GetEnd().
    /// </summary>
    internal List<NativeMemory.RegionRecord> CollectBlocksInRange(int rangeStart, int rangeEnd)
    {
        try
        {
            NativeMemory.RegionRecord memRegion;

            long memInfoSize = 0;
            long TotalSize = ProcessMemory.GetCurrentProcess().fileStream.Length;

            var MemoryRegions = new List<NativeMemory.RegionRecord>();

            // For a 10-byte file chunkSize is 3, giving chunks (0,3), (3,3), (6,3) and (9,1).
            // Files shorter than 3 bytes give chunkSize 0, so the first chunk is empty and the
            // loop stops at once.
            long chunkSize = TotalSize / 3;

            do
            {
                IntPtr start = new IntPtr(memInfoSize);
                IntPtr size;

                // The last chunk is cut down to the bytes that remain, so no chunk reaches past
                // TotalSize.
                if ((TotalSize - memInfoSize) < chunkSize)
                {
                    size = new IntPtr(TotalSize - memInfoSize);
                }
                else
                {
                    size = new IntPtr(chunkSize);
                }

                memRegion = new NativeMemory.RegionRecord(default(NativeMemory.RegionDescriptor), start, size);

                // A chunk is kept only when both its start and its end lie inside the range; a
                // chunk that straddles either bound is dropped.
                if (memRegion.GetStart().ToInt32() >= rangeStart)
                {
                    if (memRegion.GetStart().ToInt32() + memRegion.GetEnd().ToInt32() <= rangeEnd)
                    {
                        MemoryRegions.Add(memRegion);
                    }
                }

                // The loop stops when a chunk adds no length. That happens once memInfoSize has
                // reached TotalSize and the remaining size is 0.
                if (memInfoSize == memRegion.GetStart().ToInt64() + memRegion.GetEnd().ToInt64())
                    break;

                memInfoSize = memRegion.GetStart().ToInt64() + memRegion.GetEnd().ToInt64();

            } while (memInfoSize <= TotalSize);

            return MemoryRegions;
        }
        catch (Exception ex)
        {
            // On any failure the error is logged and null is returned; ScanThreaded and
            // ScanForString treat null as having no results.
            if (AppPaths.Settings.DebugMode)
                ErrorLogger.createDiagnosticsLog("GetMemoryRegions() : " + ex.Message);

            ErrorLogger.createErrorLog(ex, "GetMemoryRegions()");
            return null;
        }
    }

    /// <summary>
    /// Walks the target address space with FmrteMachVmRegion, starting at the process StartPoint.
    /// After each successful query, the code uses startPoint as the region start and memInfoSize as
    /// its length. A region is kept only when the descriptor's Size is 0 and all the listed access
    /// bits are set in both Pid and ParentPid. When a file stream is open and no process is
    /// attached, the file is chunked instead.
    /// </summary>
    internal List<NativeMemory.RegionRecord> CollectReadableBlocks()
    {
        try
        {

            if (ProcessMemory.GetCurrentProcess().Process == null && ProcessMemory.GetCurrentProcess().fileStream != null)
            {
                return this.CollectBlocksInRange(IntPtr.Zero.ToInt32(), int.MaxValue);
            }

            NativeMemory.QueryStatus vsQueryResult;

            NativeMemory.RegionDescriptor memBasicInfo = new NativeMemory.RegionDescriptor();
            UInt64 memInfoSize = 0;
            ulong BytesRead = 0;

            // Convert.ToUInt64 throws for a negative StartPoint; the outer catch then logs the
            // error and returns null.
            UInt64 startPoint = Convert.ToUInt64(ProcessMemory.GetCurrentProcess().StartPoint);

            var MemoryRegions = new List<NativeMemory.RegionRecord>();

            // Created only in debug mode, so every use below sits under the same IsDebugMode()
            // check.
            StringBuilder sb = null;

            if (IsDebugMode())
            {
                sb = new StringBuilder("MemoryInfo.BaseAddress,PartitionId,AllocationProtect,RegionSize,State,Protect,Type");
                sb.AppendLine();
            }
            do
            {
                // Each call fills startPoint, the descriptor and memInfoSize through the ref
                // parameters for the region being queried.
                vsQueryResult = NativeMemory.FmrteMachVmRegion(ref startPoint, ref memBasicInfo, ref memInfoSize, ref BytesRead);

                if (vsQueryResult == NativeMemory.QueryStatus.Success)
                {
                    Int64 start = -1;
                    Int64 size = -1;

                    // The conversion to Int64 fails only for values above long.MaxValue; -1 then
                    // marks the failure for the check below.
                    try
                    {
                        start = Convert.ToInt64(startPoint);
                    }
                    catch (Exception e1)
                    {
                        ErrorLogger.createErrorLog(e1, "Start Point Conversion to Int64: " + startPoint.ToString("X"));
                    }

                    try
                    {
                        size = Convert.ToInt64(memInfoSize);
                    }
                    catch (Exception e2)
                    {
                        ErrorLogger.createErrorLog(e2, "Memory Info Size Conversion to Int64: " + memInfoSize);
                    }

                    // In a do-while, continue jumps straight to the loop condition, so the
                    // startPoint advance at the end of this block is skipped.
                    if (start == -1 || size == -1)
                        continue;

                    Int64 end = start + size;

                    // The unit label depends on the size: 524288 bytes gives 0.5 MiB, which is
                    // under 1, so the label becomes KB.
                    var sizeofMem = (double)memInfoSize / 1024 / 1024;
                    var size_conv = "MB";

                    if (sizeofMem < 1)
                    {
                        sizeofMem = (double)memInfoSize / 1024;
                        size_conv = "KB";
                    }

                    sizeofMem = (double)memInfoSize;

                    string sAllocationProtect = String.Empty;
                    string sProtect = String.Empty;

                    // Builds the access text from the Pid bits, one piece each for read, write and
                    // read-write, with a shared filler piece whenever a bit is clear.
                    sAllocationProtect = ((memBasicInfo.Pid & NativeMemory.AccessReadOnly) == NativeMemory.AccessReadOnly ?
                        StringResolver.ResolveString(982729199) : StringResolver.ResolveString(982729207));
                    sAllocationProtect += ((memBasicInfo.Pid & NativeMemory.AccessWriteOnly) == NativeMemory.AccessWriteOnly ?
                        StringResolver.ResolveString(982729215) : StringResolver.ResolveString(982729207));
                    sAllocationProtect += ((memBasicInfo.Pid & NativeMemory.AccessReadWrite) == NativeMemory.AccessReadWrite ?
                        StringResolver.ResolveString(982729223) : StringResolver.ResolveString(982729207));


                    // Builds the same three-piece text from the ParentPid bits.
                    sProtect = ((memBasicInfo.ParentPid & NativeMemory.AccessReadOnly) == NativeMemory.AccessReadOnly ?
                        StringResolver.ResolveString(982729199) : StringResolver.ResolveString(982729207));
                    sProtect += ((memBasicInfo.ParentPid & NativeMemory.AccessWriteOnly) == NativeMemory.AccessWriteOnly ?
                        StringResolver.ResolveString(982729215) : StringResolver.ResolveString(982729207));
                    sProtect += ((memBasicInfo.ParentPid & NativeMemory.AccessReadWrite) == NativeMemory.AccessReadWrite ?
                        StringResolver.ResolveString(982729223) : StringResolver.ResolveString(982729207));

                    // Region filter: the descriptor's Size must be 0, Pid must have the read and
                    // write bits, and ParentPid must have the read, write and read-write bits.
                    // Regions that fail any test are walked past but not recorded.
                    if (memBasicInfo.Size == 0
                        && (memBasicInfo.Pid & NativeMemory.AccessReadOnly) == NativeMemory.AccessReadOnly
                        && (memBasicInfo.Pid & NativeMemory.AccessWriteOnly) == NativeMemory.AccessWriteOnly
                        && (memBasicInfo.ParentPid & NativeMemory.AccessWriteOnly) == NativeMemory.AccessWriteOnly
                        && (memBasicInfo.ParentPid & NativeMemory.AccessReadOnly) == NativeMemory.AccessReadOnly
                        && (memBasicInfo.ParentPid & NativeMemory.AccessReadWrite) == NativeMemory.AccessReadWrite)
                    {
                        if (IsDebugMode())
                        {
                            // sb is non-null here because it was created under the same
                            // IsDebugMode() check before the loop.
                            sb.AppendLine("0x" + startPoint.ToString("X").PadLeft(8, '0') +
                                      " - 0x" + end.ToString("X").PadLeft(8, '0') +
                                      " : " + ((int)sizeofMem).ToString().PadLeft(5) +
                                           " " + size_conv +
                                               " " + memInfoSize.ToString().PadLeft(9) +
                                               "   " + sAllocationProtect.PadLeft(10) +
                                               "    " + sProtect.PadLeft(10) +
                                               "    " + NativeMemory.SectionNames[memBasicInfo.Flags] +
                                               "    " + NativeMemory.StatusNames[memBasicInfo.Status] +
                                               "    " + memBasicInfo.Size);
                        }

                        // The record keeps the descriptor with the region, so DescribeAllBlocks
                        // can print its flags later without querying again.
                        MemoryRegions.Add(new NativeMemory.RegionRecord(memBasicInfo, new IntPtr(start), new IntPtr(size)));
                    }

                    // Moves to the address just past this region, ready for the next query.
                    startPoint += memInfoSize;
                }
            } while (vsQueryResult != NativeMemory.QueryStatus.InvalidAddress &&
                     vsQueryResult != NativeMemory.QueryStatus.InvalidTask);

            return MemoryRegions;
        }
        catch (Exception ex)
        {
            if (AppPaths.Settings.DebugMode)
                ErrorLogger.createDiagnosticsLog("GetMemoryRegions() : " + ex.Message);

            ErrorLogger.createErrorLog(ex, "GetMemoryRegions()");
            return null;
        }
    }

    /// <summary>
    /// Same region walk and filter as CollectReadableBlocks, but a region is also required to lie
    /// fully inside [rangeStart, rangeEnd]. When a module name is given, the first module whose
    /// name matches exactly (a case-sensitive Equals) replaces the range with its base address and
    /// its base address plus its size. Unlike CollectReadableBlocks, only InvalidAddress ends this
    /// loop.
    /// </summary>
    internal List<NativeMemory.RegionRecord> CollectModuleBlocks(ulong rangeStart, ulong rangeEnd, string moduleName)
    {
        try
        {
            NativeMemory.RegionDescriptor memBasicInfo = new NativeMemory.RegionDescriptor();
            UInt64 memInfoSize = 0;
            ulong BytesRead = 0;

            UInt64 startPoint = Convert.ToUInt64(ProcessMemory.GetCurrentProcess().StartPoint);

            if (!string.IsNullOrEmpty(moduleName))
            {
                // Needs a live Process; with no process attached this throws, and the outer catch
                // logs the error and returns null.
                foreach (ProcessModule module in ProcessMemory.GetCurrentProcess().Process.Modules)
                {
                    if (module.ModuleName.Equals(moduleName))
                    {
                        rangeStart = (uint)(int)module.BaseAddress;
                        rangeEnd = rangeStart + (ulong)module.ModuleMemorySize;
                        break;
                    }
                }
            }

            var MemoryRegions = new List<NativeMemory.RegionRecord>();
            StringBuilder sb = new StringBuilder();

            NativeMemory.QueryStatus vsQueryResult;

            do
            {
                vsQueryResult = NativeMemory.FmrteMachVmRegion(ref startPoint, ref memBasicInfo, ref memInfoSize, ref BytesRead);

                if (vsQueryResult == NativeMemory.QueryStatus.Success)
                {
                    Int64 start = -1;
                    Int64 size = -1;

                    try
                    {
                        start = Convert.ToInt64(startPoint);
                    }
                    catch (Exception e1)
                    {
                        ErrorLogger.createErrorLog(e1, "Start Point Conversion to Int64: " + startPoint.ToString("X"));
                    }

                    try
                    {
                        size = Convert.ToInt64(memInfoSize);
                    }
                    catch (Exception e2)
                    {
                        ErrorLogger.createErrorLog(e2, "Memory Info Size Conversion to Int64: " + memInfoSize);
                    }

                    if (start == -1 || size == -1)
                        continue;

                    // Combines the access filter with the range check; startPoint + memInfoSize
                    // must not pass rangeEnd, so regions that cross the end bound are left out.
                    if (memBasicInfo.Size == 0
                        && (memBasicInfo.Pid & NativeMemory.AccessReadOnly) == NativeMemory.AccessReadOnly
                        && (memBasicInfo.Pid & NativeMemory.AccessWriteOnly) == NativeMemory.AccessWriteOnly
                        && (memBasicInfo.ParentPid & NativeMemory.AccessWriteOnly) == NativeMemory.AccessWriteOnly
                        && (memBasicInfo.ParentPid & NativeMemory.AccessReadOnly) == NativeMemory.AccessReadOnly
                        && (memBasicInfo.ParentPid & NativeMemory.AccessReadWrite) == NativeMemory.AccessReadWrite
                        && startPoint >= rangeStart
                        && startPoint + memInfoSize <= rangeEnd)
                    {
                        MemoryRegions.Add(new NativeMemory.RegionRecord(memBasicInfo, new IntPtr(start), new IntPtr(size)));
                    }

                    startPoint += memInfoSize;
                }
            } while (vsQueryResult != NativeMemory.QueryStatus.InvalidAddress);

            if (AppPaths.Settings.DebugMode)
                ErrorLogger.createDiagnosticsLog(sb);

            return MemoryRegions;
        }
        catch (Exception ex)
        {
            if (AppPaths.Settings.DebugMode)
                ErrorLogger.createDiagnosticsLog("GetMemoryRegions() : " + ex.Message);

            ErrorLogger.createErrorLog(ex, "GetMemoryRegions()");
            return null;
        }
    }

    /// <summary>
    /// Returns how many addresses were recorded for the value, or 0 when the value was never seen.
    /// Requires offsetsByValue to have been built by BuildOffsetMap.
    /// </summary>
    internal int CountOffsets(int classType, byte proximity)
    {
        LinkedList<int> faceResults = null;

        if (offsetsByValue.TryGetValue(classType, out faceResults))
        {
            return faceResults.Count;
        }

        return 0;
    }

    /// <summary>
    /// Returns a copy of the addresses for the value, so the caller can change the list without
    /// touching the map. A value of 0 or less, or one that is not present, gives an empty list.
    /// </summary>
    internal List<int> GetOffsets(int classType, byte pType)
    {
        LinkedList<int> faceResults = null;

        if (classType > 0 &&
            offsetsByValue.TryGetValue(classType, out faceResults))
        {
            return faceResults.ToList();
        }

        return new List<int>();
    }

    /// <summary>
    /// Flattens the address lists of every value seen at most closeness times. For example,
    /// closeness 1 returns only the addresses of values that occurred exactly once.
    /// </summary>
    internal List<int> GetOffsetsUpTo(int closeness)
    {
        var retList = new List<int>();

        foreach (var kvp in offsetsByValue)
        {
            if (kvp.Value.Count <= closeness)
            {
                retList.AddRange(kvp.Value.ToList());
            }
        }

        return retList;
    }

    /// <summary>
    /// The cast to int keeps only the low 32 bits in the default unchecked context, so this finds
    /// the same entries as GetOffsets for the truncated value.
    /// </summary>
    internal List<int> GetOffsetsLong(long refClassType, byte pType)
    {
        return GetOffsets((int)refClassType, pType);
    }

    #endregion

    #region Search Functions

    /// <summary>
    /// Sets up a three-thread pattern pass over the current MemoryRegions. The keys are 8-byte
    /// patterns of six counters (flag true) and fourteen link-slot addresses (flag false), and
    /// fuzzy matching uses the given distance. In debug mode the time taken is written to the
    /// in-memory log, which is then copied to the diagnostics log.
    /// </summary>
    internal void ScanSnapshot(MessageProcessor cit, byte fuzzyDistance)
    {
        totalThreads = 3;

        System.Diagnostics.Stopwatch stopWatch = null;

        if (IsDebugMode())
        {
            stopWatch = new System.Diagnostics.Stopwatch();
            CreateDiagnosticsLog("Using  " + totalThreads + " threads to find APC csi + updatedays entries...");
            stopWatch.Start();
        }

        pType = ScanMode2.N_APC1830;
        // The dictionary is rebuilt on every call, so keys from an earlier snapshot never carry
        // over.
        byteSeqResults = new Dictionary<BytePattern, List<int>>(new BytePattern());

        // Dictionary.Add throws ArgumentException when two values produce patterns the comparer
        // treats as equal. Nothing here catches that, so it reaches the caller before any scan
        // starts.
        byteSeqResults.Add(CSIKey(cit.SecondCounter, true), new List<int>());
        byteSeqResults.Add(CSIKey(cit.ThirdCounter, true), new List<int>());
        byteSeqResults.Add(CSIKey(cit.FourthCounter, true), new List<int>());
        byteSeqResults.Add(CSIKey(cit.FirstCounter, true), new List<int>());
        byteSeqResults.Add(CSIKey(cit.SixthCounter, true), new List<int>());
        byteSeqResults.Add(CSIKey(cit.CurrentCounter, true), new List<int>());

        byteSeqResults.Add(CSIKey(cit.LinkSlot04.Address, false), new List<int>());
        byteSeqResults.Add(CSIKey(cit.LinkSlot02.Address, false), new List<int>());
        byteSeqResults.Add(CSIKey(cit.LinkSlot26.Address, false), new List<int>());
        byteSeqResults.Add(CSIKey(cit.LinkSlot03.Address, false), new List<int>());
        byteSeqResults.Add(CSIKey(cit.LinkSlot07.Address, false), new List<int>());
        byteSeqResults.Add(CSIKey(cit.LinkSlot05.Address, false), new List<int>());
        byteSeqResults.Add(CSIKey(cit.LinkSlot20.Address, false), new List<int>());
        byteSeqResults.Add(CSIKey(cit.LinkSlot06.Address, false), new List<int>());
        byteSeqResults.Add(CSIKey(cit.LinkSlot21.Address, false), new List<int>());
        byteSeqResults.Add(CSIKey(cit.LinkSlot22.Address, false), new List<int>());
        byteSeqResults.Add(CSIKey(cit.LinkSlot23.Address, false), new List<int>());
        byteSeqResults.Add(CSIKey(cit.LinkSlot18.Address, false), new List<int>());
        byteSeqResults.Add(CSIKey(cit.LinkSlot01.Address, false), new List<int>());
        byteSeqResults.Add(CSIKey(cit.LinkSlot25.Address, false), new List<int>());

        // faceUpdate false makes the value-width choice in ScanBlock 8 bytes.
        faceUpdate = false;
        fuzzy = true;
        this.fuzzyDistance = fuzzyDistance;

        ScanThreaded(null, true, null);

        if (IsDebugMode())
        {
            stopWatch.Stop();
            CreateDiagnosticsLog(StringResolver.ResolveString(982729554) + stopWatch.Elapsed.ToString());
            ErrorLogger.createDiagnosticsLog(GetLog());
        }
    }

    /// <summary>
    /// Turns a value into its 8 bytes in little-endian order, wrapped in a BytePattern with the
    /// given flag. For 0x0102030405060708, SwapBytes64 gives 0x0807060504030201, whose hex text
    /// yields the bytes 08 07 06 05 04 03 02 01. A negative value throws OverflowException in
    /// Convert.ToUInt64.
    /// </summary>
    BytePattern CSIKey(long kz, bool ht)
    {
        ulong value = Convert.ToUInt64(kz);
        byte[] bytes = HexToBytes(SwapBytes64(value).ToString("X").PadLeft(16, '0'), false);

        return new BytePattern(bytes, ht);
    }

    /// <summary>
    /// Refreshes the region list, then searches for the 4-byte little-endian form of value and
    /// returns the hit addresses, or null when there are no regions or the scan fails.
    /// </summary>
    internal List<int> ScanForValue(int value, uint startAddress, uint endAddress, string description)
    {
        MemoryRegions = CollectReadableBlocks();

        pType = ScanMode2.NEncoded;
        refBaseOff = value;
        faceUpdate = true;
        fuzzy = false;
        fuzzyDistance = 0;

        List<int> results = ScanThreaded(null, true, null);
        return results;
    }

    /// <summary>
    /// Same as ScanForValue, but faceUpdate false makes ScanBlock compare all 8 bytes of the value.
    /// </summary>
    internal List<int> ScanForLong(long value, uint startAddress, uint endAddress, string description)
    {
        MemoryRegions = CollectReadableBlocks();

        pType = ScanMode2.NEncoded;
        refBaseOff = value;
        faceUpdate = false;
        fuzzy = false;
        fuzzyDistance = 0;

        List<int> results = ScanThreaded(null, true, null);
        return results;
    }

    /// <summary>
    /// When regions is null, MemoryRegions is rebuilt from the module-range walk before the 4-byte
    /// value search. waitForResults and regions are passed on to ScanThreaded unchanged.
    /// </summary>
    internal List<int> ScanForBlocks(int value, bool waitForResults, List<NativeMemory.RegionRecord> regions)
    {
        if (regions == null)
        {
            MemoryRegions = CollectModuleBlocks(0, 0, null);
        }

        pType = ScanMode2.NEncoded;
        refBaseOff = value;
        faceUpdate = true;

        List<int> results = ScanThreaded(null, waitForResults, regions);
        return results;
    }

    /// <summary>
    /// Sets EncEnd mode with an empty pattern and mask and the value in refBaseOff, then runs the
    /// threaded scan.
    /// </summary>
    internal List<int> ScanForInt(int value)
    {
        pType = ScanMode2.EncEnd;
        fuzzy = false;
        memPatt = null;
        patternByteMask = String.Empty;
        refBaseOff = value;
        faceUpdate = true;

        List<int> results = ScanThreaded(null, true, null);
        return results;
    }

    /// <summary>
    /// Sets EncQ mode with the caller's pattern and mask, then runs the threaded scan.
    /// </summary>
    internal List<int> ScanForBytes(byte[] pattern, string mask)
    {
        pType = ScanMode2.EncQ;
        fuzzy = false;
        memPatt = pattern;
        patternByteMask = mask;

        List<int> results = ScanThreaded(null, true, null);
        return results;
    }

    /// <summary>
    /// Clears all four result maps, then runs an EncRef pass. That pass records every accepted
    /// 4-byte value in offsetsByValue and every repeat in linksByOffset, and the offset map is
    /// returned.
    /// </summary>
    internal Dictionary<int, LinkedList<int>> BuildOffsetMap(int closeness)
    {
        byteSeqResults = new Dictionary<BytePattern, List<int>>(new BytePattern());
        signaturesByValue = new Dictionary<int, List<BytePattern>>();
        offsetsByValue = new Dictionary<int, LinkedList<int>>();
        linksByOffset = new Dictionary<int, LinkedList<CodePair>>();

        pType = ScanMode2.EncRef;
        fuzzy = false;

        ScanThreaded(null, true, null);

        return offsetsByValue;
    }

    internal List<int> ScanForString(string descriptor, uint addrStart, uint addrEnd)
    {
        List<int> results;

        try
        {
            pType = ScanMode2.EncQ;
            fuzzy = false;
            // The pattern is 12 bytes: addrStart, addrEnd and addrStart again, each stored
            // little-endian.
            memPatt = TripleToBytes(addrStart, addrEnd);
            patternByteMask = String.Empty;

            // Adds one mask piece per pattern byte, so the mask length follows the 12-byte
            // pattern.
            for (int j = 0; j < memPatt.Length; j++)
            {
                patternByteMask += StringResolver.ResolveString(982729223);
            }

            results = ScanThreaded(null, true, null);

            if (results == null || results.Count == 0)
            {
                ErrorLogger.createDiagnosticsLog(descriptor + StringResolver.ResolveString(982729582) + addrStart +
                                                 StringResolver.ResolveString(982729593) + addrEnd +
                                                 StringResolver.ResolveString(982729606));
            }
            else
            {
                foreach (int result in results)
                {
                    // Reads 4 and 8 bytes starting 20 bytes before each hit; a hit is logged only
                    // when the 4-byte value lies strictly between the two bounds.
                    int value = ProcessMemory.ReadInt32(result - 20);
                    long longValue = ProcessMemory.ReadInt64(result - 20);

                    if (value > 25049212 && value < 100663295)
                    {
                        ErrorLogger.createDiagnosticsLog(descriptor.PadLeft(14) +
                                                         StringResolver.ResolveString(982729629) + result.ToString("X").PadLeft(8, '0') +
                                                         StringResolver.ResolveString(982729647) + value.ToString("X").PadLeft(8, '0') +
                                                         StringResolver.ResolveString(982729662) + longValue.ToString("X").PadLeft(16, '0'));
                    }
                }
            }

            return results;
        }
        catch (Exception e)
        {
            ErrorLogger.createDiagnosticsLog(StringResolver.ResolveString(982729680) + descriptor +
                                             StringResolver.ResolveString(982729702) + addrStart +
                                             StringResolver.ResolveString(982729702) + addrEnd +
                                             StringResolver.ResolveString(982729711) + e.Message);
            ErrorLogger.createErrorLog(e, StringResolver.ResolveString(982729680) + descriptor +
                                          StringResolver.ResolveString(982729702) + addrStart +
                                          StringResolver.ResolveString(982729702) + addrEnd +
                                          StringResolver.ResolveString(982729738));
            return null;
        }
    }

    /// <summary>
    /// Follows a pointer chain back from a retirement record. It finds the end-date key, reads a
    /// Retire record starting 12 bytes before each hit, and keeps it when the player, start date
    /// and end date all match. It then finds pointers to that record and pointers to those
    /// pointers, and logs each final address relative to the module base. Every step runs a full
    /// ScanForValue, so the region list is rebuilt each time.
    /// </summary>
    internal void DumpRetireRecords(int itemAddress, DateTime startDate, DateTime endDate)
    {
        ErrorLogger.createDiagnosticsLog("RetireFaceScan Start");

        try
        {
            int BASE = ProcessMemory.CurrentProcess.BaseAddress;

            // Find matching end date
            List<int> results1 = ScanForValue(DateToKey(endDate), Convert.ToUInt32(0), Convert.ToUInt32(0), null);

            if (results1 == null || results1.Count == 0)
            {
                ErrorLogger.createDiagnosticsLog("RetireFaceScan : Couldn't find matching end date.");
                return;
            }

            foreach (int result1 in results1)
            {
                int result1Start = result1 - 12;

                Retire retire = new Retire(result1Start);

                // Dates are compared with Equals, so the time of day stored in the record must
                // match as well as the calendar date.
                if (retire.PlayerSID != itemAddress || !startDate.Equals(retire.StartDate) || !endDate.Equals(retire.Date))
                    continue;

                ErrorLogger.createDiagnosticsLog("Found matching retire entry : " + retire.MemoryAddress.ToString("X"));

                List<int> results2 = ScanForValue(retire.MemoryAddress, Convert.ToUInt32(0), Convert.ToUInt32(0), null);

                foreach (int result2 in results2)
                {
                    ErrorLogger.createDiagnosticsLog("Found matching pointer to retire entry : " + result2.ToString("X").PadLeft(8, '0'));

                    // Second level of the chain: addresses that hold a pointer to the slot that
                    // points at the record.
                    List<int> results3 = ScanForValue(result2, Convert.ToUInt32(0), Convert.ToUInt32(0), "Scanning for reference pointer to Face Pointer");

                    if (results3 == null || results3.Count == 0)
                    {
                        ErrorLogger.createDiagnosticsLog("RetireFaceScan : Couldn't find reference pointer to Face Pointer.");
                        continue;
                    }

                    foreach (int result3 in results3)
                    {
                        // Printed relative to the module base address, so the value is the same
                        // from one run of the target to the next.
                        ErrorLogger.createDiagnosticsLog("Found pac face start : " + (result3 - BASE).ToString("X").PadLeft(8, '0'));
                        ErrorLogger.createDiagnosticsLog("0x" + ProcessMemory.GetRecordCount(result3, 4));
                    }
                }
            }

        }
        catch (Exception e)
        {
            ErrorLogger.createDiagnosticsLog("RetireFaceScan Error - " + e.Message);
            ErrorLogger.createErrorLog(e, "RetireFaceScan Error");
        }
    }

    /// <summary>
    /// Same three-level pointer chase as DumpRetireRecords, but it starts from itemAddress. It
    /// reads a TransferInfo starting OffsetE bytes before each hit and keeps it when both the
    /// player ID and the buyer team ID match.
    /// </summary>
    internal void DumpTransfers(int PID, int BuyerTeamID, int itemAddress)
    {
        ErrorLogger.createDiagnosticsLog("TransferFaceScan Start");

        try
        {

            int BASE = ProcessMemory.CurrentProcess.BaseAddress;

            List<int> results1 = ScanForValue(itemAddress, Convert.ToUInt32(0), Convert.ToUInt32(0), null);

            if (results1 == null || results1.Count == 0)
            {
                ErrorLogger.createDiagnosticsLog("TransferFaceScan : Couldn't find ItemAddress");
                return;
            }

            foreach (int result1 in results1)
            {
                int result1Start = result1 - MemoryOffsets.OffsetE;

                TransferInfo transferInfo = new TransferInfo(result1Start);

                if (transferInfo.Player.ID != PID || transferInfo.BuyerTeam.ID != BuyerTeamID)
                    continue;

                ErrorLogger.createDiagnosticsLog("Found matching transferInfo entry : " + transferInfo.MemoryAddress.ToString("X"));

                List<int> results2 = ScanForValue(transferInfo.MemoryAddress, Convert.ToUInt32(0), Convert.ToUInt32(0), null);

                foreach (int result2 in results2)
                {
                    ErrorLogger.createDiagnosticsLog("Found matching pointer to transferInfo entry : " + result2.ToString("X").PadLeft(8, '0'));

                    List<int> results3 = ScanForValue(result2, Convert.ToUInt32(0), Convert.ToUInt32(0), "Scanning for reference pointer to Face Pointer");

                    if (results3 == null || results3.Count == 0)
                    {
                        ErrorLogger.createDiagnosticsLog("TransferFaceScan : Couldn't find reference pointer to Face Pointer.");
                        continue;
                    }

                    foreach (int result3 in results3)
                    {
                        ErrorLogger.createDiagnosticsLog("Found pac face start : " + (result3 - BASE).ToString("X").PadLeft(8, '0'));
                        ErrorLogger.createDiagnosticsLog("0x" + ProcessMemory.GetRecordCount(result3, 4));
                    }
                }
            }
        }
        catch (Exception e)
        {
            ErrorLogger.createDiagnosticsLog("TransferFaceScan Error - " + e.Message);
            ErrorLogger.createErrorLog(e, "TransferFaceScan Error");
        }
    }

    /// <summary>
    /// Same pointer chase, starting from the transfer-date key. It reads a TransferDate starting
    /// OffsetH bytes before each hit and keeps it when the player ID matches.
    /// </summary>
    internal void DumpTransferDates(int PID, DateTime transferDate)
    {
        ErrorLogger.createDiagnosticsLog("TransferDateFaceScan Start");

        try
        {
            int BASE = ProcessMemory.CurrentProcess.BaseAddress;

            // Find matching end date
            List<int> results1 = ScanForValue(DateToKey(transferDate), Convert.ToUInt32(0), Convert.ToUInt32(0), null);

            if (results1 == null || results1.Count == 0)
            {
                ErrorLogger.createDiagnosticsLog("TransferDateFaceScan : Couldn't find endDate");
                return;
            }

            foreach (int result1 in results1)
            {
                int result1Start = result1 - MemoryOffsets.OffsetH;

                TransferDate transferDate2 = new TransferDate(result1Start);

                if (transferDate2.Player.ID != PID)
                    continue;

                ErrorLogger.createDiagnosticsLog("Found matching transferInfo entry : " + transferDate2.MemoryAddress.ToString("X"));

                List<int> results2 = ScanForValue(transferDate2.MemoryAddress, Convert.ToUInt32(0), Convert.ToUInt32(0), null);

                foreach (int result2 in results2)
                {
                    ErrorLogger.createDiagnosticsLog("Found matching pointer to transferInfo entry : " + result2.ToString("X").PadLeft(8, '0'));

                    List<int> results3 = ScanForValue(result2, Convert.ToUInt32(0), Convert.ToUInt32(0), "Scanning for reference pointer to Face Pointer");

                    if (results3 == null || results3.Count == 0)
                    {
                        ErrorLogger.createDiagnosticsLog("TransferDateFaceScan : Couldn't find reference pointer to Face Pointer.");
                        continue;
                    }

                    foreach (int result3 in results3)
                    {
                        ErrorLogger.createDiagnosticsLog("Found pac face start : " + (result3 - BASE).ToString("X").PadLeft(8, '0'));
                        ErrorLogger.createDiagnosticsLog("0x" + ProcessMemory.GetRecordCount(result3, 4));
                    }
                }
            }
        }
        catch (Exception e)
        {
            ErrorLogger.createDiagnosticsLog("TransferDateFaceScan Error - " + e.Message);
            ErrorLogger.createErrorLog(e, "TransferDateFaceScan Error");
        }
    }

    /// <summary>
    /// Same pointer chase for a club's training record. It first looks up the club in
    /// DataLoader.Clubs, then scans for pointers to the club, reads a Training record starting
    /// MediumWidth bytes before each hit, and keeps it when it belongs to the same club.
    /// </summary>
    internal void DumpTrainingsForClub(int PID, int ClubID, int ItemAddress)
    {
        Training training;

        ErrorLogger.createDiagnosticsLog("TrainingFaceScan Start");

        try
        {
            int BASE = ProcessMemory.CurrentProcess.BaseAddress;

            Club club = DataLoader.Clubs.Find(delegate(Club item)
                { return item.ID == ClubID; });

            // A club that is not in the loaded list ends the scan at once, before any memory is
            // read.
            if (club == null)
            {
                ErrorLogger.createDiagnosticsLog("TrainingFaceScan : Couldn't find Training Pointer.");
                return;
            }

            // Find matching training pointer
            List<int> results1 = ScanForValue(club.MemoryAddress, Convert.ToUInt32(0), Convert.ToUInt32(0), null);

            if (results1 == null || results1.Count == 0)
            {
                ErrorLogger.createDiagnosticsLog("TrainingFaceScan : Couldn't find Training Pointer.");
                return;
            }
            
            foreach (int result1 in results1)
            {
                int result1Start = result1 - WidthSizes.MediumWidth;

                training = new Training(result1Start);

                // A record whose Club does not load, or that belongs to another club, is treated
                // as a false hit.
                if (training.Club == null || training.Club.ID != ClubID)
                    continue;

                ErrorLogger.createDiagnosticsLog("Found matching Training Plan entry : " + training.MemoryAddress.ToString("X"));

                List<int> results2 = ScanForValue(training.MemoryAddress, Convert.ToUInt32(0), Convert.ToUInt32(0), null);

                foreach (int result2 in results2)
                {
                    ErrorLogger.createDiagnosticsLog("Found matching pointer to Training Plan entry : " + result2.ToString("X").PadLeft(8, '0'));

                    List<int> results3 = ScanForValue(result2, Convert.ToUInt32(0), Convert.ToUInt32(0), "Scanning for reference pointer to Face Pointer");

                    if (results3 == null || results3.Count == 0)
                    {
                        ErrorLogger.createDiagnosticsLog("TrainingFaceScan : Couldn't find reference pointer to Face Pointer.");
                        continue;
                    }

                    foreach (int result3 in results3)
                    {
                        ErrorLogger.createDiagnosticsLog("Found pac face start : " + (result3 - BASE).ToString("X").PadLeft(8, '0'));
                        ErrorLogger.createDiagnosticsLog("0x" + ProcessMemory.GetRecordCount(result3, 4));
                    }
                }
            }

            ErrorLogger.createDiagnosticsLog("TrainingFaceScan Finish");
        }

        catch (Exception e)
        {
            ErrorLogger.createDiagnosticsLog("TrainingFaceScan Error - " + e.Message);
            ErrorLogger.createErrorLog(e, "TrainingFaceScan Error");
        }
    }

    /// <summary>
    /// Scans for itemAddress and reads a date DateOffset bytes after each hit. It logs the
    /// base-relative address wherever year, month and day match the given date; the time of day is
    /// ignored.
    /// </summary>
    internal void DumpDateMatches(int itemAddress, DateTime oldContractEndDate, int DateOffset)
    {
        List<int> results1;

        ErrorLogger.createDiagnosticsLog("OldContractEndDateFaceScan Start");

        try
        {
            results1 = ScanForValue(itemAddress, Convert.ToUInt32(0), Convert.ToUInt32(0), "Scanning for reference pointer to Face Pointer");

            if (results1 == null || results1.Count == 0)
            {
                ErrorLogger.createDiagnosticsLog("OldContractEndDateFaceScan : Couldn't find end of face pointer.");
                return;
            }

            int BASE = ProcessMemory.CurrentProcess.BaseAddress;

            foreach (int result1 in results1)
            {
                DateTime oldContractEndDate2 = ProcessMemory.ReadDate(result1 + DateOffset);

                if ((oldContractEndDate2.Year == oldContractEndDate.Year) &&
                    (oldContractEndDate2.Month == oldContractEndDate.Month) &&
                    (oldContractEndDate2.Day == oldContractEndDate.Day))
                {
                    ErrorLogger.createDiagnosticsLog("Found matching OldContractEndDate : " + (result1 - BASE).ToString("X").PadLeft(8, '0'));
                }
            }
        }

        catch (Exception e)
        {
            ErrorLogger.createDiagnosticsLog("OldContractEndDateFaceScan Error - " + e.Message);
            ErrorLogger.createErrorLog(e, "OldContractEndDateFaceScan Error");
        }
    }

    internal void RunEmptyCheck()
    {
    }

    #endregion

    #region Threaded Scan

    /// <summary>
    /// Splits MemoryRegions into contiguous shares, one per thread, runs ScanBlock on each region
    /// in its own thread, and joins all threads before returning searchResults. EncRef passes write
    /// to offsetsByValue instead, so their returned list stays empty. null is returned when there
    /// are no regions or when setup fails.
    /// </summary>
    internal List<int> ScanThreaded(string description, bool waitForResults, List<NativeMemory.RegionRecord> regions)
    {
        try
        {
            searchResults = new List<int>();

            if (MemoryRegions == null)
            {
                MemoryRegions = CollectReadableBlocks();
            }

            if (MemoryRegions == null || MemoryRegions.Count == 0)
            {
                return null;
            }

            int regionCount = MemoryRegions.Count;
            int offset = 0;
            // The remainder goes to the first threads. With 10 regions and 4 threads, share is 2
            // and remainder is 2, so threads 0 and 1 take 3 regions and threads 2 and 3 take 2,
            // starting at offsets 0, 3, 6 and 8.
            int remainder = regionCount % totalThreads;

            // Any workers left over from an earlier run are aborted before the array is replaced,
            // so two runs never write to the shared fields at the same time.
            StopWorkers();

            _threads = new Thread[totalThreads];

            for (int t = 0; t <= totalThreads - 1; t++)
            {
                try
                {
                    int share = regionCount / totalThreads;

                    if (remainder > 0 && t <= remainder - 1)
                    {
                        share++;
                    }

                    // With fewer regions than threads, share is 0 for the later threads and they
                    // start with an empty array.
                    var blocks = new NativeMemory.RegionRecord[share];

                    for (int k = 0; k < share; k++)
                    {
                        blocks[k] = MemoryRegions[offset + k];
                    }

                    offset += share;

                    // Each thread gets its array through Start(blocks) rather than capturing the
                    // loop variables, so every thread sees only its own share.
                    _threads[t] = new Thread(state =>
                    {
                        // An exception in one worker is logged there and ends only that worker;
                        // the other threads keep scanning.
                        try
                        {
                            foreach (NativeMemory.RegionRecord block in (NativeMemory.RegionRecord[])state)
                            {
                                ScanBlock(block);
                            }
                        }
                        catch (Exception ex)
                        {
                            ErrorLogger.createErrorLog(ex, StringResolver.ResolveString(982732218) + state);
                        }
                    });

                    _threads[t].Name = StringResolver.ResolveString(982731666) + (t + 1);
                    _threads[t].Priority = ThreadPriority.Highest;
                    _threads[t].Start(blocks);
                }
                catch (OutOfMemoryException ex)
                {
                    ErrorLogger.createErrorLog(ex, StringResolver.ResolveString(982731687));
                }
                catch (InvalidOperationException ex)
                {
                    ErrorLogger.createErrorLog(ex, StringResolver.ResolveString(982731752));
                }
                catch (ThreadStateException ex)
                {
                    ErrorLogger.createErrorLog(ex, StringResolver.ResolveString(982731822));
                }
            }

            // Join makes the method block until every worker is done, so searchResults is complete
            // when it is returned.
            for (int t = 0; t < totalThreads; t++)
            {
                try
                {
                    _threads[t].Join();
                }
                catch (ThreadInterruptedException ex)
                {
                    ErrorLogger.createErrorLog(ex, StringResolver.ResolveString(982731887));
                }
                catch (ThreadStateException ex)
                {
                    ErrorLogger.createErrorLog(ex, StringResolver.ResolveString(982731990));
                }
            }

            return searchResults;
        }
        catch (Exception ex)
        {
            ErrorLogger.createErrorLog(ex, StringResolver.ResolveString(982732087));
            return null;
        }
    }

    /// <summary>
    /// Reads one region in chunks of at most ScanRegionSize bytes and tests every 4-byte-aligned
    /// offset within each chunk. NEncoded mode compares against the little-endian bytes of
    /// refBaseOff. EncRef mode keeps runs of similar values, keyed in offsetsByValue. Exceptions
    /// are logged and end this block only.
    /// </summary>
    internal void ScanBlock(NativeMemory.RegionRecord block)
    {
        try
        {
            int bytesRead = 0;
            int address = block.GetStart().ToInt32();
            uint chunkSize = 0;
            uint remaining = Convert.ToUInt32(block.GetEnd().ToInt32());
            byte[] pattern = null;

            if (faceUpdate)
            {
                // For refBaseOff 0x12345678, SwapBytes32 gives 0x78563412, which yields the bytes
                // 78 56 34 12: the order in which a little-endian int sits in memory.
                uint value = Convert.ToUInt32(refBaseOff);
                pattern = HexToBytes(SwapBytes32(value).ToString("X").PadLeft(8, '0'), false);
            }
            else
            {
                ulong value = Convert.ToUInt64(refBaseOff);
                pattern = HexToBytes(SwapBytes64(value).ToString("X").PadLeft(16, '0'), false);
            }

            if (remaining > ScanRegionSize)
            {
                chunkSize = ScanRegionSize;
            }
            else
            {
                chunkSize = remaining;
            }

            byte[] current = new byte[4];
            byte[] neighbour = new byte[4];
            int lastAddress = 0;
            byte[] buffer;
            long readSize;

            while (remaining > 0)
            {
                if (remaining > chunkSize)
                {
                    readSize = chunkSize;
                }
                else
                {
                    readSize = remaining;
                }

                buffer = ProcessMemory.ReadBytesWithCount(Convert.ToInt32(address), Convert.ToUInt32(readSize), out bytesRead);
                uint read = Convert.ToUInt32(bytesRead);

                // A read that returns nothing skips ahead 4096 bytes and tries again, so an
                // unreadable page does not end the block.
                if (read == 0)
                {
                    remaining -= 4096;
                    address += 4096;
                    continue;
                }

                // stride is 5 * 4 + 12 = 32. The loop below stops 32 bytes short of the data read,
                // which keeps every index up to b + 31 inside buffer, so the last 32 bytes of each
                // chunk are not tested as a start.
                int neighbours = 5;
                int stride = neighbours * 4;
                stride += 12;

                ScanVerdict verdict;
                bool matched = true;

                for (int b = 0; b < bytesRead - stride; b += 4)
                {
                    if (pType == ScanMode2.EncRef)
                    {
                        current[0] = buffer[b];
                        current[1] = buffer[b + 1];
                        current[2] = buffer[b + 2];
                        current[3] = buffer[b + 3];

                        matched = true;

                        // ClassifyValue accepts the value only when its top byte is 2 or 3 and its
                        // low three bytes are not all equal.
                        if (ClassifyValue(current) != ScanVerdict.Match)
                            continue;

                        // Checks the four following values, at b + 4 through b + 16; each must
                        // pass CompareNeighbour against the first.
                        for (byte w = 1; w < neighbours; w++)
                        {
                            int t = b + w * 4;

                            neighbour[0] = buffer[t];
                            neighbour[1] = buffer[t + 1];
                            neighbour[2] = buffer[t + 2];
                            neighbour[3] = buffer[t + 3];

                            if ((verdict = CompareNeighbour(neighbour, current)) != ScanVerdict.Match)
                            {
                                matched = false;

                                // On a Skip verdict b jumps to the neighbour's offset, and the
                                // loop's += 4 then resumes just past it.
                                if (verdict == ScanVerdict.Skip)
                                {
                                    b = t;
                                }

                                break;
                            }
                        }

                        if (!matched)
                            continue;

                        // The int that follows the five-value run, at b + 20, must be positive for
                        // the run to count.
                        if (BitConverter.ToInt32(buffer, b + neighbours * 4) <= 0)
                            continue;

                        // lastAddress is local to this call and starts at 0, so the first hit in a
                        // block gets its own address as its distance.
                        int hitAddress = address + b;
                        int distance = hitAddress - lastAddress;
                        lastAddress = hitAddress;

                        int key = BitConverter.ToInt32(current, 0);
                        CodePair pair = new CodePair(key, distance);
                        LinkedList<int> hits = null;

                        // offsetsByValue is the single lock for both maps, since every worker
                        // thread updates them.
                        lock (offsetsByValue)
                        {
                            // The first hit for a value only creates its address list; from the
                            // second hit on, a CodePair for it is also filed under its distance in
                            // linksByOffset.
                            if (offsetsByValue.TryGetValue(key, out hits))
                            {
                                LinkedList<CodePair> links = null;
                                bool isNew = false;

                                if (!linksByOffset.TryGetValue(distance, out links))
                                {
                                    links = new LinkedList<CodePair>();
                                    isNew = true;
                                }

                                links.AddFirst(pair);

                                if (isNew)
                                {
                                    linksByOffset.Add(distance, links);
                                }

                                hits.AddFirst(hitAddress);
                            }
                            else
                            {
                                var newHits = new LinkedList<int>();
                                newHits.AddFirst(hitAddress);
                                offsetsByValue.Add(key, newHits);
                            }
                        }

                        // Together with the loop's += 4 this skips the whole 32-byte run, so a hit
                        // at b = 0 resumes testing at b = 32.
                        b += stride - 4;
                    }
                    else if (pType == ScanMode2.NEncoded)
                    {
                        // faceUpdate selects a 4-byte compare here and an 8-byte compare in the
                        // branch below, matching the pattern width built above.
                        if (faceUpdate)
                        {
                            if (buffer[b] == pattern[0] && buffer[b + 1] == pattern[1] &&
                                buffer[b + 2] == pattern[2] && buffer[b + 3] == pattern[3])
                            {
                                AddResult(address + b);
                            }
                        }
                        else if (b + 7 <= bytesRead - stride &&
                                 buffer[b] == pattern[0] && buffer[b + 1] == pattern[1] &&
                                 buffer[b + 2] == pattern[2] && buffer[b + 3] == pattern[3] &&
                                 buffer[b + 4] == pattern[4] && buffer[b + 5] == pattern[5] &&
                                 buffer[b + 6] == pattern[6] && buffer[b + 7] == pattern[7])
                        {
                            AddResult(address + b);
                        }
                    }
                }

                // Moves on by the bytes actually read, which can be fewer than were asked for.
                address += Convert.ToInt32(read);
                remaining -= read;
            }
        }
        catch (Exception ex)
        {
            ErrorLogger.createErrorLog(ex, StringResolver.ResolveString(982732129));
        }
    }

    /// <summary>
    /// Copies one region into a new file named after its start and end addresses in hex.
    /// FileMode.CreateNew throws when the file already exists, and that is logged like any other
    /// failure.
    /// </summary>
    internal void DumpBlockToFile(NativeMemory.RegionRecord block, string folder)
    {
        try
        {
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            int end = block.GetStart().ToInt32() + block.GetEnd().ToInt32();

            string fileName = StringResolver.ResolveString(982732163) + block.GetStart().ToString("X") +
                              StringResolver.ResolveString(982732172) + end.ToString("X");
            fileName = Path.Combine(folder, fileName);

            using (var file = new FileStream(fileName, FileMode.CreateNew))
            {
                // Sets the file to the full region length before writing, then fills it from the
                // start in chunk order.
                file.SetLength(block.GetEnd().ToInt32());
            }

            using (var output = new BufferedStream(new FileStream(fileName, FileMode.Open)))
            {
                int bytesRead = 0;
                int address = block.GetStart().ToInt32();
                uint chunkSize = 0;
                uint remaining = Convert.ToUInt32(block.GetEnd().ToInt32());

                if (remaining > ScanRegionSize)
                {
                    chunkSize = ScanRegionSize;
                }
                else
                {
                    chunkSize = remaining;
                }

                byte[] buffer;
                long readSize;

                while (remaining > 0)
                {
                    if (remaining > chunkSize)
                    {
                        readSize = chunkSize;
                    }
                    else
                    {
                        readSize = remaining;
                    }

                    buffer = ProcessMemory.ReadBytesWithCount(Convert.ToInt32(address), Convert.ToUInt32(readSize), out bytesRead);
                    output.Write(buffer, 0, bytesRead);

                    uint read = Convert.ToUInt32(bytesRead);

                    // Writing stops at the first empty read, so the rest of the preset file length
                    // stays unwritten.
                    if (read == 0)
                        break;

                    address += Convert.ToInt32(read);
                    remaining -= read;
                }
            }
        }
        catch (Exception ex)
        {
            ErrorLogger.createErrorLog(ex, StringResolver.ResolveString(982732184));
        }
    }

    /// <summary>
    /// Decides whether a neighbour value belongs to the same run as the reference. Low three bytes
    /// that are all equal give Skip. Otherwise a Match needs the same top byte, a top byte of 2 or
    /// 3, and bytes 1 and 2 each within 4 of the reference. For a reference of 10 20 30 02 and a
    /// candidate of 99 22 27 02, the differences are 2 and 3, so the result is Match; byte 0 is
    /// never compared.
    /// </summary>
    static ScanVerdict CompareNeighbour(byte[] candidate, byte[] reference)
    {
        int tolerance = 5;

        if (candidate[0] == candidate[1] && candidate[0] == candidate[2] && candidate[0] == 0)
            return ScanVerdict.Skip;

        if (candidate[0] == candidate[1] && candidate[0] == candidate[2])
            return ScanVerdict.Skip;

        if (candidate[3] == reference[3] && reference[3] > 1 && reference[3] < 4)
        {
            if (candidate[1] == reference[1] && candidate[2] == reference[2])
                return ScanVerdict.Match;

            int diff1 = reference[1] - candidate[1];
            int diff2 = reference[2] - candidate[2];

            if (diff1 < 0)
                diff1 *= -1;

            if (diff2 < 0)
                diff2 *= -1;

            if (diff1 < tolerance && diff2 < tolerance)
                return ScanVerdict.Match;

            return ScanVerdict.Mismatch;
        }

        return ScanVerdict.Mismatch;
    }

    /// <summary>
    /// Read as a little-endian int, value[3] is the most significant byte, so a Match means the int
    /// lies between 0x02000000 and 0x03FFFFFF and its low three bytes are not all the same.
    /// </summary>
    static ScanVerdict ClassifyValue(byte[] value)
    {
        if (value[0] == value[1] && value[0] == value[2] && value[0] == 0)
            return ScanVerdict.Skip;

        if (value[0] == value[1] && value[0] == value[2])
            return ScanVerdict.Skip;

        if (value[3] > 1 && value[3] < 4)
            return ScanVerdict.Match;

        return ScanVerdict.Mismatch;
    }

    /// <summary>
    /// Aborts every live worker from the previous run and then drops the array. Errors from each
    /// abort are logged, and the loop goes on to the next thread.
    /// </summary>
    internal void StopWorkers()
    {
        try
        {
            if (_threads == null)
                return;

            foreach (Thread worker in _threads)
            {
                if (worker == null || !worker.IsAlive)
                    continue;

                if (AppPaths.Settings.DebugMode)
                    ErrorLogger.createDiagnosticsLog(StringResolver.ResolveString(982732272) + worker.Name);

                try
                {
                    worker.Abort();
                }
                catch (System.Security.SecurityException ex)
                {
                    ErrorLogger.createErrorLog(ex);
                }
                catch (ThreadAbortException ex)
                {
                    ErrorLogger.createErrorLog(ex);
                }
            }

            _threads = null;
        }
        catch (Exception ex)
        {
            ErrorLogger.createErrorLog(ex);
        }
    }

    /// <summary>
    /// Adds one hit under the spin lock, because List&lt;int&gt; is written by every worker thread.
    /// The finally block releases the lock only if Enter actually took it.
    /// </summary>
    void AddResult(int address)
    {
        bool hasLock = false;

        try
        {
            slMemoryAddress.Enter(ref hasLock);
            searchResults.Add(address);
        }
        finally
        {
            if (hasLock)
            {
                slMemoryAddress.Exit(false);
            }
        }
    }

    /// <summary>
    /// Writes each hit to the console in hex after a header line; it does nothing before the first
    /// scan.
    /// </summary>
    internal void PrintMatches()
    {
        if (searchResults == null)
            return;

        Console.WriteLine(StringResolver.ResolveString(982732296));

        foreach (int address in searchResults)
        {
            Console.WriteLine(address.ToString("X"));
        }
    }

    /// <summary>
    /// Builds a text table with one line per cached region: start, end, size, access text from Pid
    /// and ParentPid, then the flag, status and Size from the stored descriptor. The region list is
    /// collected first when it has not been filled yet.
    /// </summary>
    internal string DescribeAllBlocks()
    {
        var sb = new StringBuilder();

        if (MemoryRegions == null)
        {
            MemoryRegions = CollectReadableBlocks();
        }

        sb.AppendLine(StringResolver.ResolveString(982732585));

        foreach (NativeMemory.RegionRecord region in MemoryRegions)
        {
            // GetEnd() is used as the length, so the end address is start plus length.
            long end = region.GetStart().ToInt64() + region.GetEnd().ToInt64();

            double sizeofMem = region.GetEnd().ToInt64() / 1024d / 1024d;
            string size_conv = "MB";

            if (sizeofMem < 1)
            {
                sizeofMem = region.GetEnd().ToInt64() / 1024d;
                size_conv = "KB";
            }

            sizeofMem = region.GetEnd().ToInt64();

            NativeMemory.RegionDescriptor info = region.GetRegion();

            string sAllocationProtect = String.Empty;
            string sProtect = String.Empty;

            sAllocationProtect = ((info.Pid & NativeMemory.AccessReadOnly) == NativeMemory.AccessReadOnly ?
                StringResolver.ResolveString(982729199) : StringResolver.ResolveString(982729207));
            sAllocationProtect += ((info.Pid & NativeMemory.AccessWriteOnly) == NativeMemory.AccessWriteOnly ?
                StringResolver.ResolveString(982729215) : StringResolver.ResolveString(982729207));
            sAllocationProtect += ((info.Pid & NativeMemory.AccessReadWrite) == NativeMemory.AccessReadWrite ?
                StringResolver.ResolveString(982729223) : StringResolver.ResolveString(982729207));

            sProtect = ((info.ParentPid & NativeMemory.AccessReadOnly) == NativeMemory.AccessReadOnly ?
                StringResolver.ResolveString(982729199) : StringResolver.ResolveString(982729207));
            sProtect += ((info.ParentPid & NativeMemory.AccessWriteOnly) == NativeMemory.AccessWriteOnly ?
                StringResolver.ResolveString(982729215) : StringResolver.ResolveString(982729207));
            sProtect += ((info.ParentPid & NativeMemory.AccessReadWrite) == NativeMemory.AccessReadWrite ?
                StringResolver.ResolveString(982729223) : StringResolver.ResolveString(982729207));

            sb.AppendLine("0x" + region.GetStart().ToString("X").PadLeft(8, '0') +
                          " - 0x" + end.ToString("X").PadLeft(8, '0') +
                          " : " + ((int)sizeofMem).ToString().PadLeft(5) +
                          " " + size_conv +
                          " " + region.GetEnd().ToString().PadLeft(9) +
                          "   " + sAllocationProtect.PadLeft(10) +
                          "    " + sProtect.PadLeft(10) +
                          "    " + NativeMemory.SectionNames[info.Flags] +
                          "    " + NativeMemory.StatusNames[info.Status] +
                          "    " + info.Size);
        }

        return sb.ToString();
    }

    /// <summary>
    /// Points LinkSlot04 at the address and tries to load a list from it; the change to
    /// LinkSlot04.Address remains after the call. The address is accepted only when exactly 7
    /// continents load and the first has a name.
    /// </summary>
    internal bool IsValidContinentTable(int address)
    {
        // scannerThreads is added to the probed address before LoadList reads through LinkSlot04.
        citi.LinkSlot04.Address = address + scannerThreads;

        List<Continent> continents = DataLoader.GetInstance().LoadList<Continent>(citi.LinkSlot04, StringResolver.ResolveString(982732638), 10, false, false, null);

        if (continents.Count == 7 && !string.IsNullOrEmpty(continents[0].Name))
        {
            if (AppPaths.Settings.DebugMode)
            {
                var sb = new StringBuilder();
                sb.AppendLine(StringResolver.ResolveString(982732651) + address.ToString("X"));

                foreach (Continent continent in continents)
                {
                    sb.AppendLine(StringResolver.ResolveString(982732689) + continent.ID +
                                  StringResolver.ResolveString(982732697) + continent.Name);
                }

                ErrorLogger.createDiagnosticsLog(sb);
            }

            return true;
        }

        return false;
    }

    #endregion

    #region Byte Helpers

    /// <summary>
    /// Parses two hex digits per byte, so "0A1B" gives 0A 1B, and reverse flips the order
    /// afterwards. An odd-length string makes Substring throw on its last character; the error is
    /// then logged and null is returned.
    /// </summary>
    internal static byte[] HexToBytes(string hex, bool reverse)
    {
        try
        {
            int length = hex.Length;
            byte[] bytes = new byte[length / 2];

            for (int i = 0; i < length; i += 2)
            {
                bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
            }

            if (reverse)
            {
                bytes = bytes.Reverse().ToArray();
            }

            return bytes;
        }
        catch (Exception ex)
        {
            ErrorLogger.createErrorLog(ex);
            return null;
        }
    }

    internal static int DateToKey(DateTime date)
    {
        return (date.Year << 16) | ((date.DayOfYear - 1) & 65535);
    }

    /// <summary>
    /// Returns the zero-based day of the year and the year as two little-endian 16-bit values. For
    /// 2 January 2020 this gives 01 00 E4 07, the same bytes as DateToKey's 0x07E40001 stored
    /// little-endian.
    /// </summary>
    internal static byte[] DateToBytes(DateTime date)
    {
        ushort day = ToBigEndianUShort(date.DayOfYear - 1);
        ushort year = ToBigEndianUShort(date.Year);

        string hex = day.ToString("X").PadLeft(4, '0') + year.ToString("X").PadLeft(4, '0');
        return HexToBytes(hex, false);
    }

    /// <summary>
    /// Returns both values as little-endian 16-bit values, first then second, 4 bytes in all.
    /// </summary>
    internal static byte[] PairToBytes(ushort first, ushort second)
    {
        first = SwapBytes16(first);
        second = SwapBytes16(second);

        string hex = first.ToString("X").PadLeft(4, '0') + second.ToString("X").PadLeft(4, '0');
        return HexToBytes(hex, false);
    }

    /// <summary>
    /// Returns first, second and first again as little-endian 32-bit values, 12 bytes in all;
    /// ScanForString searches for this pattern.
    /// </summary>
    internal static byte[] TripleToBytes(uint first, uint second)
    {
        first = SwapBytes32(first);
        second = SwapBytes32(second);

        string hex = first.ToString("X").PadLeft(8, '0') +
                     second.ToString("X").PadLeft(8, '0') +
                     first.ToString("X").PadLeft(8, '0');
        return HexToBytes(hex, false);
    }

    /// <summary>
    /// Convert.ToUInt32 throws OverflowException for a negative value, and this method does not
    /// catch it.
    /// </summary>
    internal static byte[] IntToBytes(int value)
    {
        return UIntToBytes(Convert.ToUInt32(value));
    }

    /// <summary>
    /// Returns the 4 bytes of the value least significant first, for example 0x12345678 as 78 56 34
    /// 12.
    /// </summary>
    internal static byte[] UIntToBytes(uint value)
    {
        value = SwapBytes32(value);

        string hex = value.ToString("X").PadLeft(8, '0');
        return HexToBytes(hex, false);
    }

    /// <summary>
    /// Both ints go through Convert.ToUInt32, so a negative value throws before any pattern is
    /// built.
    /// </summary>
    internal static byte[] BuildPattern(int first, int second, int gap, out string mask)
    {
        return BuildPatternDetailed(Convert.ToUInt32(first), Convert.ToUInt32(second), gap, out mask);
    }

    /// <summary>
    /// Returns first, then gap zero bytes, then second, each value stored little-endian, so gap 2
    /// gives 10 bytes. The mask is one piece, gap filler pieces, then one piece.
    /// </summary>
    internal static byte[] BuildPatternDetailed(uint first, uint second, int gap, out string mask)
    {
        mask = StringResolver.ResolveString(982731263);

        for (int i = 1; i <= gap; i++)
        {
            mask = mask + StringResolver.ResolveString(982732707);
        }

        mask = mask + StringResolver.ResolveString(982731263);

        first = SwapBytes32(first);
        second = SwapBytes32(second);

        string hex = string.Empty;

        if (gap > 0)
        {
            hex = first.ToString("X").PadLeft(8, '0') +
                  0.ToString("X").PadLeft(gap * 2, '0') +
                  second.ToString("X").PadLeft(8, '0');
        }
        else
        {
            hex = first.ToString("X").PadLeft(8, '0') + second.ToString("X").PadLeft(8, '0');
        }

        return HexToBytes(hex, false);
    }

    /// <summary>
    /// Convert.ToUInt16 throws for values outside 0 to 65535; otherwise the two bytes are swapped,
    /// so 2020 (0x07E4) becomes 0xE407.
    /// </summary>
    public static ushort ToBigEndianUShort(int value)
    {
        return SwapBytes16(Convert.ToUInt16(value));
    }

    /// <summary>
    /// A negative short makes Convert.ToUInt16 throw instead of reinterpreting its bits.
    /// </summary>
    public static ushort ShortToBigEndianUShort(short value)
    {
        return SwapBytes16(Convert.ToUInt16(value));
    }

    /// <summary>
    /// Swaps the two bytes, so 0x1234 becomes 0x3412.
    /// </summary>
    public static ushort SwapBytes16(ushort value)
    {
        return (ushort)(((value & 0xFF) << 8) | ((value & 0xFF00) >> 8));
    }

    /// <summary>
    /// Reverses all four bytes, so 0x12345678 becomes 0x78563412.
    /// </summary>
    internal static uint SwapBytes32(uint value)
    {
        return ((value & 0x000000FFu) << 24) |
               ((value & 0x0000FF00u) << 8) |
               ((value & 0x00FF0000u) >> 8) |
               ((value & 0xFF000000u) >> 24);
    }

    /// <summary>
    /// Reverses all eight bytes: each byte moves to the mirrored position, so byte 0 becomes byte
    /// 7.
    /// </summary>
    internal static ulong SwapBytes64(ulong value)
    {
        return ((value & 0x00000000000000FFUL) << 56) |
               ((value & 0x000000000000FF00UL) << 40) |
               ((value & 0x0000000000FF0000UL) << 24) |
               ((value & 0x00000000FF000000UL) << 8) |
               ((value & 0x000000FF00000000UL) >> 8) |
               ((value & 0x0000FF0000000000UL) >> 24) |
               ((value & 0x00FF000000000000UL) >> 40) |
               ((value & 0xFF00000000000000UL) >> 56);
    }

    #endregion
}
