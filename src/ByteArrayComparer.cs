/*
 * Compares byte arrays by content so that they can serve as keys in hash collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class ByteArrayComparer : IEqualityComparer<byte[]>
{
    public bool Equals(byte[] obj, byte[] value)
    {
        // Two nulls are equal; a null and a non-null array are not.
        if (obj == null || value == null)
            return obj == value;
        if (obj.Length != value.Length)
            return false;
        for (int index = 0; index < obj.Length; ++index)
        {
            if ((int)obj[index] != (int)value[index])
                return false;
        }
        return true;
    }

    public int GetHashCode(byte[] obj)
    {
        if (obj == null)
            throw new ArgumentNullException("ARguments[0] vazio.");
        else
            return ((IEnumerable<byte>)obj).Sum<byte>((Func<byte, int>)(x => (int)x));
    }
}
