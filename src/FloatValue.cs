/*
 * Wraps a float as a TypedValue. Merge takes over the other value's value type, then converts
 * integer, floating, enum or object kinds into a float; kinds with no case, such as Char or
 * Boolean, throw ArgumentOutOfRangeException.
 */
#region Global usings
using System;
#endregion

#nullable disable
internal sealed class FloatValue : TypedValue
{
  private float _value;

  public float GetFloat()
  {
    return this._value;
  }

  public void SetFloat(float value)
  {
    this._value = value;
  }

  public override object GetRawValue()
  {
    return this.GetFloat();
  }

  public override void SetRawValue(object value)
  {
    // Convert.ToSingle maps null to 0 and also accepts numeric strings.
    this.SetFloat(Convert.ToSingle(value));
  }

  public override TypedValue Clone()
  {
    FloatValue floatValue = new FloatValue();
    floatValue.SetFloat(this._value);
    floatValue.SetValueType(this.GetValueType());
    return floatValue;
  }

  public override ValueKind GetKind()
  {
    return ValueKind.Single;
  }

  public override TypedValue Merge(TypedValue other)
  {
    this.SetValueType(other.GetValueType());
    switch (other.GetKind())
    {
      case ValueKind.Single:
        this.SetFloat(((FloatValue) other).GetFloat());
        break;
      case ValueKind.Byte:
        this.SetFloat(((BoolValue) other).GetByte());
        break;
      case ValueKind.Int16:
        this.SetFloat(((UInt16Variant) other).GetShort());
        break;
      case ValueKind.Int32:
        this.SetFloat(((IntVariant) other).GetValue());
        break;
      case ValueKind.Int64:
        this.SetFloat(((LongValue) other).GetLongValue());
        break;
      case ValueKind.SByte:
        this.SetFloat(((SByteValue) other).GetValue());
        break;
      case ValueKind.UInt16:
        this.SetFloat(((UShortValue) other).GetUShortValue());
        break;
      case ValueKind.UInt32:
        // Integers wider than 24 bits can lose precision here: a UInt32 of 16777217 becomes
        // 16777216f.
        this.SetFloat((float) ((UIntValue) other).GetUIntValue());
        break;
      case ValueKind.UInt64:
        this.SetFloat((float) ((UInt64Value) other).GetValue());
        break;
      case ValueKind.Double:
        // Narrowing a double rounds to the nearest float and turns values beyond float range into
        // infinity rather than throwing.
        this.SetFloat((float) ((DoubleValue) other).GetDouble());
        break;
      case ValueKind.Enum:
        this.SetFloat(Convert.ToSingle((object) ((EnumValue) other).GetEnumValue()));
        break;
      case ValueKind.Object:
        // This is an unboxing cast, so the stored object must be a boxed float exactly; a boxed
        // int or double throws InvalidCastException, and null throws NullReferenceException.
        this.SetFloat((float) ((ObjectValue) other).GetObject());
        break;
      default:
        throw new ArgumentOutOfRangeException();
    }
    return this;
  }
}
