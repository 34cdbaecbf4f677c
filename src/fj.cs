/// <summary>
/// Empty internal class with no members.
/// </summary>
internal class fj
{
}
