/*
 * Extends the button wrapper with a checked state that is read and written through script
 * evaluated on the document, and it inherits the clicked event.
 */
using MonoMac.WebKit;
using System;

namespace galmeTo {
    class HTMLCheckBox : HTMLButton {
        internal HTMLCheckBox(DomHtmlDocument doc, string id) : base(doc, id) {
            if (element == null) {
                throw new Exception(StringResolver.ResolveString(982722293) + id + StringResolver.ResolveString(982722254));
            }
        }
        internal bool Checked {
            get {
                if (element == null)
                    return false;

                // The script result is turned into text, and Checked is true only when that text
                // matches the resolved value ignoring case; any other text gives false.
                string checkedValue = htmlDocument.EvaluateWebScript(StringResolver.ResolveString(982722310) + elementID + StringResolver.ResolveString(982725189)).ToString();
                bool value = false;
                if (checkedValue.Equals(StringResolver.ResolveString(982720304), StringComparison.OrdinalIgnoreCase)) {
                    value = true;
                }
                return value;
            }
            set {
                if (element == null)
                    return;

                // One of two resolved values is chosen by the flag and spliced into the script
                // after the element ID.
                string on = StringResolver.ResolveString(982722336);
                if (value) {
                    on = StringResolver.ResolveString(982722348);
                }
                htmlDocument.EvaluateWebScript(StringResolver.ResolveString(982722359) + elementID + StringResolver.ResolveString(982722385) + on + StringResolver.ResolveString(982741127));
            }
        }

        internal bool? IsChecked {
            get {
                return Checked;
            }
            set {
                // A null assignment leaves the state unchanged, and the getter never yields null.
                if (value.HasValue)
                    Checked = value.Value;
            }
        }
    }
}
