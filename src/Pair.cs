/*
 * Immutable two-value tuple with value equality. Equals compares both parts with the default
 * equality comparers, GetHashCode combines the parts' hashes and then scrambles the bits, and
 * ToString joins the two parts with resolved separator strings.
 */
using System.Collections.Generic;
using System.Diagnostics;

internal sealed class Pair<T0, T1>
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly T0 first;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly T1 second;

    [DebuggerHidden]
    public Pair(T0 a, T1 b)
    {
        this.first = a;
        this.second = b;
    }

    public T0 GetFirst()
    {
        return this.first;
    }

    public T1 GetSecond()
    {
        return this.second;
    }

    [DebuggerHidden]
    public override bool Equals(object a)
    {
        // Any object that is not a Pair with the same two type arguments, including null, is
        // unequal.
        Pair<T0, T1> other = a as Pair<T0, T1>;
        return other != null && (EqualityComparer<T0>.Default.Equals(this.first, other.first) && EqualityComparer<T1>.Default.Equals(this.second, other.second));
    }

    [DebuggerHidden]
    public override int GetHashCode()
    {
        // Folds the two parts' hash codes in FNV-1a style, using its offset basis and prime; the
        // shift-add-xor steps below then spread the bits, so pairs that differ in one part still
        // differ in many hash bits. A null part hashes as 0 under the default comparer.
        int num = ((-2128831035 ^ EqualityComparer<T0>.Default.GetHashCode(this.first)) * 16777619 ^ EqualityComparer<T1>.Default.GetHashCode(this.second)) * 16777619;
        num += num << 13;
        num ^= num >> 7;
        num += num << 3;
        num ^= num >> 17;
        return num + (num << 5);
    }

    [DebuggerHidden]
    public override string ToString()
    {
        string[] array = new string[6];
        array[0] = StringResolver.ResolveString(982732804);
        array[1] = StringResolver.ResolveString(982732812);
        // A null part prints as an empty string instead of throwing.
        array[2] = this.first != null ? this.first.ToString() : string.Empty;
        array[3] = StringResolver.ResolveString(982732827);
        array[4] = this.second != null ? this.second.ToString() : string.Empty;
        array[5] = StringResolver.ResolveString(982732846);
        return string.Concat(array);
    }
}
