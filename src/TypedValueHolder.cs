/// <summary>
/// Pairs a LicenseStatus with a label. The label starts null.
/// </summary>
internal sealed class TypedValueHolder
{
    private LicenseStatus typeInfo;

    private string label;

    public TypedValueHolder()
    {
    }

    public LicenseStatus GetTypeInfo()
    {
        return this.typeInfo;
    }

    public void SetTypeInfo(LicenseStatus a)
    {
        this.typeInfo = a;
    }

    public string GetLabel()
    {
        return this.label;
    }

    public void SetLabel(string a)
    {
        this.label = a;
    }
}
