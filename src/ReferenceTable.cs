/// <summary>
/// An empty class that declares no members of its own.
/// </summary>
internal class ReferenceTable
{
}
