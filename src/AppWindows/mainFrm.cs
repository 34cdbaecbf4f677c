/*
 * Forwards error and diagnostics logging to ErrorLogger and looks up text by XPath in an XML
 * resource document. The document and its navigator are loaded lazily into static fields on the
 * first lookup and reused by every later call. All lookups end in getString(string, bool): the
 * single-argument overload asks it for the resolved fallback string on a miss, while the overload
 * taking a return message asks for an empty string and then substitutes the caller's message.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Xml.XPath;
using System.Text;


namespace AppWindows
{
    public class mainFrm
    {
        internal static GameSession2 fmDataContext;

        public mainFrm()
        {
        }

        private static string buildV = StringResolver.ResolveString(982724976);
        private static string CurrentThemePath = string.Empty;
        /// <summary>
        /// Stays null until a load succeeds; if the XPathDocument constructor throws, the exception
        /// is caught below and the next getString call tries to load again.
        /// </summary>
        private static XPathDocument doc = null;
        private static XPathNavigator navigator = null;

        private static string getFMRTEVersion()
        {
            return AppPaths.GetAppVersion();
        }

        public static void createErrorLog(Exception exp, string title)
        {
            ErrorLogger.createErrorLog(exp, title);
        }

        public static void createErrorLog(Exception exp)
        {
            ErrorLogger.createErrorLog(exp);
        }

        private static string GetMD5HashFromFile(string fileName)
        {
            return StringResolver.ResolveString(982724989);
        }

        public static void createDiagnosticsLog(StringBuilder data)
        {
            ErrorLogger.createDiagnosticsLog(data);
        }

        /// <summary>
        /// A missing node, an empty node value and any exception all yield returnMessage, because
        /// retNull true makes the inner call report a miss as string.Empty rather than as the
        /// fallback resource string.
        /// </summary>
        public static string getString(string xpath, string returnMessage)
        {
            string retString = string.Empty;

            try
            {
                string tmpRet = getString(xpath, true);
                if (tmpRet == null || tmpRet == string.Empty)
                {
                    retString = returnMessage;
                }
                else
                {
                    retString = tmpRet;
                }
            }
            catch (Exception)
            {
                retString = returnMessage;
            }

            return retString;
        }

        public static string getString(string xpath)
        {
            return getString(xpath, false);
        }

        /// <summary>
        /// A node that exists but has an empty value returns string.Empty in both modes; only a
        /// missing node or a failure picks between empty and the fallback string.
        /// </summary>
        public static string getString(string xpath, bool retNull)
        {
            try
            {
                if (doc == null)
                {
                    // The path is the resource folder joined with two resolved segments, read once
                    // per process.
                    string path = Path.Combine(AppPaths.GetResourcePath(), StringResolver.ResolveString(982740836), StringResolver.ResolveString(982715890));
                    doc = new XPathDocument(path);
                }

                if (doc != null)
                {
                    if (navigator == null)
                    {
                        navigator = doc.CreateNavigator();
                    }

                    if (navigator != null)
                    {
                        // SelectSingleNode returns only the first match; a malformed expression
                        // throws and lands in the catch below.
                        XPathNavigator nav = navigator.SelectSingleNode(xpath);

                        if (nav != null)
                        {
                            return nav.Value;
                        }
                    }
                }

                if (retNull)
                    return string.Empty;
                else
                    return StringResolver.ResolveString(982715211);
            }
            catch (Exception)
            {
                if (retNull)
                    return string.Empty;
                else
                    return StringResolver.ResolveString(982715211);
            }
        }
    }
}
