/// <summary>
/// Immutable three-value record with value equality. Because the class is sealed, only this exact
/// closed type can compare equal.
/// </summary>
internal sealed class Triple<TFirst, TSecond, TThird> {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly TFirst first;

    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly TSecond second;

    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly TThird third;

    [System.Diagnostics.DebuggerHiddenAttribute]
    public Triple(TFirst first, TSecond second, TThird third) {
        this.first = first;
        this.second = second;
        this.third = third;
    }

    public TFirst GetFirst() {
        return first;
    }

    public TSecond GetSecond() {
        return second;
    }

    public TThird GetThird() {
        return third;
    }

    [System.Diagnostics.DebuggerHiddenAttribute]
    public override bool Equals(object obj) {
        var other = obj as Triple<TFirst, TSecond, TThird>;
        // The default comparers treat two null fields as equal.
        return other != null && (System.Collections.Generic.EqualityComparer<TFirst>.Default.Equals(first, other.first) &&
                                 System.Collections.Generic.EqualityComparer<TSecond>.Default.Equals(second, other.second) &&
                                 System.Collections.Generic.EqualityComparer<TThird>.Default.Equals(third, other.third));
    }

    [System.Diagnostics.DebuggerHiddenAttribute]
    public override int GetHashCode() {
        // Folds each field hash in with the FNV-1a offset basis (2166136261 as unsigned) and prime
        // 16777619. This relies on unchecked wrap-around.
        int hash = (((((((
            -2128831035) ^
                        System.Collections.Generic.EqualityComparer<TFirst>.Default.GetHashCode(first)) * 16777619) ^
                  System.Collections.Generic.EqualityComparer<TSecond>.Default.GetHashCode(second)) * 16777619) ^
                System.Collections.Generic.EqualityComparer<TThird>.Default.GetHashCode(third)) * 16777619);
        // Extra shift-add and xor rounds spread the bits further. The right shifts on int keep the
        // sign, and equal triples still hash equally.
        hash += hash << 13;
        hash ^= hash >> 7;
        hash += hash << 3;
        hash ^= hash >> 17;
        hash += hash << 5;
        return hash;
    }

    [System.Diagnostics.DebuggerHiddenAttribute]
    public override string ToString() {
        string[] parts = new string[8];
        parts[0] = StringResolver.ResolveString(982732804);
        parts[1] = StringResolver.ResolveString(982732855);
        // Null fields print as an empty string rather than throwing.
        parts[2] = first != null ? first.ToString() : string.Empty;
        parts[3] = StringResolver.ResolveString(982732870);
        parts[4] = second != null ? second.ToString() : string.Empty;
        parts[5] = StringResolver.ResolveString(982732892);
        parts[6] = third != null ? third.ToString() : string.Empty;
        parts[7] = StringResolver.ResolveString(982732846);
        return string.Concat(parts);
    }
}
