/// <summary>
/// Holds an int key and a 16-bit code; the int-taking constructor narrows its second argument to
/// short, so, in the default unchecked context, 70000 keeps only its low 16 bits and becomes 4464.
/// </summary>
internal sealed class CodePair
{
    internal CodePair(
        int a,
        int b)
    {
        this.SetNumericKey(a);
        this.SetShortCode(
            (short)b);
    }

    internal CodePair(
        int a,
        short b)
    {
        this.SetNumericKey(a);
        this.SetShortCode(b);
    }

    internal int GetNumericKey()
    {
        return this.numericKey;
    }

    internal void SetNumericKey(
        int a)
    {
        this.numericKey = a;
    }

    internal short GetShortCode()
    {
        return this.shortCode;
    }

    internal void SetShortCode(
        short a)
    {
        this.shortCode = a;
    }

    private int numericKey;

    private short shortCode;
}
