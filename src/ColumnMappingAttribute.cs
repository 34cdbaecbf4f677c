/*
 * An attribute that stores offsets into the current process and turns them into addresses or
 * memory reads. Low, high and relative offsets are each shifted by
 * ProcessMemory.CurrentProcess.BaseAddress only while UseBaseAddress is true. GetFullAddress packs
 * the low and high results into one 64-bit value. ResolveTarget and ResolveValue both read a
 * 32-bit value at the base-relative address and add ElementOffset, and IsPointerTarget then picks
 * which address is used.
 */
using System;

sealed partial class ColumnMappingAttribute : Attribute {
  private long address;
  private bool isReadOnly;
  private bool isPointerTarget;
  private bool useBaseAddress;
  private int elementOffset;
  private int relativeOffset;
  private gm kind;
  private int offsetLow;
  private int offsetHigh;

  public ColumnMappingAttribute(int lowOffset, int highOffset, int baseOffset, int itemOffset) {
    this.IsReadOnly = true;
    this.UseBaseAddress = true;
    this.Kind = default(gm);
    this.Address = -1;
    this.IsPointerTarget = false;
  }

  /// <summary>
  /// UseBaseAddress keeps its default of false here, unlike in the four-argument constructor.
  /// </summary>
  public ColumnMappingAttribute() {
    this.IsReadOnly = true;
    this.IsPointerTarget = false;
  }

  /// <summary>
  /// Only RelativeOffset is set, so the base address is not added unless UseBaseAddress is set
  /// afterwards.
  /// </summary>
  public ColumnMappingAttribute(int offset) {
    this.RelativeOffset = offset;
  }
  public long Address {
    get {
      return address;
    }
    set {
      address = value;
    }
  }

  public bool IsReadOnly {
    get {
      return isReadOnly;
    }
    set {
      isReadOnly = value;
    }
  }

  public bool IsPointerTarget {
    get {
      return isPointerTarget;
    }
    set {
      isPointerTarget = value;
    }
  }

  public bool UseBaseAddress {
    get {
      return useBaseAddress;
    }
    set {
      useBaseAddress = value;
    }
  }

  public int ElementOffset {
    get {
      return elementOffset;
    }
    set {
      elementOffset = value;
    }
  }

  public int RelativeOffset {
    get {
      return relativeOffset;
    }
    set {
      relativeOffset = value;
    }
  }

  public gm Kind {
    get {
      return kind;
    }
    set {
      kind = value;
    }
  }

  public int OffsetLow {
    get {
      return offsetLow;
    }
    set {
      offsetLow = value;
    }
  }

  public int OffsetHigh {
    get {
      return offsetHigh;
    }
    set {
      offsetHigh = value;
    }
  }

  public int GetLowAddress() {
    int low = OffsetLow;
    // The sum is int arithmetic, so in an unchecked context it wraps instead of throwing if it
    // passes int range.
    if (UseBaseAddress) {
      low += ProcessMemory.CurrentProcess.BaseAddress;
    }
    return low;
  }

  public int GetHighAddress() {
    int high = OffsetHigh;
    if (UseBaseAddress) {
      high += ProcessMemory.CurrentProcess.BaseAddress;
    }
    return high;
  }

  public long GetFullAddress() {
    int low = GetLowAddress();
    int high = GetHighAddress();
    // Casting low to uint stops a negative low from sign-extending over the high half: high 1 and
    // low -1 give 0x1FFFFFFFF, not -1.
    long full = (((long) high) << 32) | (uint) low;
    return full;
  }

  public int GetBaseRelativeAddress() {
    int relative = RelativeOffset;
    if (UseBaseAddress) {
      relative += ProcessMemory.CurrentProcess.BaseAddress;
    }
    return relative;
  }

  /// <summary>
  /// A read of 0x1000 with ElementOffset 8 gives 0x1008. That sum is returned when IsPointerTarget
  /// is set; otherwise a second read is made there.
  /// </summary>
  public int ResolveTarget() {
    int location = GetBaseRelativeAddress();
    int target = (ProcessMemory.ReadInt32(location) + ElementOffset);
    if (IsPointerTarget) {
      return target;
    }
    int resolved = ProcessMemory.ReadInt32(target);
    return resolved;
  }

  public int ResolveValue() {
    int location = GetBaseRelativeAddress();
    int target = (ProcessMemory.ReadInt32(location) + ElementOffset);
    if (IsPointerTarget) {
      // With IsPointerTarget set, GetRecordCount gets the base-relative location itself rather
      // than the computed target.
      return ProcessMemory.GetRecordCount(location, 4);
    } else {
      return ProcessMemory.GetRecordCount(target, 4);
    }
  }
}
