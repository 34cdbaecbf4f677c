/// <summary>
/// An empty class that declares no fields or methods of its own.
/// </summary>
internal class DataBlock
{
}
