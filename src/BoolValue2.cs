/*
 * Holds one bool behind the TypedValue interface. Raw get and set go through Convert.ToBoolean,
 * Clone copies the flag and the recorded value type, and Merge overwrites this instance from
 * another TypedValue by switching on that value's kind and casting it to the matching concrete
 * class. Numeric sources become true when non-zero and false when zero.
 */
using System;

internal sealed class BoolValue2 : TypedValue
{
    private bool value;

    [System.Runtime.CompilerServices.SpecialName]
    public override object GetRawValue()
    {
        return this.GetBoolValue();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override void SetRawValue(object a)
    {
        // Convert.ToBoolean accepts numbers, where non-zero gives true, and the strings "True" and
        // "False" in any letter case; other strings or non-convertible objects throw, and the old
        // value stays in place.
        this.SetBoolValue(Convert.ToBoolean(a));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind GetKind()
    {
        return ValueKind.Boolean;
    }

    public override TypedValue Merge(TypedValue a)
    {
        // The source's value type is copied before the switch, so an unsupported kind that throws
        // below still leaves this instance carrying the new type with the old bool.
        this.SetValueType(a.GetValueType());
        // Each case casts to the class that reports that kind, so a TypedValue whose GetKind
        // disagrees with its concrete class fails with an InvalidCastException; an IntVariant
        // holding 5 sets true, and one holding 0 sets false.
        switch (a.GetKind())
        {
            case ValueKind.Boolean:
                this.SetBoolValue(((BoolValue2)a).GetBoolValue());
                break;
            case ValueKind.Int32:
                this.SetBoolValue(Convert.ToBoolean(((IntVariant)a).GetValue()));
                break;
            case ValueKind.Int64:
                this.SetBoolValue(Convert.ToBoolean(((LongValue)a).GetLongValue()));
                break;
            case ValueKind.Int16:
                this.SetBoolValue(Convert.ToBoolean(((UInt16Variant)a).GetShort()));
                break;
            case ValueKind.UInt32:
                this.SetBoolValue(Convert.ToBoolean(((UIntValue)a).GetUIntValue()));
                break;
            case ValueKind.UInt64:
                this.SetBoolValue(Convert.ToBoolean(((UInt64Value)a).GetValue()));
                break;
            case ValueKind.UInt16:
                this.SetBoolValue(Convert.ToBoolean(((UShortValue)a).GetUShortValue()));
                break;
            case ValueKind.IntPtr:
                this.SetBoolValue(Convert.ToBoolean((object)((IntPtrVariant)a).GetPointer()));
                break;
            case ValueKind.UIntPtr:
                this.SetBoolValue(Convert.ToBoolean((object)((PointerValue)a).GetAddress()));
                break;
            case ValueKind.Object:
                // Convert.ToBoolean of a null object gives false.
                this.SetBoolValue(Convert.ToBoolean(((ObjectValue)a).GetObject()));
                break;
            case ValueKind.SByte:
                this.SetBoolValue(Convert.ToBoolean(((SByteValue)a).GetValue()));
                break;
            case ValueKind.Byte:
                this.SetBoolValue(Convert.ToBoolean(((BoolValue)a).GetByte()));
                break;
            case ValueKind.Enum:
                this.SetBoolValue(Convert.ToBoolean((object)((EnumValue)a).GetEnumValue()));
                break;
            // Kinds with no case here, such as Single and Double, throw rather than convert.
            default:
                throw new ArgumentOutOfRangeException();
        }
        return this;
    }

    /// <summary>
    /// The copy is independent: later SetBoolValue calls on either instance do not affect the
    /// other.
    /// </summary>
    public override TypedValue Clone()
    {
        BoolValue2 copy = new BoolValue2();
        copy.SetBoolValue(this.value);
        copy.SetValueType(this.GetValueType());
        return copy;
    }

    public bool GetBoolValue()
    {
        return this.value;
    }

    public void SetBoolValue(bool a)
    {
        this.value = a;
    }
}
