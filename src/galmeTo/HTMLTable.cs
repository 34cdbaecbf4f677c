/*
 * Table wrapper that appends rows by building script text around the table's ID.
 */
using System;
using MonoMac.WebKit;

namespace galmeTo {
    class HTMLTable : HTMLElement {

        internal HTMLTable(DomHtmlDocument doc, string id) : base(doc, id) {

            if (element == null) {
                throw new Exception(StringResolver.ResolveString(982722623) + id + StringResolver.ResolveString(982722254));
            }
        }

        internal virtual void AddRow(string html, string rowID) {
            try {
            if (element == null)
                return;

            // The row markup is first wrapped with rowID, then spliced into a script that names
            // the table by elementID. That script is evaluated on the element object, not on the
            // document.
            html = StringResolver.ResolveString(982722637)+rowID+StringResolver.ResolveString(982722652)+html+StringResolver.ResolveString(982722661);
            var js = StringResolver.ResolveString(982722673) + elementID + StringResolver.ResolveString(982722684) + html + StringResolver.ResolveString(982725189);
            ((WebScriptObject)element).EvaluateWebScript(js);
            }
            catch(Exception ex) { ErrorLogger.createErrorLog(ex); }
        }
    }
    
}
