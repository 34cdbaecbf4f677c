/// <summary>
/// Plain mutable record of an owner status, a label, a note and a visibility flag; owner starts as
/// 0, note as an empty string and visible as false, and label stays null until SetLabel is called.
/// </summary>
internal sealed class FieldRecord
{
    private LicenseStatus owner = 0;
    private string label;
    private string note = string.Empty;
    private bool visible = false;

    internal LicenseStatus GetOwner()
    {
        return this.owner;
    }

    internal void SetOwner(LicenseStatus a)
    {
        this.owner = a;
    }

    internal string GetLabel()
    {
        return this.label;
    }

    internal void SetLabel(string a)
    {
        this.label = a;
    }

    internal string GetNote()
    {
        return this.note;
    }

    internal void SetNote(string a)
    {
        this.note = a;
    }

    internal bool IsVisible()
    {
        return this.visible;
    }

    internal void SetVisible(bool a)
    {
        this.visible = a;
    }
}
