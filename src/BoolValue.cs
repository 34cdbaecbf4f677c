/*
 * Stores one byte as a TypedValue. SetRawValue and Merge convert any incoming object with
 * Convert.ToByte, and Merge also takes the other value's type and returns this same instance.
 * Clone copies both the byte and the type into a new object.
 */
using System;

/// <summary>
/// Byte wrapper (beside BoolValue2, which wraps bool); other kinds are converted from their raw value.
/// </summary>
internal sealed class BoolValue : TypedValue
{
    private byte value;

    public override object GetRawValue()
    {
        return this.value;
    }

    public override void SetRawValue(object a)
    {
        // Convert.ToByte returns 0 for null and throws OverflowException for anything outside 0 to
        // 255, such as 300. Merge converts the same way.
        this.value = Convert.ToByte(a);
    }

    public override ValueKind GetKind()
    {
        return ValueKind.Byte;
    }

    public override TypedValue Merge(TypedValue a)
    {
        this.SetValueType(a.GetValueType());
        this.value = Convert.ToByte(a.GetRawValue());
        return this;
    }

    public override TypedValue Clone()
    {
        BoolValue copy = new BoolValue();
        copy.value = this.value;
        copy.SetValueType(this.GetValueType());
        return copy;
    }

    public byte GetByte()
    {
        return this.value;
    }

    public void SetByte(byte a)
    {
        this.value = a;
    }
}
