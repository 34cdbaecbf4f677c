/*
 * Clears flag bits from an enum by ANDing its int value with the complement of value. For example,
 * 7 with 2 removed gives 5.
 */
using System;
using System.Linq;

namespace ZalsaTia.Converters
{
    static class EnumUtilities
    {
        public static T Remove<T>(this Enum type, T value)
        {
            try
            {
                return (T)(object)((int)(object)type & ~(int)(object)value);
            }
            catch (Exception ex)
            {
                // A failed int or T cast is rethrown as ArgumentException.
                throw new ArgumentException(string.Format("Could not remove value from system enum '{0}'.", typeof(T).Name), ex);
            }
        }
    }
}
