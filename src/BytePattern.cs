/*
 * Compares byte arrays and byte-prefix patterns so they can serve as keys in hashed collections.
 * Array equality walks the length of the first array, pattern equality checks only the first four
 * or eight bytes depending on IsCompact, and pattern hashing packs the first four bytes into one
 * int.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public sealed class BytePattern : IEqualityComparer<byte[]>, IEqualityComparer<BytePattern>
{
    public byte[] Bytes;
    /// <summary>
    /// Chooses a 4-byte comparison prefix when true and an 8-byte one when false;
    /// Equals(BytePattern, BytePattern) reads only the first operand's flag.
    /// </summary>
    public bool IsCompact;

    public BytePattern()
    {
        this.Bytes = null;
        this.IsCompact = true;
    }

    public BytePattern(byte[] bytes, bool isCompact)
    {
        this.Bytes = bytes;
        this.IsCompact = isCompact;
    }

    public bool MatchesBytes(BytePattern pattern, byte[] bytes)
    {
        if (bytes == null || pattern.Bytes == null)
            return bytes == pattern.Bytes;
        // The loop runs over bytes.Length, so pattern.Bytes must be at least that long, and a
        // bytes array that is a prefix of the pattern counts as a match.
        for (int index = 0; index < bytes.Length; ++index)
        {
            if (bytes[index] != pattern.Bytes[index])
                return false;
        }
        return true;
    }

    public bool MatchesKey(byte[] bytes, BytePattern pattern)
    {
        if (bytes == null || pattern.Bytes == null)
            return bytes == pattern.Bytes;
        for (int index = 0; index < bytes.Length; ++index)
        {
            if (bytes[index] != pattern.Bytes[index])
                return false;
        }
        return true;
    }

    public bool Equals(byte[] x, byte[] y)
    {
        if (x == null || y == null)
            return x == y;
        for (int index = 0; index < x.Length; ++index)
        {
            if (x[index] != y[index])
                return false;
        }
        return true;
    }

    public bool Equals(BytePattern x, BytePattern y)
    {
        if (x.Bytes == null || y.Bytes == null)
            return x.Bytes == y.Bytes;
        // Both Bytes arrays must hold at least num entries: 4 when compact, 8 otherwise.
        int num = x.IsCompact ? 4 : 8;
        for (int index = 0; index < num; ++index)
        {
            if (x.Bytes[index] != y.Bytes[index])
                return false;
        }
        return true;
    }

    public int GetHashCode(BytePattern pattern)
    {
        if (pattern == null)
            throw new ArgumentNullException(StringResolver.ResolveString(982728844));
        int num = 0;
        // Packs bytes 0 to 3 with byte 0 lowest: bytes 1,2,3,4 give (4<<24)+(3<<16)+(2<<8)+1. A
        // Bytes array shorter than four throws.
        num = (num << 8) + pattern.Bytes[3];
        num = (num << 8) + pattern.Bytes[2];
        num = (num << 8) + pattern.Bytes[1];
        num = (num << 8) + pattern.Bytes[0];
        return num;
    }

    public int GetHashCode(byte[] bytes)
    {
        if (bytes == null)
            throw new ArgumentNullException(StringResolver.ResolveString(982728855));
        // Sums the byte values, so arrays holding the same bytes in any order hash the same; {1,2}
        // and {2,1} both give 3.
        return bytes.Sum<byte>((Func<byte, int>)(value => (int)value));
    }
}
