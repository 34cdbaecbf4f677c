/*
 * Wraps a single char as a TypedValue. Merge first takes over the other value's value type, then
 * converts boolean, integer, pointer, object, enum or char kinds into a char; kinds with no case,
 * such as Single or Double, throw ArgumentOutOfRangeException.
 */
#region Global usings
using System;
#endregion

#nullable disable
internal sealed class CharValue : TypedValue
{
  private char _value;

  public char GetChar()
  {
    return this._value;
  }

  public void SetChar(char value)
  {
    this._value = value;
  }

  public override object GetRawValue()
  {
    return this.GetChar();
  }

  public override void SetRawValue(object value)
  {
    // Convert.ToChar throws for values it cannot convert, such as a boolean or a number above
    // 65535.
    this.SetChar(Convert.ToChar(value));
  }

  public override ValueKind GetKind()
  {
    return ValueKind.Char;
  }

  public override TypedValue Merge(TypedValue other)
  {
    this.SetValueType(other.GetValueType());
    switch (other.GetKind())
    {
      case ValueKind.Boolean:
        this.SetChar(Convert.ToChar(((BoolValue2) other).GetBoolValue()));
        break;
      case ValueKind.Int32:
        this.SetChar((char) ((IntVariant) other).GetValue());
        break;
      case ValueKind.Int64:
        this.SetChar((char) ((LongValue) other).GetLongValue());
        break;
      case ValueKind.Int16:
        this.SetChar((char) ((UInt16Variant) other).GetShort());
        break;
      case ValueKind.UInt32:
        this.SetChar((char) ((UIntValue) other).GetUIntValue());
        break;
      case ValueKind.UInt64:
        this.SetChar((char) ((UInt64Value) other).GetValue());
        break;
      case ValueKind.UInt16:
        this.SetChar((char) ((UShortValue) other).GetUShortValue());
        break;
      case ValueKind.IntPtr:
        this.SetChar((char) (int) ((IntPtrVariant) other).GetPointer());
        break;
      case ValueKind.UIntPtr:
        this.SetChar((char) (uint) ((PointerValue) other).GetAddress());
        break;
      case ValueKind.Object:
        // A null object yields '\0', and a string must be exactly one character long.
        this.SetChar(Convert.ToChar(((ObjectValue) other).GetObject()));
        break;
      case ValueKind.SByte:
        this.SetChar((char) ((SByteValue) other).GetValue());
        break;
      case ValueKind.Byte:
        this.SetChar((char) ((BoolValue) other).GetByte());
        break;
      case ValueKind.Char:
        this.SetChar(((CharValue) other).GetChar());
        break;
      case ValueKind.Enum:
        this.SetChar(Convert.ToChar((object) ((EnumValue) other).GetEnumValue()));
        break;
      default:
        throw new ArgumentOutOfRangeException();
    }
    return this;
  }

  public override TypedValue Clone()
  {
    CharValue charValue = new CharValue();
    charValue.SetChar(this._value);
    charValue.SetValueType(this.GetValueType());
    return charValue;
  }
}
