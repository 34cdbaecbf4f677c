/// <summary>
/// A kind's C# and CLR names (Int and Int32, ...) are one value; FunctionPointer is Custom2.
/// </summary>
public enum ValueKind
{
    Array = 0,
    Bool = 1,
    Boolean = Bool,
    Byte = 2,
    Char = 3,
    Custom2 = 4,
    Double = 5,
    Enum = 6,
    Float = 7,
    FunctionPointer = Custom2,
    Int = 8,
    Int16 = 9,
    Int32 = Int,
    Int64 = 10,
    IntPtr = 11,
    Long = Int64,
    Nested = 12,
    Object = 13,
    Pointer = 14,
    SByte = 15,
    Short = Int16,
    Single = Float,
    Text = 16,
    UInt = 17,
    UInt16 = 18,
    UInt32 = UInt,
    UInt64 = 19,
    UIntPtr = Pointer,
    ULong = UInt64,
    UShort = UInt16
}
