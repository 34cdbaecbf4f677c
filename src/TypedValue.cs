/*
 * A base for values that report a ValueKind, can merge from or clone into another TypedValue, and
 * carry a runtime Type that is set separately.
 */
using System;

internal abstract class TypedValue
{
    private Type valueType;

    protected TypedValue()
    {
    }

    public abstract object GetRawValue();

    public abstract void SetRawValue(object a);

    public abstract ValueKind GetKind();

    /// <summary>
    /// Values are not assignable unless a subclass overrides this, as IntValue does.
    /// </summary>
    public virtual bool IsAssignable()
    {
        return false;
    }

    public abstract TypedValue Merge(TypedValue a);

    public abstract TypedValue Clone();

    public Type GetValueType()
    {
        return this.valueType;
    }

    public void SetValueType(Type a)
    {
        this.valueType = a;
    }
}
