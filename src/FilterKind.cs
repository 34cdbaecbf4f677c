/// <summary>
/// Ten filter kinds, numbered 0 to 9 in declaration order.
/// </summary>
public enum FilterKind
{
    ChangeCity,
    Default,
    Extended,
    ForJsAPIAccess,
    Linked,
    Pattern,
    Person,
    Persons,
    Standard,
    Text
}
