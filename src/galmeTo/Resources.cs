/*
 * Holds one error prefix; plain Resources in namespace galmeTo means this class.
 */
namespace galmeTo
{
    internal static class Resources
    {
        internal const string ErrorTitle = "Error: ";
    }
}
