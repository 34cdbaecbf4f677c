/*
 * Stores a ulong as a TypedValue and converts other values into it. SetRawValue unboxes short,
 * int, long, float and double with direct casts and falls back to Convert.ToUInt64 for anything
 * else. Merge copies another TypedValue's value type, then converts its content according to its
 * kind.
 */
using System;

internal sealed class UInt64Value : TypedValue
{
	private ulong value;

	public UInt64Value()
	{
	}

	public ulong GetValue()
	{
		return value;
	}

	public void SetValue(ulong newValue)
	{
		value = newValue;
	}

	public override object GetRawValue()
	{
		return GetValue();
	}

	public override void SetRawValue(object rawValue)
	{
		// Direct casts truncate fractions, so a double 2.7 gives 2, while the Convert fallback
		// rounds, so a decimal 2.7m gives 3; in an unchecked context a negative short, int or long
		// wraps around, so -1 becomes 18446744073709551615.
		if (rawValue is short)
		{
			SetValue((ulong)(short)rawValue);
		}
		else if (rawValue is int)
		{
			SetValue((ulong)(int)rawValue);
		}
		else if (rawValue is long)
		{
			SetValue((ulong)(long)rawValue);
		}
		else if (rawValue is float)
		{
			SetValue((ulong)(float)rawValue);
		}
		else if (rawValue is double)
		{
			SetValue((ulong)(double)rawValue);
		}
		else
		{
			SetValue(Convert.ToUInt64(rawValue));
		}
	}

	/// <summary>
	/// Copies both the ulong and the value type into a new instance.
	/// </summary>
	public override TypedValue Clone()
	{
		UInt64Value copy = new UInt64Value();
		copy.SetValue(value);
		copy.SetValueType(GetValueType());
		return copy;
	}

	public override ValueKind GetKind()
	{
		return ValueKind.ULong;
	}

	public override TypedValue Merge(TypedValue other)
	{
		// The value type is taken over before the switch, so an unknown kind throws only after it
		// has already changed.
		SetValueType(other.GetValueType());
		switch (other.GetKind())
		{
		case ValueKind.Bool:
			// true becomes 1 and false becomes 0.
			SetValue(Convert.ToByte(((BoolValue2)other).GetBoolValue()));
			break;
		case ValueKind.Byte:
			SetValue(((BoolValue)other).GetByte());
			break;
		case ValueKind.Short:
			SetValue((ulong)((UInt16Variant)other).GetShort());
			break;
		case ValueKind.Int:
			SetValue((ulong)((IntVariant)other).GetValue());
			break;
		case ValueKind.SByte:
			SetValue((ulong)((SByteValue)other).GetValue());
			break;
		case ValueKind.UShort:
			SetValue(((UShortValue)other).GetUShortValue());
			break;
		case ValueKind.UInt:
			SetValue(((UIntValue)other).GetUIntValue());
			break;
		case ValueKind.Long:
			SetValue((ulong)((LongValue)other).GetLongValue());
			break;
		case ValueKind.ULong:
			SetValue(((UInt64Value)other).GetValue());
			break;
		case ValueKind.Enum:
			SetValue(Convert.ToUInt64((object)((EnumValue)other).GetEnumValue()));
			break;
		case ValueKind.Object:
			SetValue(Convert.ToUInt64(((ObjectValue)other).GetObject()));
			break;
		case ValueKind.IntPtr:
			SetValue((ulong)(long)((IntPtrVariant)other).GetPointer());
			break;
		case ValueKind.UIntPtr:
			SetValue((ulong)((PointerValue)other).GetAddress());
			break;
		case ValueKind.Float:
			SetValue((ulong)((FloatValue)other).GetFloat());
			break;
		case ValueKind.Double:
			SetValue((ulong)((DoubleValue)other).GetDouble());
			break;
		default:
			throw new ArgumentOutOfRangeException();
		}
		return this;
	}
}
