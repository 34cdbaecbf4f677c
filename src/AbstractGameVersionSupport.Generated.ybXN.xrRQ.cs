using System;
using System.Reflection;

internal sealed class MethodReference : TypedValue
{
    private MethodBase baseValue;

    public MethodBase GetMethod()
    {
        return baseValue;
    }

    public void SetMethod(MethodBase value)
    {
        baseValue = value;
    }

    /// <summary>
    /// Throws NullReferenceException when no method has been set.
    /// </summary>
    public IntPtr GetFunctionPointer()
    {
        return GetMethod().MethodHandle.GetFunctionPointer();
    }

    public override object GetRawValue()
    {
        return GetMethod();
    }

    public override void SetRawValue(object value)
    {
        SetMethod((MethodBase)value);
    }

    public override ValueKind GetKind()
    {
        return ValueKind.Custom2;
    }

    /// <summary>
    /// The value type is copied before the kind is checked. A kind other than Custom2 therefore
    /// throws after this object's value type has already changed.
    /// </summary>
    public override TypedValue Merge(TypedValue value)
    {
        SetValueType(value.GetValueType());
        ValueKind withWhat = value.GetKind();
        if (withWhat == ValueKind.Custom2)
        {
            SetMethod(((MethodReference)value).GetMethod());
        }
        else
        {
            throw new ArgumentOutOfRangeException();
        }

        return this;
    }

    /// <summary>
    /// The clone shares the same MethodBase instance rather than a copy.
    /// </summary>
    public override TypedValue Clone()
    {
        MethodReference result = new MethodReference();
        result.SetMethod(baseValue);
        result.SetValueType(GetValueType());
        return result;
    }
}
