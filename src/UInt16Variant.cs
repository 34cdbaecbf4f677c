/*
 * Stores one signed 16-bit short as a TypedValue. SetRawValue and Merge convert the incoming
 * object with Convert.ToInt16, and Merge also takes the other value's type and returns this same
 * instance. Clone copies both the number and the type.
 */
using System;

/// <summary>
/// Short wrapper; other kinds are converted from their raw value.
/// </summary>
internal sealed class UInt16Variant : TypedValue
{
    private short value;

    public override object GetRawValue()
    {
        return this.value;
    }

    public override void SetRawValue(object a)
    {
        // Convert.ToInt16 returns 0 for null and throws OverflowException outside -32768 to 32767,
        // for example for 40000.
        this.value = Convert.ToInt16(a);
    }

    public override ValueKind GetKind()
    {
        return ValueKind.Short;
    }

    public override TypedValue Merge(TypedValue a)
    {
        this.SetValueType(a.GetValueType());
        this.value = Convert.ToInt16(a.GetRawValue());
        return this;
    }

    public override TypedValue Clone()
    {
        UInt16Variant copy = new UInt16Variant();
        copy.value = this.value;
        copy.SetValueType(this.GetValueType());
        return copy;
    }

    public short GetShort()
    {
        return this.value;
    }

    public void SetShort(short a)
    {
        this.value = a;
    }
}
