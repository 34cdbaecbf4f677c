/// <summary>
/// Stores five sbyte values, each reachable through a Get and Set method pair and also through a
/// read-only named property that returns the same field, so SetFlagA(3) makes Consistency return 3.
/// All five start at 0.
/// </summary>
internal sealed class SByteFlags
{
    private sbyte flagA;

    private sbyte flagB;

    private sbyte flagC;

    private sbyte flagD;

    private sbyte flagE;

    public sbyte GetFlagA()
    {
        return this.flagA;
    }

    public void SetFlagA(sbyte a)
    {
        this.flagA = a;
    }

    public sbyte GetFlagB()
    {
        return this.flagB;
    }

    public void SetFlagB(sbyte a)
    {
        this.flagB = a;
    }

    public sbyte GetFlagC()
    {
        return this.flagC;
    }

    public void SetFlagC(sbyte a)
    {
        this.flagC = a;
    }

    public sbyte GetFlagD()
    {
        return this.flagD;
    }

    public void SetFlagD(sbyte a)
    {
        this.flagD = a;
    }

    public sbyte GetFlagE()
    {
        return this.flagE;
    }

    public void SetFlagE(sbyte a)
    {
        this.flagE = a;
    }

    /// <summary>
    /// Read-only aliases: a value can only be changed through the matching SetFlag method.
    /// </summary>
    public sbyte Consistency { get { return this.flagA; } }
    public sbyte Dirtiness { get { return this.flagB; } }
    public sbyte ImportantMatches { get { return this.flagC; } }
    public sbyte InjuryProness { get { return this.flagD; } }
    public sbyte Versatility { get { return this.flagE; } }
}
