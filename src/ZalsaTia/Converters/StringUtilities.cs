/*
 * String extension helpers. They split camel-case or underscore names into words, strip accents,
 * and check whether text is valid Base64.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace ZalsaTia.Converters
{
    static class StringUtilities
    {
        /// <summary>
        /// Puts the separator before each uppercase letter and turns each underscore into the
        /// separator, except at the very start. For example, "MaxSpeed" becomes "Max Speed", and
        /// "A_B" becomes "A  B".
        /// </summary>
        public static string UpperCaseSplit(this string str, string separator = " ")
        {
            StringBuilder returnStr = new StringBuilder();
            foreach (char c in str)
            {
                if (Char.IsUpper(c) && returnStr.Length > 0)
                {
                    returnStr.Append(separator + c);
                    continue;
                }
                else if (c == '_' && returnStr.Length > 0)
                {
                    returnStr.Append(separator);
                    continue;
                }
                returnStr.Append(c);
            }
            return returnStr.ToString();
        }

        internal static string RemoveDiacritics(this string text)
        {
            try
            {
                // FormD decomposes characters such as 'é' into a base letter and a combining mark.
                // The marks are dropped and the rest is recomposed, so "é" becomes "e".
                string normalizedString = text.Normalize(NormalizationForm.FormD);
                return new string(normalizedString.Where(ch => CharUnicodeInfo.GetUnicodeCategory(ch) != UnicodeCategory.NonSpacingMark).ToArray()).Normalize(NormalizationForm.FormC);
            }
            catch
            {
                // Any failure, including null input, returns null.
                return null;
            }
        }
        internal static bool IsBase64(this string base64String)
        {
            // Spaces are ignored in the length check; any other length not divisible by 4, such as
            // "abc", fails at once.
            if (base64String.Replace(" ", string.Empty).Length % 4 != 0)
                return false;
            try
            {
                // Only a FormatException is treated as "not Base64"; other exceptions propagate.
                Convert.FromBase64String(base64String);
                return true;
            }
            catch (FormatException)
            {
            }
            return false;
        }
    }
}
