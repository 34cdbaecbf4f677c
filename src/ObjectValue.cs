/*
 * Holds any object as a TypedValue. Merge accepts every kind, taking the other value's value type
 * and its raw value, so a value-type payload arrives boxed.
 */
#region Global usings
#endregion

#nullable disable
internal sealed class ObjectValue : TypedValue
{
  private object _value;

  public object GetObject()
  {
    return this._value;
  }

  public void SetObject(object value)
  {
    this._value = value;
  }

  public override object GetRawValue()
  {
    return this.GetObject();
  }

  public override void SetRawValue(object value)
  {
    this.SetObject(value);
  }

  public override ValueKind GetKind()
  {
    return ValueKind.Object;
  }

  public override TypedValue Merge(TypedValue other)
  {
    this.SetValueType(other.GetValueType());
    this.SetObject(other.GetRawValue());
    return this;
  }

  public override TypedValue Clone()
  {
    ObjectValue objectValue = new ObjectValue();
    // The clone shares the same object reference.
    objectValue.SetObject(this._value);
    objectValue.SetValueType(this.GetValueType());
    return objectValue;
  }
}
