/*
 * Wraps a native library named memreader through P/Invoke to read and write raw memory at absolute
 * addresses, walk memory regions and reach its other exported entry points. It also defines plain
 * structs and an enum for describing regions and page protections. ReadMemory and WriteMemory take
 * a pid argument but pass only address, size and buffer to the native calls. The two name tables
 * are resolved through StringResolver when the class is initialised.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

public sealed partial class NativeMemory
{
    /// <summary>
    /// ReadWrite is 4 rather than ReadOnly|WriteOnly (3), so these are separate codes and cannot be
    /// OR-combined.
    /// </summary>
    public static int AccessNone = 0;
    public static int AccessReadOnly = 1;
    public static int AccessWriteOnly = 2;
    public static int AccessReadWrite = 4;
    /// <summary>
    /// Filled once during static initialisation, so StringResolver must be usable before
    /// NativeMemory is first touched.
    /// </summary>
    public static string[] SectionNames = new string[4]
    {
        StringResolver.ResolveString(982715434),
        StringResolver.ResolveString(982715446),
        StringResolver.ResolveString(982715457),
        StringResolver.ResolveString(982715468)
    };
    public static string[] StatusNames = new string[6]
    {
        StringResolver.ResolveString(982715486),
        StringResolver.ResolveString(982715500),
        StringResolver.ResolveString(982715513),
        StringResolver.ResolveString(982715530),
        StringResolver.ResolveString(982715544),
        StringResolver.ResolveString(982715559)
    };

    [DllImport("memreader", EntryPoint = "teste")]
    public static extern int Teste(ref IntPtr file);

    [DllImport("memreader", EntryPoint = "readBytes")]
    public static extern int ReadBytes(ulong address, uint size, [In, Out] byte[] buffer, ref IntPtr bytes_read);

    /// <summary>
    /// The pid is not used. bytes_read starts at zero and is passed by reference so readBytes can
    /// write the count, and the native status is returned unchanged.
    /// </summary>
    public static int ReadMemory(IntPtr pid, ulong addr, [In, Out] byte[] buffer, uint size, out IntPtr bytes_read)
    {
        IntPtr num = default(IntPtr);
        bytes_read = num;
        return ReadBytes(addr, size, buffer, ref bytes_read);
    }

    /// <summary>
    /// The pid is not used, and bytes_write is always zero on return because writeBytes takes no
    /// count argument; only the native status comes back.
    /// </summary>
    public static int WriteMemory(IntPtr pid, ulong addr, [In, Out] byte[] buffer, uint size, out IntPtr bytes_write)
    {
        IntPtr num = default(IntPtr);
        bytes_write = num;
        int num1 = WriteBytes(addr, size, buffer);
        return num1;
    }

    [DllImport("memreader", EntryPoint = "writeBytes")]
    public static extern int WriteBytes(ulong address, uint size, [In, Out] byte[] buffer);

    /// <summary>
    /// Returns a zero pointer for every input without allocating anything.
    /// </summary>
    public static IntPtr StubAllocate(uint pid, int rw_permission, uint address)
    {
        return new IntPtr(0);
    }

    [DllImport("memreader", EntryPoint = "openProcess")]
    public static extern int OpenProcess(IntPtr pid);

    [DllImport("memreader", EntryPoint = "braca")]
    public static extern void Braca();

    [DllImport("memreader", EntryPoint = "initFMRTE")]
    public static extern int InitFMRTE(StringBuilder str);

    [DllImport("memreader", EntryPoint = "amIWorthy")]
    public static extern bool AmIWorthy();

    [DllImport("memreader", EntryPoint = "finishHim")]
    public static extern void FinishHim();

    [DllImport("memreader", EntryPoint = "getProcessName", CharSet = CharSet.Auto)]
    public static extern IntPtr GetProcessName(IntPtr pid);

    [DllImport("memreader", EntryPoint = "getUID")]
    public static extern int GetUID();

    /// <summary>
    /// address, remainingSize and objectName are passed by reference so the native side can update
    /// them, and info receives the region data; RegionDescriptor's sequential field order must
    /// match the native struct for this marshalling to line up.
    /// </summary>
    [DllImport("memreader", EntryPoint = "fmrte_mach_vm_region")]
    public static extern NativeMemory.QueryStatus FmrteMachVmRegion(ref ulong address, ref NativeMemory.RegionDescriptor info, ref ulong remainingSize, ref ulong objectName);

    public struct MemoryRegionInfo
    {
        public IntPtr BaseAddress;
        public IntPtr Offset;
        public uint Protection;
        public IntPtr RegionSize;
        public uint MaxProtection;
        public uint Inheritance;
        public uint UserTag;

        public override string ToString()
        {
            // The end address is base plus size; base 4096 with size 8192 gives 12288.
            long num = this.BaseAddress.ToInt64() + this.RegionSize.ToInt64();
            // Both addresses are padded with zeros to at least 8 characters. Protection is printed
            // once through PageProtection and once as a raw number, and a combined value such as
            // 4|256 = 260 has no member of its own, so its enum text is just 260.
            return StringResolver.ResolveString(982729231) + this.BaseAddress.ToInt64().ToString(StringResolver.ResolveString(982729158)).PadLeft(8, '0') + StringResolver.ResolveString(982729251) + num.ToString(StringResolver.ResolveString(982729158)).PadLeft(8, '0') + StringResolver.ResolveString(982729271) + this.RegionSize.ToInt64().ToString().PadLeft(9) + StringResolver.ResolveString(982715357) + ((NativeMemory.PageProtection)this.Protection).ToString().PadLeft(22) + StringResolver.ResolveString(982715390) + this.Protection.ToString().PadLeft(5) + StringResolver.ResolveString(982715405) + this.MaxProtection.ToString().PadLeft(5) + StringResolver.ResolveString(982715420) + this.UserTag.ToString().PadLeft(5);
        }
    }

    /// <summary>
    /// Pairs a RegionDescriptor with start and end pointers. It only stores the values and does not
    /// check that start comes before end.
    /// </summary>
    public sealed class RegionRecord
    {
        private NativeMemory.RegionDescriptor region;
        private IntPtr start;
        private IntPtr end;

        public RegionRecord(NativeMemory.RegionDescriptor region, IntPtr start, IntPtr end)
        {
            this.SetRegion(region);
            this.SetStart(start);
            this.SetEnd(end);
        }

        public NativeMemory.RegionDescriptor GetRegion()
        {
            return this.region;
        }

        public void SetRegion(NativeMemory.RegionDescriptor value)
        {
            this.region = value;
        }

        public IntPtr GetStart()
        {
            return this.start;
        }

        public void SetStart(IntPtr value)
        {
            this.start = value;
        }

        public IntPtr GetEnd()
        {
            return this.end;
        }

        public void SetEnd(IntPtr value)
        {
            this.end = value;
        }
    }

    /// <summary>
    /// Each member is a single bit from 1 to 1024, and without a Flags attribute ToString only
    /// gives a name for an exact single value.
    /// </summary>
    public enum PageProtection : uint
    {
        PAGE_EXECUTE = 16, // 0x00000010
        PAGE_EXECUTE_READ = 32, // 0x00000020
        PAGE_EXECUTE_READWRITE = 64, // 0x00000040
        PAGE_EXECUTE_WRITECOPY = 128, // 0x00000080
        PAGE_NOACCESS = 1,
        PAGE_READONLY = 2,
        PAGE_READWRITE = 4,
        PAGE_WRITECOPY = 8,
        PAGE_GUARD = 256, // 0x00000100
        PAGE_NOCACHE = 512, // 0x00000200
        PAGE_WRITECOMBINE = 1024, // 0x00000400
    }

    public struct RegionDescriptor
    {
        public int Pid;
        public int ParentPid;
        public uint Flags;
        public uint Size;
        public uint Usage;
        public uint Count;
        public int Status;
        public ushort Kind;
    }
}
