/*
 * Wraps a page element found by ID as a clickable control. The constructor hooks HandleEvent into
 * the DOM, and each matching DOM event is raised again as the .NET OnButtonClicked_Changed event
 * with this wrapper as sender.
 */
using System;
using MonoMac.AppKit;
using MonoMac.WebKit;

namespace galmeTo {
    internal class HTMLButton : HTMLElement {
        public event EventHandler OnButtonClicked_Changed;

        internal HTMLButton(DomHtmlDocument doc, string id) : base(doc, id) {
            if(element==null) {
                throw new Exception(StringResolver.ResolveString(982722239) + id + StringResolver.ResolveString(982722254));
            }
            // Passing true registers the listener for the capture phase, and the type key here
            // must be the same one HandleEvent compares against.
            element.AddEventListener(StringResolver.ResolveString(982722281), HandleEvent, true);
           
        }
        ~HTMLButton() {
            Dispose();
        }
        public override void Dispose() {
            try {
            // Subscribers are dropped before the base disposes the element wrapper.
            OnButtonClicked_Changed= null;
            base.Dispose();
                }
            catch (Exception ex)  { ErrorLogger.createErrorLog(ex); }
        }

        public void HandleEvent(DomEvent evt) {
            try {
            string eventType = evt.Type;

            if(eventType.Equals(StringResolver.ResolveString(982722281))) {
                if (OnButtonClicked_Changed != null) {
                    OnButtonClicked_Changed(this, new EventArgs());
                }
            }
                }
            catch (Exception ex)  { ErrorLogger.createErrorLog(ex); }
        }
    }
}
