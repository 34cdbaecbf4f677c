/*
 * Builds the TypedValue subclass that matches a .NET type and, for most types, loads a source
 * value into it. Create tests the type against a fixed list in order, with the first match
 * winning, and ends by passing a non-null source to SetRawValue. The enum and other value type
 * branches return early and build their result from the source directly.
 */
using System;

internal static class TypeConverterFactory
{
    /// <summary>
    /// For sealed types such as int, only exact equality can match; the subclass test matters for
    /// Array and Enum, so int[] or any concrete enum type is caught.
    /// </summary>
    private static bool IsTypeOrSubclass<T>(Type a)
    {
        Type expected = typeof(T);
        return a == expected || a.IsSubclassOf(expected);
    }

    public static TypedValue Create(object source, Type type)
    {
        // With no type given, the source's runtime type is used; with neither a type nor a source,
        // an empty ObjectValue is returned.
        if (type == null)
        {
            if (source != null)
            {
                type = source.GetType();
            }
            else
            {
                return new ObjectValue();
            }
        }
        // By-reference and pointer types are replaced by the type they refer to, so an int passed
        // by reference is treated as int; arrays keep their own type even though they also have an
        // element type.
        if (type.HasElementType && !type.IsArray)
        {
            type = type.GetElementType();
        }
        TypedValue value;
        if (type == typeof(object))
        {
            value = new ObjectValue();
            // A plain object slot holding, say, a boxed int records int as its value type.
            if (source != null && source.GetType() != typeof(object))
            {
                value.SetValueType(source.GetType());
            }
        }
        else if (TypeConverterFactory.IsTypeOrSubclass<Array>(type))
        {
            value = new ArrayValue();
        }
        else if (TypeConverterFactory.IsTypeOrSubclass<string>(type))
        {
            value = new TextValue();
        }
        else if (TypeConverterFactory.IsTypeOrSubclass<IntPtr>(type))
        {
            value = new IntPtrVariant();
        }
        else if (TypeConverterFactory.IsTypeOrSubclass<UIntPtr>(type))
        {
            value = new PointerValue();
        }
        else if (TypeConverterFactory.IsTypeOrSubclass<ulong>(type))
        {
            value = new UInt64Value();
        }
        else if (TypeConverterFactory.IsTypeOrSubclass<uint>(type))
        {
            value = new UIntValue();
        }
        else if (TypeConverterFactory.IsTypeOrSubclass<ushort>(type))
        {
            value = new UShortValue();
        }
        else if (TypeConverterFactory.IsTypeOrSubclass<long>(type))
        {
            value = new LongValue();
        }
        else if (TypeConverterFactory.IsTypeOrSubclass<int>(type))
        {
            value = new IntVariant();
        }
        else if (TypeConverterFactory.IsTypeOrSubclass<short>(type))
        {
            value = new UInt16Variant();
        }
        else if (TypeConverterFactory.IsTypeOrSubclass<byte>(type))
        {
            value = new BoolValue();
        }
        else if (TypeConverterFactory.IsTypeOrSubclass<sbyte>(type))
        {
            value = new SByteValue();
        }
        else if (TypeConverterFactory.IsTypeOrSubclass<double>(type))
        {
            value = new DoubleValue();
        }
        else if (TypeConverterFactory.IsTypeOrSubclass<float>(type))
        {
            value = new FloatValue();
        }
        else if (TypeConverterFactory.IsTypeOrSubclass<bool>(type))
        {
            value = new BoolValue2();
        }
        else if (TypeConverterFactory.IsTypeOrSubclass<char>(type))
        {
            value = new CharValue();
        }
        else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
        {
            // Checked before the enum and value type branches, so int? becomes an ObjectValue
            // tagged with the nullable type rather than an ObjectValue2.
            value = new ObjectValue();
            value.SetValueType(type);
        }
        else if (TypeConverterFactory.IsTypeOrSubclass<Enum>(type))
        {
            Enum arg;
            // With no source, Activator.CreateInstance gives the enum's zero value; otherwise
            // Enum.ToObject converts the source, such as an int, to that enum.
            if (source == null)
            {
                arg = (Enum)Activator.CreateInstance(type);
            }
            else
            {
                arg = (Enum)Enum.ToObject(type, source);
            }
            value = new EnumValue(arg);
            return value;
        }
        else if (TypeConverterFactory.IsTypeOrSubclass<ValueType>(type))
        {
            // Other structs: a null source gets the type's default instance.
            if (source == null)
            {
                value = new ObjectValue2(Activator.CreateInstance(type));
            }
            else
            {
                if (source.GetType() != type)
                {
                    // Tries to convert a source of another type, for example int 5 to decimal 5;
                    // if Convert.ChangeType fails, the original source is wrapped unchanged.
                    try
                    {
                        source = Convert.ChangeType(source, type);
                    }
                    catch
                    {
                    }
                }
                value = new ObjectValue2(source);
            }
            return value;
        }
        else
        {
            value = new ObjectValue();
        }
        // Reached only by branches that did not return early; a null source leaves the new value
        // at its default.
        if (source != null)
        {
            value.SetRawValue(source);
        }
        return value;
    }
}
