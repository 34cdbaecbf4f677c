/// <summary>
/// An enum with no named members; its default value, 0, has no name.
/// </summary>
public enum TypeTag
{

}
