/*
 * Label wrapper that requires the element to exist and exposes its text as Content, which reads
 * through the base script and writes TextContent.
 */
using System;
using MonoMac.WebKit;

namespace galmeTo {
    class HTMLLabel : HTMLElement {
        internal HTMLLabel(DomHtmlDocument doc, string id) : base(doc, id) {

            if (element == null) {
                throw new Exception(StringResolver.ResolveString(982722610) + id + StringResolver.ResolveString(982722254));
            }

        }

        internal string Content {
            get {
               return Text;
            }
            set {
               Text= value;
            }
        }
    }
}
