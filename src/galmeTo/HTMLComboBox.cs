/*
 * Wraps a select-style element whose selected value is read and set through page script and
 * converted to the key type K. DOM change events from the page and assignments to SelectedValue
 * both raise OnSelectedItem_Changed.
 */
using System;
using System.Collections.Generic;
using MonoMac.WebKit;

namespace galmeTo {
    class HTMLComboBox<K, V> : HTMLElement {
        public delegate void ChangedEventHandler(object sender, EventArgs e);
        public event EventHandler OnSelectedItem_Changed;

        /// <summary>
        /// Created empty in the constructor and set to null by Dispose; SelectedValue neither reads
        /// nor writes it.
        /// </summary>
        internal List<KeyValuePair<K,V>> Items { get; set; } 

        internal K SelectedValue {
            get {
                try {
                    if (htmlDocument == null)
                        return default(K);

                    string selectValue = htmlDocument.EvaluateWebScript(StringResolver.ResolveString(982722424) + elementID + StringResolver.ResolveString(982725189)).ToString();
                    var itemType = typeof(K);

                    // Enum keys are parsed by name only when the text matches a defined name
                    // exactly. Other types go through Convert.ChangeType, so with K as int a
                    // result of "3" gives 3.
                    if (itemType.IsEnum && Enum.IsDefined(itemType, selectValue)) {
                        return (K)Enum.Parse(itemType, selectValue);
                    }
                    else {
                        return (K)Convert.ChangeType(selectValue, typeof(K));

                    }
                }
                catch (Exception ex) {
                    // A conversion that fails, such as "abc" for an int key, is logged and yields
                    // default(K).
                    ErrorLogger.createErrorLog(ex);
                    return default(K);
                }
            }
            set {
                try {
                    if (htmlDocument == null)
                        return;

                    htmlDocument.EvaluateWebScript(StringResolver.ResolveString(982722457) + elementID + StringResolver.ResolveString(982721897) + value + StringResolver.ResolveString(982725189));

                    // Raised after every script call that doesn't throw, whether or not the new
                    // value differs from the current one.
                    if (OnSelectedItem_Changed != null) {
                        OnSelectedItem_Changed(this, new EventArgs());
                    }
                }
                catch (Exception ex) {
                    ErrorLogger.createErrorLog(ex);
                }
            }
        }

        internal HTMLComboBox(DomHtmlDocument doc, string id) : base(doc, id) {
            Items = new List<KeyValuePair<K, V>>();

            if (element == null) {
                throw new Exception(StringResolver.ResolveString(982722394) + id + StringResolver.ResolveString(982722254));
            }

            // Registered in the capture phase under the same type key that HandleEvent compares
            // against.
            element.AddEventListener(StringResolver.ResolveString(982722411), HandleEvent, true);
        }

        public override void Dispose() {
            try {
                base.Dispose();
                OnSelectedItem_Changed = null;
                Items = null;
            }
            catch (Exception ex) { ErrorLogger.createErrorLog(ex); }
        }
        
        public void HandleEvent(DomEvent evt) {
            try {
            string eventType = evt.Type;

            if(eventType.Equals(StringResolver.ResolveString(982722411))) {
                if(OnSelectedItem_Changed!=null) {
                    OnSelectedItem_Changed(this, new EventArgs());
                }
            }
                }
            catch (Exception ex)  { ErrorLogger.createErrorLog(ex); }
        }
    }
}
