/*
 * Array-kind TypedValue that holds an array reference, a long offset and an element type. Getting
 * or setting a raw value throws, so callers must use GetData and the other accessors. Merge and
 * Clone copy the three fields and the value type by reference.
 */
using System;

internal sealed class StateSnapshot : TypedValue
{
    private Array data;
    private long offset;
    private Type elementType;

    public StateSnapshot()
    {
    }

    public Array GetData()
    {
        return this.data;
    }

    public void SetData(Array value)
    {
        this.data = value;
    }

    public long GetOffset()
    {
        return this.offset;
    }

    public void SetOffset(long value)
    {
        this.offset = value;
    }

    public Type GetElementType()
    {
        return this.elementType;
    }

    public void SetElementType(Type value)
    {
        this.elementType = value;
    }

    /// <summary>
    /// An array snapshot has no single raw value, so both raw accessors throw
    /// InvalidOperationException.
    /// </summary>
    public override object GetRawValue()
    {
        throw new InvalidOperationException();
    }

    public override void SetRawValue(object obj)
    {
        throw new InvalidOperationException();
    }

    public override ValueKind GetKind()
    {
        return ValueKind.Array;
    }

    public override bool IsAssignable()
    {
        return true;
    }

    public override TypedValue Merge(TypedValue other)
    {
        // The value type is copied before the kind check, so a non-array argument throws
        // ArgumentOutOfRangeException after this object's value type has already changed.
        this.SetValueType(other.GetValueType());
        if (other.GetKind() == ValueKind.Array)
        {
            // The cast is valid only if each TypedValue reporting ValueKind.Array is a
            // StateSnapshot.
            StateSnapshot snapshot = (StateSnapshot)other;
            this.SetData(snapshot.GetData());
            this.SetOffset(snapshot.GetOffset());
            this.SetElementType(snapshot.GetElementType());
        }
        else
        {
            throw new ArgumentOutOfRangeException();
        }
        return this;
    }

    /// <summary>
    /// The copy is shallow: it refers to the same array, so changing an element through either
    /// object shows in both.
    /// </summary>
    public override TypedValue Clone()
    {
        StateSnapshot snapshot = new StateSnapshot();
        snapshot.SetData(this.data);
        snapshot.SetOffset(this.offset);
        snapshot.SetElementType(this.elementType);
        snapshot.SetValueType(this.GetValueType());
        return snapshot;
    }
}
