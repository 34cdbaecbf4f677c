/*
 * Base wrapper that binds a WebKit DOM element by ID and exposes its text, markup, class,
 * visibility and background. Some members go through the DOM object directly, while others build
 * script strings around elementID and evaluate them on the document. The element field stays null
 * when no element has the ID. The accessors here then test element or htmlDocument and fall back
 * to empty results or do nothing, while subclasses throw from their constructors instead.
 */
using MonoMac.WebKit;
using System;

namespace galmeTo {
    internal class HTMLElement : IDisposable {
        protected string elementID;
        protected DomHtmlDocument htmlDocument;
        protected DomHtmlElement element;

        internal HTMLElement(DomHtmlDocument doc, string id) {
            htmlDocument = doc;
            elementID = id;
            // GetElementById gives null when no element has this ID, and the cast keeps it null.
            element = (DomHtmlElement)htmlDocument.GetElementById(id);
        }


        internal virtual int NumberOfSubmenuItems {
            get {
                try {
                    // The result is parsed as an integer. -1 means the script's text is not a
                    // number, and -2 means an exception escaped while building or running it.
                    string js = StringResolver.ResolveString(982722490) + elementID + StringResolver.ResolveString(982725189);
                    var jsResult = ExecuteJS(js);
                    int subMenuCount = 0;
                    if (Int32.TryParse(jsResult, out subMenuCount))
                        return subMenuCount;
                    else
                        return -1;
                }
                catch (Exception) {
                    return -2;
                }
            }
        }

        internal virtual string Text {
            get {
                if (element == null)
                    return string.Empty;

                // Read through script, while the setter writes TextContent on the DOM object
                // directly.
                return htmlDocument.EvaluateWebScript(StringResolver.ResolveString(982722516) + elementID + StringResolver.ResolveString(982725189)).ToString();
            }
            set {
                if (element == null)
                    return;

                element.TextContent = value;
            }
        }

        internal virtual string Html {
            get {
                if (element == null)
                    return string.Empty;

                return element.InnerHTML;
            }
            set {
                if (element == null)
                    return;

                element.InnerHTML = value;
            }
        }

        internal virtual string Class {
            get {
                if (element == null)
                    return string.Empty;

                return element.ClassName;
            }
            set {
                if (element == null)
                    return;

                element.ClassName = value;
            }
        }
        internal Visibility Visibility {
            get {
                try {
                if (htmlDocument == null)
                    return Visibility.Visible;

                    return Visibility.Visible;
                    }
                catch (Exception ex)  { ErrorLogger.createErrorLog(ex); return Visibility.Visible; }
            }
            set {
                try {
                if (htmlDocument == null)
                    return;

                // Any value other than Visible runs the second script.
                if (value == Visibility.Visible)
                    htmlDocument.EvaluateWebScript(StringResolver.ResolveString(982722538) + elementID + StringResolver.ResolveString(982725189));
                else
                    htmlDocument.EvaluateWebScript(StringResolver.ResolveString(982722555) + elementID + StringResolver.ResolveString(982725189));
                    }
                catch (Exception ex)  { ErrorLogger.createErrorLog(ex); }
            }
        }

        internal string Background {
            get {
                return string.Empty;
            }
            set {
                if (htmlDocument == null)
                    return;

                string color = value;
                // A null or empty value is replaced by a resolved default before being spliced
                // into the script.
                if (string.IsNullOrEmpty(value)) {
                    color = StringResolver.ResolveString(982722572);
                }
                htmlDocument.EvaluateWebScript(StringResolver.ResolveString(982722583) + elementID + StringResolver.ResolveString(982727728) + color + StringResolver.ResolveString(982725189));
            }
        }
        /// <summary>
        /// Runs any script on the document and returns its result as text. A missing document or
        /// any exception gives an empty string, so callers can't tell a failure from an empty
        /// result.
        /// </summary>
        internal virtual string ExecuteJS(string command) {
            try {
                if (htmlDocument != null) {
                    var result = htmlDocument.EvaluateWebScript(command);
                    string string_result = result.ToString();
                    return string_result;
                }
                else return string.Empty;

            }
            catch (Exception) {
                return string.Empty;
            }
        }


        public virtual void Dispose() {
            try {
            // Only the element wrapper is disposed; the document reference is not disposed here.
            if (element != null)
                element.Dispose();
                }
            catch (Exception ex)  { ErrorLogger.createErrorLog(ex); }
        }
    }
}
