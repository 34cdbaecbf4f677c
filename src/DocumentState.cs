/*
 * Plain holder for a document's state: section and attachment arrays, a dirty flag, a path and
 * page counters, each read and written through its own get/set pair without any checks.
 */
using System.Xml.Serialization;

internal sealed class DocumentState
{
    #region Campos
    private ValueHolder[] sections;
    private FlagCounterState[] attachments;
    private bool dirty;
    private string path;
    private int pageCount;
    private int currentPage;
    #endregion

    # region Construtor method
    public DocumentState()
    { }
    #endregion

    #region Métodos get/set

    public ValueHolder[] GetSections()
    { return sections; }
    /// <summary>
    /// Stores the caller's array reference, so later changes to that array show here too.
    /// </summary>
    public void SetSections(ValueHolder[] value)
    { sections = value; }

    public FlagCounterState[] GetAttachments()
    { return attachments; }
    public void SetAttachments(FlagCounterState[] value)
    { attachments = value; }

    public bool IsDirty()
    { return dirty; }
    public void SetDirty(bool value)
    { dirty = value; }

    public string GetPath()
    { return path; }
    public void SetPath(string value)
    { path = value; }

    public int GetPageCount()
    { return pageCount; }
    public void SetPageCount(int value)
    { pageCount = value; }

    public int GetCurrentPage()
    { return currentPage; }
    /// <summary>
    /// Not checked against the page count, so any int is accepted.
    /// </summary>
    public void SetCurrentPage(int value)
    { currentPage = value; }

    #endregion
}
