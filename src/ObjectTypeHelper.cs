/// <summary>
/// Keeps only the top byte of an int as a TypeTag, so 0x12345678 becomes 0x12000000.
/// </summary>
internal static class ObjectTypeHelper
{
    public static TypeTag ExtractTypeTag(int a)
    {
        return (TypeTag)(a & -16777216);
    }
}
