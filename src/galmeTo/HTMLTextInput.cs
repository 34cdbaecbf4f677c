/*
 * Text input wrapper whose Text is read through the same script as the base class.
 */
using MonoMac.WebKit;
using System;

namespace galmeTo {
    class HTMLTextInput : HTMLElement {
        internal HTMLTextInput(DomHtmlDocument doc, string id) : base(doc, id) {
            if (element == null) {
                throw new Exception(StringResolver.ResolveString(982722702) + id + StringResolver.ResolveString(982722254));
            }
        }

        internal override string Text {
            get {
                if (element == null)
                    return string.Empty;

                return htmlDocument.EvaluateWebScript(StringResolver.ResolveString(982722516) + elementID + StringResolver.ResolveString(982725189)).ToString();
            }
            set {
                if (element == null)
                    return;

                // The base setter replaces TextContent, but this one writes a resolved attribute
                // on the element, so child nodes are left untouched.
                element.SetAttribute(StringResolver.ResolveString(982721322), value);
            }
        }
    }
}
