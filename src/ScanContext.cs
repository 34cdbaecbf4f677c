/// <summary>
/// Holds a search state, a label and a flag for a process source, each set and read through plain
/// accessors without checks, and always hands out the default object handler.
/// </summary>
internal sealed class ScanContext : ProcessSource
{
    private SearchState source;
    private string label;
    private bool flagged;

    public ScanContext() : base()
    {

    }

    public SearchState GetSource()
    {
        return source;
    }

    public void SetSource(SearchState a)
    {
        source = a;
    }

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string a)
    {
        label = a;
    }

    public bool IsFlagged()
    {
        return flagged;
    }

    public void SetFlagged(bool a)
    {
        flagged = a;
    }

    public override ObjectHandler GetHandler()
    {
        return ObjectHandler.Default;
    }
}
