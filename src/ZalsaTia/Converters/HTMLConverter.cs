/*
 * Escapes text for HTML. The six markup characters become named or numeric entities, and every
 * character above 159 becomes a decimal numeric entity. Null input returns null. If an exception
 * occurs, a message box is shown and an empty string is returned.
 */
using FMRTE_MacOS;
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace ZalsaTia.Converters
{
    class HTMLConverter
    {
        public static string HtmlEncode(string text)
        {
            try
            {
                if (text == null)
                {
                    return null;
                }

                // Starts with room for the input length; each entity makes the output longer, so
                // the builder grows as needed.
                StringBuilder sb = new StringBuilder(text.Length);

                int len = text.Length;
                // Works on UTF-16 code units, so a character outside the Basic Multilingual Plane
                // becomes two numeric entities, one for each surrogate half.
                for (int i = 0; i < len; i++)
                {
                    switch (text[i])
                    {
                        case '<':
                            sb.Append("&lt;");
                            break;
                        case '>':
                            sb.Append("&gt;");
                            break;
                        case '"':
                            sb.Append("&quot;");
                            break;
                        // Each input character is read once, so the '&' inside entities already
                        // appended is never escaped again.
                        case '&':
                            sb.Append("&amp;");
                            break;
                        case '\'':
                            sb.Append("&#39;");
                            break;
                        case '`':
                            sb.Append("&#96;");
                            break;
                        default:
                            // 'é' (233) becomes &#233;. Characters up to 159 pass through
                            // unchanged.
                            if (text[i] > 159)
                            {
                                // decimal numeric entity 
                                sb.Append("&#");
                                // Invariant culture keeps the digits plain ASCII in any locale.
                                sb.Append(((int)text[i]).ToString(CultureInfo.InvariantCulture));
                                sb.Append(";");
                            }
                            else
                            {
                                sb.Append(text[i]);
                            }
                            break;
                    }
                }
                return sb.ToString();
            }
            catch(Exception ex)
            {
                MessageBox.Show("HtmlEncode error: " + ex.Message);
            }
            // Reached only after the catch block.
            return string.Empty;
        }
    }
}
