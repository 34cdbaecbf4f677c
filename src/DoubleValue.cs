using System;

/// <summary>
/// Double wrapper; other kinds are converted from their raw value.
/// </summary>
internal sealed class DoubleValue : TypedValue
{
    private double value;

    public override object GetRawValue()
    {
        return this.value;
    }

    public override void SetRawValue(object a)
    {
        this.value = Convert.ToDouble(a);
    }

    public override ValueKind GetKind()
    {
        return ValueKind.Double;
    }

    public override TypedValue Merge(TypedValue a)
    {
        this.SetValueType(a.GetValueType());
        this.value = Convert.ToDouble(a.GetRawValue());
        return this;
    }

    public override TypedValue Clone()
    {
        DoubleValue copy = new DoubleValue();
        copy.value = this.value;
        copy.SetValueType(this.GetValueType());
        return copy;
    }

    public double GetDouble()
    {
        return this.value;
    }

    public void SetDouble(double a)
    {
        this.value = a;
    }
}
