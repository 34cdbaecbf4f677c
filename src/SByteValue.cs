/*
 * A TypedValue that holds one sbyte, filled from a boxed number through SetRawValue or from
 * another TypedValue through Merge. Most paths narrow with explicit casts. In an unchecked context
 * an integer cast keeps only the low 8 bits, so 200 becomes -56. The remaining inputs go through
 * Convert.ToSByte, which throws OverflowException when a number is out of range.
 */
using System;

sealed class SByteValue : TypedValue {
  private sbyte current;

  public SByteValue() {
  }

  public sbyte GetValue() {
    return current;
  }

  public void SetValue(sbyte newValue) {
    current = newValue;
  }

  public sealed override object GetRawValue() {
    return GetValue();
  }

  public sealed override void SetRawValue(object value) {
    // Each boxed type is unboxed to its exact type before the cast, because unboxing to any other
    // type throws InvalidCastException.
    if (value is byte) {
      SetValue((sbyte) (byte) value);
      return;
    }
    if (value is short) {
      SetValue((sbyte) (short) value);
      return;
    }
    if (value is int) {
      SetValue((sbyte) (int) value);
      return;
    }
    if (value is long) {
      SetValue((sbyte) (long) value);
      return;
    }
    if (value is ushort) {
      SetValue((sbyte) (ushort) value);
      return;
    }
    if (value is uint) {
      SetValue((sbyte) (uint) value);
      return;
    }
    if (value is ulong) {
      SetValue((sbyte) (ulong) value);
      return;
    }
    // Casting a float or a double drops the fraction, so 3.7 becomes 3.
    if (value is float) {
      SetValue((sbyte) (float) value);
      return;
    }
    if (value is double) {
      SetValue((sbyte) (double) value);
      return;
    }
    // Any other type, such as decimal, string or sbyte itself, goes through Convert.ToSByte, which
    // parses strings.
    SetValue(Convert.ToSByte(value));
  }

  public override TypedValue Clone() {
    SByteValue copy = new SByteValue();
    copy.SetValue(this.current);
    copy.SetValueType(this.GetValueType());
    return copy;
  }

  public sealed override ValueKind GetKind() {
    return ValueKind.SByte;
  }

  public override TypedValue Merge(TypedValue other) {
    // This is set before the switch, so an unsupported kind has already changed it when the
    // exception is thrown.
    this.SetValueType(other.GetValueType());
    switch (other.GetKind()) {
      case ValueKind.Boolean: {
        // Convert.ToSByte turns true into 1 and false into 0.
        SetValue(Convert.ToSByte(((BoolValue2)(object)other).GetBoolValue()));
        break;
      }
      case ValueKind.SByte: {
        SetValue(((SByteValue)(object)other).GetValue());
        break;
      }
      case ValueKind.Enum: {
        SetValue(Convert.ToSByte((object)((EnumValue)(object)other).GetEnumValue()));
        break;
      }
      case ValueKind.Byte: {
        SetValue((sbyte)((BoolValue)(object)other).GetByte());
        break;
      }
      case ValueKind.Int16: {
        SetValue((sbyte)((UInt16Variant)(object)other).GetShort());
        break;
      }
      case ValueKind.Int32: {
        SetValue((sbyte)((IntVariant)(object)other).GetValue());
        break;
      }
      case ValueKind.UInt16: {
        SetValue((sbyte)((UShortValue)(object)other).GetUShortValue());
        break;
      }
      case ValueKind.UInt32: {
        SetValue((sbyte)((UIntValue)(object)other).GetUIntValue());
        break;
      }
      case ValueKind.Int64: {
        SetValue((sbyte)((LongValue)(object)other).GetLongValue());
        break;
      }
      case ValueKind.UInt64: {
        SetValue((sbyte)((UInt64Value)(object)other).GetValue());
        break;
      }
      case ValueKind.Object: {
        // This uses Convert instead of a cast, so an out-of-range number throws instead of
        // wrapping.
        SetValue(Convert.ToSByte(((ObjectValue)(object)other).GetObject()));
        break;
      }
      case ValueKind.IntPtr: {
        // The pointer is narrowed to int first, then to sbyte.
        SetValue((sbyte)(int)((IntPtrVariant)(object)other).GetPointer());
        break;
      }
      case ValueKind.Single: {
        SetValue((sbyte)((FloatValue)(object)other).GetFloat());
        break;
      }
      case ValueKind.Double: {
        SetValue((sbyte)((DoubleValue)(object)other).GetDouble());
        break;
      }
      default: {
        // Kinds not listed here, such as Nested, are rejected.
        throw new ArgumentOutOfRangeException();
      }
    }
    return this;
  }
}
