/// <summary>
/// Stores a resource's name, path, category, culture and enabled flag behind private setters, so
/// the values can only be set through the four constructors. Overloads that take no culture use a
/// fixed resolved string, and those that take no flag leave the resource enabled. ToString joins
/// all five values with resolved separators.
/// </summary>
internal sealed class ResourceInfo {
  private string name;
  private string path;
  private string category;
  private string culture;
  private bool isEnabled;

  /// <summary>
  /// Uses the default culture string and sets the resource enabled.
  /// </summary>
  internal ResourceInfo(string a, string b, string c)
  {
    this.SetName(a);
    this.SetPath(b);
    this.SetCategory(c);
    this.SetCulture(StringResolver.ResolveString(982743364));
    this.SetIsEnabled(true);
  }

  internal ResourceInfo(string a, string b, string c, bool d)
  {
    this.SetName(a);
    this.SetPath(b);
    this.SetCategory(c);
    this.SetCulture(StringResolver.ResolveString(982743364));
    this.SetIsEnabled(d);
  }

  /// <summary>
  /// The culture passed in is stored as given, with no check for null.
  /// </summary>
  internal ResourceInfo(string a, string b, string c, string d)
  {
    this.SetName(a);
    this.SetPath(b);
    this.SetCategory(c);
    this.SetCulture(d);
    this.SetIsEnabled(true);
  }

  internal ResourceInfo(string a, string b, string c, string d, bool e)
  {
    this.SetName(a);
    this.SetPath(b);
    this.SetCategory(c);
    this.SetCulture(d);
    this.SetIsEnabled(e);
  }

  internal string GetName()
  {
    return this.name;
  }

  private void SetName(string a)
  {
    this.name = a;
  }

  internal string GetPath()
  {
    return this.path;
  }

  private void SetPath(string a)
  {
    this.path = a;
  }

  internal string GetCategory()
  {
    return this.category;
  }

  private void SetCategory(string a)
  {
    this.category = a;
  }

  internal string GetCulture()
  {
    return this.culture;
  }

  private void SetCulture(string a)
  {
    this.culture = a;
  }

  internal bool GetIsEnabled()
  {
    return this.isEnabled;
  }

  private void SetIsEnabled(bool a)
  {
    this.isEnabled = a;
  }

  public override string ToString()
  {
    // Fields appear in the order category, name, culture, path, enabled, and the flag prints as
    // True or False.
    return this.GetCategory() + StringResolver.ResolveString(982743237) + this.GetName() + StringResolver.ResolveString(982740993) + this.GetCulture() + StringResolver.ResolveString(982743247) + this.GetPath() + StringResolver.ResolveString(982743383) + this.GetIsEnabled().ToString();
  }
}
