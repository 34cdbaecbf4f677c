/*
 * Holds one 32-bit unsigned integer behind the TypedValue interface. Raw set and Merge both narrow
 * other numeric types with unchecked C# casts rather than Convert, so out-of-range inputs wrap or
 * truncate instead of throwing. Clone gives an independent copy with the same value type.
 */
using System;

internal sealed class UIntValue : TypedValue
{
    private uint value;

    public uint GetUIntValue()
    {
        return this.value;
    }

    public void SetUIntValue(uint a)
    {
        this.value = a;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override object GetRawValue()
    {
        return this.GetUIntValue();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override void SetRawValue(object a)
    {
        // Signed and 64-bit inputs are cast directly: int -1 becomes 4294967295 and long
        // 4294967296 becomes 0, where Convert.ToUInt32 would throw an OverflowException for both.
        if (a is short)
        {
            this.SetUIntValue((uint)((short)a));
            return;
        }
        if (a is int)
        {
            this.SetUIntValue((uint)((int)a));
            return;
        }
        if (a is long)
        {
            this.SetUIntValue((uint)((long)a));
            return;
        }
        if (a is ulong)
        {
            this.SetUIntValue((uint)((ulong)a));
            return;
        }
        // Floating inputs are cut toward zero, so 3.9 becomes 3, where Convert.ToUInt32 would
        // round to 4.
        if (a is float)
        {
            this.SetUIntValue((uint)((float)a));
            return;
        }
        if (a is double)
        {
            this.SetUIntValue((uint)((double)a));
            return;
        }
        // Remaining types, such as byte, ushort, decimal or a numeric string, go through
        // Convert.ToUInt32, which throws for values it cannot represent; a null source gives 0.
        this.SetUIntValue(Convert.ToUInt32(a));
    }

    public override TypedValue Clone()
    {
        UIntValue copy = new UIntValue();
        copy.SetUIntValue(this.value);
        copy.SetValueType(this.GetValueType());
        return copy;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind GetKind()
    {
        return ValueKind.UInt32;
    }

    public override TypedValue Merge(TypedValue a)
    {
        // Copied before the switch, so an unsupported kind throws after the value type has already
        // changed.
        this.SetValueType(a.GetValueType());
        switch (a.GetKind())
        {
            case ValueKind.Boolean:
                // true becomes 1 and false becomes 0.
                this.SetUIntValue(Convert.ToByte(((BoolValue2)a).GetBoolValue()));
                break;
            case ValueKind.Byte:
                this.SetUIntValue(((BoolValue)a).GetByte());
                break;
            case ValueKind.Int16:
                // Negative short, int and sbyte values wrap, so -1 becomes 4294967295.
                this.SetUIntValue((uint)((UInt16Variant)a).GetShort());
                break;
            case ValueKind.Int32:
                this.SetUIntValue((uint)((IntVariant)a).GetValue());
                break;
            case ValueKind.SByte:
                this.SetUIntValue((uint)((SByteValue)a).GetValue());
                break;
            case ValueKind.UInt16:
                this.SetUIntValue(((UShortValue)a).GetUShortValue());
                break;
            case ValueKind.UInt32:
                this.SetUIntValue(((UIntValue)a).GetUIntValue());
                break;
            case ValueKind.Int64:
                // Only the low 32 bits are kept, so 4294967297 becomes 1.
                this.SetUIntValue((uint)((LongValue)a).GetLongValue());
                break;
            case ValueKind.UInt64:
                this.SetUIntValue((uint)((UInt64Value)a).GetValue());
                break;
            case ValueKind.Enum:
                this.SetUIntValue(Convert.ToUInt32((object)((EnumValue)a).GetEnumValue()));
                break;
            case ValueKind.Object:
                // Convert.ToUInt32 gives 0 for a null object and throws for negative values.
                this.SetUIntValue(Convert.ToUInt32(((ObjectValue)a).GetObject()));
                break;
            case ValueKind.IntPtr:
                this.SetUIntValue((uint)(int)((IntPtrVariant)a).GetPointer());
                break;
            case ValueKind.UIntPtr:
                this.SetUIntValue((uint)((PointerValue)a).GetAddress());
                break;
            case ValueKind.Single:
                this.SetUIntValue((uint)((FloatValue)a).GetFloat());
                break;
            case ValueKind.Double:
                this.SetUIntValue((uint)((DoubleValue)a).GetDouble());
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
        return this;
    }
}
