using ZalsaTia.ProcessFunctions;
using ZalsaTia.Exceptions;

/// <summary>
/// Holds one text value. GetHandler always reports the 64-bit handler.
/// </summary>
internal sealed class TextRecord : ProcessSource
{
    private string text;

    public TextRecord()
    {

    }

    public string GetText()
    {
        return this.text;
    }

    public void SetText(string a)
    {
        this.text = a;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ObjectHandler GetHandler()
    {
        return ObjectHandler.Bits64;
    }
}
