/*
 * Holds the single and double quote characters and a prefix for invalid-field messages.
 */
namespace ZalsaTia.Common
{
    internal static class GlobalConsts
    {
        internal const string QuoteProtection = "'";
        internal const string DoubleQuoteProtection = "\"";
        internal const string invalidFields = "Invalid fields: ";
    }
}
