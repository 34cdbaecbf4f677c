/*
 * Holds an Array reference as one kind of TypedValue, exposing it both typed and as a raw object.
 * Merge takes over another value's value type and array, and accepts only array or object kinds.
 */
#region Global usings
using System;
#endregion

#nullable disable
internal sealed class ArrayValue : TypedValue
{
  private Array _value;

  public Array GetArray()
  {
    return this._value;
  }

  public void SetArray(Array value)
  {
    this._value = value;
  }

  public override object GetRawValue()
  {
    return this.GetArray();
  }

  public override void SetRawValue(object value)
  {
    this.SetArray((Array) value);
  }

  public override TypedValue Clone()
  {
    ArrayValue arrayValue = new ArrayValue();
    // The clone shares the same array instance, so element changes show through both values.
    arrayValue.SetArray(this._value);
    arrayValue.SetValueType(this.GetValueType());
    return arrayValue;
  }

  public override ValueKind GetKind()
  {
    return ValueKind.Array;
  }

  public override TypedValue Merge(TypedValue other)
  {
    this.SetValueType(other.GetValueType());
    switch (other.GetKind())
    {
      case ValueKind.Array:
        this.SetArray(((ArrayValue) other).GetArray());
        break;
      case ValueKind.Object:
        // The object must be an Array or null; any other type makes this cast throw, after the
        // value type has already been overwritten.
        this.SetArray((Array) ((ObjectValue) other).GetObject());
        break;
      default:
        throw new ArgumentOutOfRangeException();
    }
    return this;
  }
}
