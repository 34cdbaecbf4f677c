/// <summary>
/// Wraps a native-size integer. It is the only variant here that accepts FunctionPointer values.
/// </summary>
internal sealed class IntPtrVariant : TypedValue {
    private nint pointer;

    public IntPtrVariant() {
    }

    public nint GetPointer() {
        return pointer;
    }

    public void SetPointer(nint newPointer) {
        pointer = newPointer;
    }

    public override TypedValue Clone() {
        IntPtrVariant copy = new IntPtrVariant();
        copy.SetPointer(pointer);
        copy.SetValueType(GetValueType());
        return copy;
    }

    [System.Runtime.CompilerServices.SpecialNameAttribute]
    public override object GetRawValue() {
        return GetPointer();
    }

    [System.Runtime.CompilerServices.SpecialNameAttribute]
    public override void SetRawValue(object rawValue) {
        // This unboxes directly, so only a boxed nint works. Any other boxed type throws
        // InvalidCastException.
        SetPointer((nint)rawValue);
    }

    [System.Runtime.CompilerServices.SpecialNameAttribute]
    public override ValueKind GetKind() {
        return ValueKind.IntPtr;
    }

    public override TypedValue Merge(TypedValue other) {
        // As in IntVariant, the value type changes even if the switch then throws.
        SetValueType(other.GetValueType());
        ValueKind kind = other.GetKind();
        switch (kind) {
            case ValueKind.IntPtr: {
                SetPointer(((IntPtrVariant)other).GetPointer());
                break;
            }

            case ValueKind.Byte: {
                SetPointer((System.IntPtr)(int)((BoolValue)other).GetByte());
                break;
            }

            case ValueKind.Short: {
                SetPointer((System.IntPtr)(int)((UInt16Variant)other).GetShort());
                break;
            }

            case ValueKind.Int: {
                SetPointer((System.IntPtr)((IntVariant)other).GetValue());
                break;
            }

            case ValueKind.SByte: {
                SetPointer((System.IntPtr)(int)((SByteValue)other).GetValue());
                break;
            }

            case ValueKind.UShort: {
                SetPointer((System.IntPtr)(int)((UShortValue)other).GetUShortValue());
                break;
            }

            case ValueKind.UInt: {
                // Widening through long keeps values above int.MaxValue positive. In a 32-bit
                // process, anything above the IntPtr range throws OverflowException.
                SetPointer((System.IntPtr)(long)((UIntValue)other).GetUIntValue());
                break;
            }

            case ValueKind.Long: {
                SetPointer((System.IntPtr)((LongValue)other).GetLongValue());
                break;
            }

            case ValueKind.ULong: {
                // A ulong above long.MaxValue becomes negative through the long cast.
                SetPointer((System.IntPtr)(long)((UInt64Value)other).GetValue());
                break;
            }

            case ValueKind.Object: {
                // This is an unboxing cast, so the object must be a boxed nint.
                SetPointer((nint)((ObjectValue)other).GetObject());
                break;
            }

            case ValueKind.Float: {
                // Float and double truncate toward zero before widening, so 2.9 becomes 2.
                SetPointer((System.IntPtr)(long)((FloatValue)other).GetFloat());
                break;
            }

            case ValueKind.Enum: {
                // Convert.ToInt64 throws OverflowException for enum values above long.MaxValue.
                SetPointer(new System.IntPtr(System.Convert.ToInt64((object)((EnumValue)other).GetEnumValue())));
                break;
            }

            case ValueKind.Double: {
                SetPointer((System.IntPtr)(long)((DoubleValue)other).GetDouble());
                break;
            }

            case ValueKind.FunctionPointer: {
                MethodReference reference = (MethodReference)other;
                SetPointer(reference.GetFunctionPointer());
                break;
            }

            // Bool and UIntPtr are not handled here and land in this branch.
            default: {
                throw new System.ArgumentOutOfRangeException();
            }
        }

        return this;
    }
}
