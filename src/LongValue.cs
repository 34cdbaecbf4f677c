/*
 * Holds one 64-bit signed integer behind the TypedValue interface. SetRawValue turns a boxed value
 * into a long, Merge copies another TypedValue's number into this one by switching on its kind,
 * and Clone makes an independent copy with the same recorded value type. Narrowing in both paths
 * uses unchecked C# casts, so large unsigned values wrap and floating values are cut toward zero.
 */
using System;

internal sealed class LongValue : TypedValue
{
    private long value;

    [System.Runtime.CompilerServices.SpecialName]
    public override object GetRawValue()
    {
        return this.GetLongValue();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override void SetRawValue(object a)
    {
        // ulong, float and double are cast directly rather than passed to Convert.ToInt64, which
        // would throw for a ulong above long.MaxValue and would round floating values; here
        // ulong.MaxValue becomes -1 and 2.7 becomes 2 rather than 3.
        if (a is ulong)
        {
            this.SetLongValue((long)((ulong)a));
            return;
        }
        if (a is float)
        {
            this.SetLongValue((long)((float)a));
            return;
        }
        if (a is double)
        {
            this.SetLongValue((long)((double)a));
            return;
        }
        // Every other type goes through Convert.ToInt64, which gives 0 for null, parses numeric
        // strings and throws for values it cannot convert.
        this.SetLongValue(Convert.ToInt64(a));
    }

    public override TypedValue Clone()
    {
        LongValue copy = new LongValue();
        copy.SetLongValue(this.value);
        copy.SetValueType(this.GetValueType());
        return copy;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind GetKind()
    {
        return ValueKind.Int64;
    }

    public override TypedValue Merge(TypedValue a)
    {
        // The value type is taken from the source before the switch, so a rejected kind still
        // changes it.
        this.SetValueType(a.GetValueType());
        switch (a.GetKind())
        {
            case ValueKind.Boolean:
                // Convert.ToByte maps true to 1 and false to 0.
                this.SetLongValue(Convert.ToByte(((BoolValue2)a).GetBoolValue()));
                break;
            case ValueKind.Int32:
                this.SetLongValue(((IntVariant)a).GetValue());
                break;
            case ValueKind.Int64:
                this.SetLongValue(((LongValue)a).GetLongValue());
                break;
            case ValueKind.Int16:
                this.SetLongValue(((UInt16Variant)a).GetShort());
                break;
            case ValueKind.UInt32:
                this.SetLongValue(((UIntValue)a).GetUIntValue());
                break;
            case ValueKind.UInt64:
                // Unchecked cast: values above long.MaxValue wrap to negative numbers.
                this.SetLongValue((long)((UInt64Value)a).GetValue());
                break;
            case ValueKind.UInt16:
                this.SetLongValue(((UShortValue)a).GetUShortValue());
                break;
            case ValueKind.IntPtr:
                this.SetLongValue((long)((IntPtrVariant)a).GetPointer());
                break;
            case ValueKind.UIntPtr:
                this.SetLongValue((long)(ulong)((PointerValue)a).GetAddress());
                break;
            case ValueKind.Object:
                this.SetLongValue(Convert.ToInt64(((ObjectValue)a).GetObject()));
                break;
            case ValueKind.SByte:
                this.SetLongValue(((SByteValue)a).GetValue());
                break;
            case ValueKind.Byte:
                this.SetLongValue(((BoolValue)a).GetByte());
                break;
            case ValueKind.Enum:
                this.SetLongValue(Convert.ToInt64((object)((EnumValue)a).GetEnumValue()));
                break;
            case ValueKind.Single:
                // Float and double sources are truncated toward zero, so -3.9 becomes -3.
                this.SetLongValue((long)((FloatValue)a).GetFloat());
                break;
            case ValueKind.Double:
                this.SetLongValue((long)((DoubleValue)a).GetDouble());
                break;
            // Any kind without a case above throws, leaving the number unchanged but the value
            // type already replaced.
            default:
                throw new ArgumentOutOfRangeException();
        }
        return this;
    }

    public long GetLongValue()
    {
        return this.value;
    }

    public void SetLongValue(long a)
    {
        this.value = a;
    }
}
