/// <summary>
/// Mutable entry holding a name, active and locked flags, an array of search steps, and a start and
/// an end index. GetHandler always returns ObjectHandler.Default, whatever the entry holds.
/// </summary>
internal sealed class ScriptEntry : ProcessSource
{
    /// <summary>
    /// Until SetStartIndex or SetEndIndex is called, both indexes read -1.
    /// </summary>
    private int startIndex = -1;

    private int endIndex = -1;

    private string name;

    private bool active;

    private bool locked;

    private SearchState[] steps;

    [System.Runtime.CompilerServices.SpecialName]
    public override ObjectHandler GetHandler()
    {
        return ObjectHandler.Default;
    }

    public string GetName()
    {
        return this.name;
    }

    public void SetName(string a)
    {
        this.name = a;
    }

    public bool IsActive()
    {
        return this.active;
    }

    public void SetActive(bool a)
    {
        this.active = a;
    }

    public bool IsLocked()
    {
        return this.locked;
    }

    public void SetLocked(bool a)
    {
        this.locked = a;
    }

    public SearchState[] GetSteps()
    {
        return this.steps;
    }

    /// <summary>
    /// Stores the array reference itself, so later changes to the caller's array show through
    /// GetSteps.
    /// </summary>
    public void SetSteps(SearchState[] a)
    {
        this.steps = a;
    }

    public int GetStartIndex()
    {
        return this.startIndex;
    }

    public void SetStartIndex(int a)
    {
        this.startIndex = a;
    }

    public int GetEndIndex()
    {
        return this.endIndex;
    }

    public void SetEndIndex(int a)
    {
        this.endIndex = a;
    }
}
