/*
 * Settings entry derived from ProcessSource. It stores two flags, a title and links to SearchState
 * objects (a parent, an owner and two arrays) through get/set pairs, and it reports
 * ObjectHandler.Settings as its handler.
 */
using System.Xml.Serialization;

internal sealed class SettingsNode : ProcessSource
{
    #region Campos
    private bool enabled;
    private bool hidden;
    private SearchState parent;
    private string title;
    private SearchState[] children;
    private SearchState[] extraItems;
    private SearchState owner;
    #endregion

    #region Construtores
    public SettingsNode()
    { }
    #endregion

    #region Métodos set/get

    public bool IsEnabled()
    { return enabled; }
    public void SetEnabled(bool value)
    { enabled = value; }

    public bool IsHidden()
    { return hidden; }
    public void SetHidden(bool value)
    { hidden = value; }

    public SearchState GetParent()
    { return parent; }
    public void SetParent(SearchState value)
    { parent = value; }

    public string GetTitle()
    { return title; }
    public void SetTitle(string value)
    { title = value; }

    public SearchState[] GetChildren()
    { return children; }
    /// <summary>
    /// Keeps the caller's array reference; nothing here links parent or owner to the entries of
    /// these arrays.
    /// </summary>
    public void SetChildren(SearchState[] value)
    { children = value; }

    public SearchState[] GetExtraItems()
    { return extraItems; }
    public void SetExtraItems(SearchState[] value)
    { extraItems = value; }

    public SearchState GetOwner()
    { return owner; }
    public void SetOwner(SearchState value)
    { owner = value; }

    public override ObjectHandler GetHandler()
    {
        // The same value for every instance, whatever the stored fields hold.
        return ObjectHandler.Settings;
    }

    #endregion
}
