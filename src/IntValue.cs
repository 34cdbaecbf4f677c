/*
 * Stores a 32-bit int that callers reach only through GetIntValue and SetIntValue, because the
 * object-based raw accessors throw. Merge copies the value type and the int from another
 * Int32-kind value, and Clone returns an independent copy carrying both.
 */
using System;

internal sealed class IntValue : TypedValue
{
    private int intValue;

    public IntValue()
    {
    }

    public int GetIntValue()
    {
        return this.intValue;
    }

    public void SetIntValue(int a)
    {
        this.intValue = a;
    }

    public override object GetRawValue()
    {
        throw new InvalidOperationException();
    }

    public override void SetRawValue(object a)
    {
        throw new InvalidOperationException();
    }

    public override ValueKind GetKind()
    {
        return ValueKind.Int32;
    }

    public override bool IsAssignable()
    {
        return true;
    }

    public override TypedValue Merge(TypedValue a)
    {
        // The value type is copied before the kind check, so a non-Int32 argument has already
        // overwritten it when the exception is thrown.
        this.SetValueType(a.GetValueType());
        ValueKind b = a.GetKind();
        if (b == ValueKind.Int32)
        {
            // The cast relies on the reported kind, so an Int32-kind value of another class would
            // throw InvalidCastException.
            this.SetIntValue(((IntValue)a).GetIntValue());
        }
        else
        {
            throw new ArgumentOutOfRangeException();
        }

        return this;
    }

    public override TypedValue Clone()
    {
        IntValue a = new IntValue();
        a.SetIntValue(this.intValue);
        a.SetValueType(this.GetValueType());
        return a;
    }
}
