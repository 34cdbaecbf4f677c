/// <summary>
/// Holds a boxed struct given at construction; a merge takes the other value's raw object.
/// </summary>
internal sealed class ObjectValue2 : TypedValue
{
    private object value;

    public ObjectValue2(object value)
    {
        this.value = value;
    }

    public override object GetRawValue()
    {
        return this.value;
    }

    public override void SetRawValue(object a)
    {
        this.value = a;
    }

    public override ValueKind GetKind()
    {
        return ValueKind.Object;
    }

    public override TypedValue Merge(TypedValue a)
    {
        this.SetValueType(a.GetValueType());
        this.value = a.GetRawValue();
        return this;
    }

    public override TypedValue Clone()
    {
        ObjectValue2 copy = new ObjectValue2(this.value);
        copy.SetValueType(this.GetValueType());
        return copy;
    }
}
