/// <summary>
/// Base for message processors. Every hook is a no-op or returns a fixed answer, so a subclass
/// overrides only the behaviour it needs.
/// </summary>
internal abstract class MessageProcessor {
    internal ColumnMappingAttribute LinkSlot01;
    internal ColumnMappingAttribute LinkSlot02;
    internal ColumnMappingAttribute LinkSlot03;
    internal ColumnMappingAttribute LinkSlot04;
    internal ColumnMappingAttribute LinkSlot05;
    internal ColumnMappingAttribute LinkSlot06;
    internal ColumnMappingAttribute LinkSlot07;
    /// <summary>
    /// Slots 20 to 29 start as mappings built with -1. The other slots stay null until something
    /// assigns them, so readers of those slots must allow for null.
    /// </summary>
    internal ColumnMappingAttribute LinkSlot20 = new ColumnMappingAttribute(-1);
    internal ColumnMappingAttribute LinkSlot21 = new ColumnMappingAttribute(-1);
    internal ColumnMappingAttribute LinkSlot22 = new ColumnMappingAttribute(-1);
    internal ColumnMappingAttribute LinkSlot23 = new ColumnMappingAttribute(-1);
    internal ColumnMappingAttribute LinkSlot08;
    internal ColumnMappingAttribute LinkSlot09;
    internal ColumnMappingAttribute LinkSlot10;
    internal ColumnMappingAttribute LinkSlot11;
    internal ColumnMappingAttribute LinkSlot12;
    internal ColumnMappingAttribute LinkSlot13;
    internal ColumnMappingAttribute LinkSlot14;
    internal ColumnMappingAttribute LinkSlot15;
    internal ColumnMappingAttribute LinkSlot16;
    internal ColumnMappingAttribute LinkSlot17;
    internal ColumnMappingAttribute LinkSlot18;
    internal ColumnMappingAttribute LinkSlot19;
    internal ColumnMappingAttribute LinkSlot24 = new ColumnMappingAttribute(-1);
    internal ColumnMappingAttribute LinkSlot25 = new ColumnMappingAttribute(-1);
    internal ColumnMappingAttribute LinkSlot26 = new ColumnMappingAttribute(-1);
    internal ColumnMappingAttribute LinkSlot27 = new ColumnMappingAttribute(-1);
    internal ColumnMappingAttribute LinkSlot28 = new ColumnMappingAttribute(-1);
    internal ColumnMappingAttribute LinkSlot29 = new ColumnMappingAttribute(-1);
    internal int FirstCounter;
    internal int SecondCounter;
    internal int ThirdCounter;
    internal int FourthCounter;
    internal int FifthCounter;
    internal int SixthCounter;
    /// <summary>
    /// CurrentCounter starts at -1, while every other counter starts at 0.
    /// </summary>
    internal int CurrentCounter = -1;
    internal int SeventhCounter;
    internal System.Collections.Generic.List<FilterKind> pendingItems = new System.Collections.Generic.List<FilterKind>();
    private byte flags;

    protected MessageProcessor() {
    }

    internal virtual byte GetFlags() {
        return flags;
    }

    internal virtual void SetFlags(byte value) {
        flags = value;
    }

    /// <summary>
    /// Takes from the front, so items come out in the order they were added. A null or empty list
    /// returns default(FilterKind) instead of throwing, which looks the same as a queued default
    /// value.
    /// </summary>
    internal FilterKind DequeueItem() {
        if (pendingItems == null || pendingItems.Count == 0) {
            return default(FilterKind);
        }

        FilterKind item = pendingItems[0];
        pendingItems.RemoveAt(0);
        return item;
    }

    internal virtual void Reset() {
    }

    internal virtual bool HasPending() {
        return false;
    }

    internal virtual bool CanAccept(FilterKind kind) {
        return true;
    }

    internal virtual bool IsFinished() {
        return false;
    }

    internal virtual void OnStateChanged(MemoryScanner scanner) {
    }

    internal virtual void OnStateRestored(MemoryScanner scanner) {
    }

    internal virtual void Flush() {
    }
}
