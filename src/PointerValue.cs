using System;

/// <summary>
/// Holds a pointer-sized unsigned value. Merge converts other typed values into it.
/// </summary>
internal sealed class PointerValue : TypedValue
{
    private UIntPtr address;

    public PointerValue()
    {
    }

    public UIntPtr GetAddress()
    {
        return address;
    }

    public void SetAddress(UIntPtr value)
    {
        address = value;
    }

    /// <summary>
    /// Builds a new instance with the same address and value type.
    /// </summary>
    public override TypedValue Clone()
    {
        PointerValue copy = new PointerValue();
        copy.SetAddress(address);
        copy.SetValueType(GetValueType());
        return copy;
    }

    public override object GetRawValue()
    {
        return GetAddress();
    }

    public override void SetRawValue(object value)
    {
        // Only a boxed UIntPtr unboxes here; any other boxed type throws InvalidCastException.
        SetAddress((UIntPtr)value);
    }

    public override ValueKind GetKind()
    {
        return ValueKind.Pointer;
    }

    /// <summary>
    /// Changes this instance in place and returns it. The other value's type is adopted before the
    /// conversion runs.
    /// </summary>
    public override TypedValue Merge(TypedValue other)
    {
        SetValueType(other.GetValueType());
        switch (other.GetKind())
        {
            case ValueKind.Pointer:
                SetAddress(((PointerValue)other).GetAddress());
                break;
            case ValueKind.Bool:
                SetAddress((UIntPtr)(uint)((BoolValue)other).GetByte());
                break;
            case ValueKind.Int:
                // A negative value sign-extends, so -1 becomes all ones. In a 32-bit process the
                // UIntPtr conversion throws OverflowException above uint.MaxValue.
                SetAddress((UIntPtr)(ulong)((IntVariant)other).GetValue());
                break;
            case ValueKind.UShort:
                SetAddress((UIntPtr)(uint)((UShortValue)other).GetUShortValue());
                break;
            case ValueKind.UInt:
                SetAddress((UIntPtr)((UIntValue)other).GetUIntValue());
                break;
            case ValueKind.Long:
                SetAddress((UIntPtr)(ulong)((LongValue)other).GetLongValue());
                break;
            case ValueKind.ULong:
                SetAddress((UIntPtr)((UInt64Value)other).GetValue());
                break;
            case ValueKind.Object:
                // This is an unboxing, so the object must itself be a boxed UIntPtr.
                SetAddress((UIntPtr)((ObjectValue)other).GetObject());
                break;
            case ValueKind.Float:
                // The fraction is dropped, so 3.9 becomes 3.
                SetAddress((UIntPtr)(ulong)((FloatValue)other).GetFloat());
                break;
            case ValueKind.Enum:
                // Convert.ToUInt64 throws OverflowException for a negative enum value.
                SetAddress(new UIntPtr(Convert.ToUInt64((object)((EnumValue)other).GetEnumValue())));
                break;
            case ValueKind.Double:
                SetAddress((UIntPtr)(ulong)((DoubleValue)other).GetDouble());
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
        return this;
    }
}
