/// <summary>
/// Wraps an int. Merge takes another value's type and converts its payload to int.
/// </summary>
internal sealed class IntVariant : TypedValue {
    private int value;

    public IntVariant() {
    }

    public int GetValue() {
        return value;
    }

    public void SetValue(int newValue) {
        value = newValue;
    }

    [System.Runtime.CompilerServices.SpecialNameAttribute]
    public override object GetRawValue() {
        return GetValue();
    }

    /// <summary>
    /// Casting long, uint or ulong keeps the low 32 bits; uint 4294967295 becomes -1. Float and
    /// double truncate toward zero, so 2.9 becomes 2.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialNameAttribute]
    public override void SetRawValue(object rawValue) {
        if (rawValue is long) {
            SetValue((int)(long)rawValue);
        } else if (rawValue is ushort) {
            SetValue((ushort)rawValue);
        } else if (rawValue is uint) {
            SetValue((int)(uint)rawValue);
        } else if (rawValue is ulong) {
            SetValue((int)(ulong)rawValue);
        } else if (rawValue is float) {
            SetValue((int)(float)rawValue);
        } else if (rawValue is double) {
            SetValue((int)(double)rawValue);
        } else {
            // Other types go through Convert.ToInt32, which rounds halves to even, throws
            // OverflowException out of range and turns null into 0.
            SetValue(System.Convert.ToInt32(rawValue));
        }
    }

    public override TypedValue Clone() {
        IntVariant copy = new IntVariant();
        copy.SetValue(value);
        copy.SetValueType(GetValueType());
        return copy;
    }

    [System.Runtime.CompilerServices.SpecialNameAttribute]
    public override ValueKind GetKind() {
        return ValueKind.Int;
    }

    public override TypedValue Merge(TypedValue other) {
        // The value type changes before the switch, so it stays changed even when an unsupported
        // kind throws.
        SetValueType(other.GetValueType());
        switch (other.GetKind()) {
            case ValueKind.Bool: {
                // A true value becomes 1 and false becomes 0.
                SetValue(System.Convert.ToByte(((BoolValue2)other).GetBoolValue()));
                break;
            }

            case ValueKind.Byte: {
                SetValue(((BoolValue)other).GetByte());
                break;
            }

            case ValueKind.Short: {
                SetValue(((UInt16Variant)other).GetShort());
                break;
            }

            case ValueKind.Int: {
                SetValue(((IntVariant)other).GetValue());
                break;
            }

            case ValueKind.SByte: {
                SetValue(((SByteValue)other).GetValue());
                break;
            }

            case ValueKind.UShort: {
                SetValue(((UShortValue)other).GetUShortValue());
                break;
            }

            case ValueKind.Long: {
                // Long, Enum and Object throw OverflowException beyond the int range. ULong, UInt
                // and IntPtr wrap instead, so ulong 3000000000 becomes -1294967296.
                SetValue(System.Convert.ToInt32(((LongValue)other).GetLongValue()));
                break;
            }

            case ValueKind.Enum: {
                SetValue(System.Convert.ToInt32((object)((EnumValue)other).GetEnumValue()));
                break;
            }

            case ValueKind.Object: {
                SetValue(System.Convert.ToInt32(((ObjectValue)other).GetObject()));
                break;
            }

            case ValueKind.IntPtr: {
                SetValue((int)((IntPtrVariant)other).GetPointer());
                break;
            }

            case ValueKind.UIntPtr: {
                // Narrows through uint, which keeps only the low 32 bits of the address.
                SetValue((int)(uint)(System.UIntPtr)((PointerValue)other).GetAddress());
                break;
            }

            case ValueKind.Float: {
                SetValue((int)((FloatValue)other).GetFloat());
                break;
            }

            case ValueKind.Double: {
                SetValue((int)((DoubleValue)other).GetDouble());
                break;
            }

            case ValueKind.ULong: {
                SetValue((int)((UInt64Value)other).GetValue());
                break;
            }

            case ValueKind.UInt: {
                SetValue((int)((UIntValue)other).GetUIntValue());
                break;
            }

            // Unlisted kinds, including FunctionPointer, throw after the value type has already
            // changed.
            default: {
                throw new System.ArgumentOutOfRangeException();
            }
        }

        return this;
    }
}
