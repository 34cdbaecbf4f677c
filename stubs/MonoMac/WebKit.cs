// Stand-in for MonoMac (classic API): MonoMac.WebKit, a page file parsed into an AngleSharp DOM; no script runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using AngleSharp.Dom;
using AngleSharp.Html.Parser;
using MonoMac.AppKit;
using MonoMac.Foundation;

namespace MonoMac.WebKit
{
    public delegate void DomEventListenerHandler(DomEvent evt);

    public class WebFrameEventArgs : EventArgs
    {
        internal WebFrameEventArgs(WebFrame frame) { ForFrame = frame; }
        public WebFrame ForFrame { get; }
    }

    public class WebView : NSView
    {
        internal readonly Dictionary<string, NSObject> Bridges = new Dictionary<string, NSObject>();

        public WebView()
        {
            MainFrame = new WebFrame(this);
            WindowScriptObject = new WebScriptObject { view = this };
            Driver.Web = this;
        }

        public event EventHandler<WebFrameEventArgs> FinishedLoad;

        public WebFrame MainFrame { get; }
        public WebScriptObject WindowScriptObject { get; }
        public DomDocument MainFrameDocument { get { return MainFrame.DomDocument; } }
        public bool DrawsBackground { get; set; }

        internal void Loaded(WebFrame frame)
        {
            if (FinishedLoad != null) FinishedLoad(this, new WebFrameEventArgs(frame));
        }
    }

    public class WebFrame : NSObject
    {
        readonly WebView view;
        internal IDocument Document;
        internal readonly Dictionary<string, WebFrame> Children = new Dictionary<string, WebFrame>();

        internal WebFrame(WebView view) { this.view = view; }

        public DomDocument DomDocument { get { return Document == null ? null : DomHtmlDocument.For(Document); } }

        public WebFrame FindFrameNamed(string name)
        {
            WebFrame frame;
            // Only frames the driver registered by name are found, not iframes parsed from the
            // page and not deeper frames, whereas WebKit searches the frame tree.
            return Children.TryGetValue(name ?? string.Empty, out frame) ? frame : null;
        }

        public void LoadRequest(NSUrlRequest request) { Load(request.Url.Path); }

        /// <summary>A missing page leaves an empty document and no FinishedLoad.</summary>
        internal void Load(string path)
        {
            bool found = File.Exists(path);
            // Loading is synchronous, so FinishedLoad is raised before LoadRequest returns, where
            // WebKit loads asynchronously.
            Document = new HtmlParser().ParseDocument(found ? File.ReadAllText(path) : string.Empty);
            if (found)
                view.Loaded(this);
            else
                Driver.Print("page not found: " + path);
        }
    }

    public class WebScriptObject : NSObject
    {
        static readonly Regex Chain = new Regex(@"^(document|window)((?:\.getElementById\(\s*(['""]).*?\3\s*\)|\.\w+)*)\s*;?$");
        static readonly Regex Step = new Regex(@"\.getElementById\(\s*(['""])(.*?)\1\s*\)|\.(\w+)");

        internal WebView view;

        internal virtual IDocument ScriptDocument { get { return view.MainFrame.Document; } }

        /// <summary>
        /// Runs no script: prints it and gives null, except for a plain DOM look-up (document.getElementById('x'),
        /// window.x, .contentDocument, .contentWindow.document, .value, .checked, .innerHTML), answered from the DOM.
        /// </summary>
        public NSObject EvaluateWebScript(string script)
        {
            Match chain = Chain.Match(script.Trim());
            IDocument doc = ScriptDocument;
            if (!chain.Success || doc == null)
                return Unanswered(script);
            object current = doc;
            bool window = chain.Groups[1].Value == "window";
            foreach (Match step in Step.Matches(chain.Groups[2].Value))
            {
                string name = step.Groups[3].Value;
                IElement element = current as IElement;
                if (current == null)
                    break;
                if (window)
                {
                    window = false;
                    IDocument d = (IDocument)current;
                    // loadNewPage also names a club tab's frame window.iFrameTeam<frame>.
                    current = name == "document" ? d : d.GetElementById(name) ?? (name.StartsWith("iFrameTeam") ? d.GetElementById(name.Substring(10)) : null);
                }
                else if (step.Groups[2].Success && current is IDocument)
                    current = ((IDocument)current).GetElementById(step.Groups[2].Value);
                else if (element == null)
                    return Unanswered(script);
                else if (name == "contentDocument" || name == "contentWindow")
                {
                    WebFrame frame = Driver.Web.MainFrame.FindFrameNamed(element.GetAttribute("name") ?? element.Id);
                    current = frame == null ? null : frame.Document;
                    window = name == "contentWindow";
                }
                else if (name == "value")
                    current = element.GetAttribute("value") ?? string.Empty;
                else if (name == "checked")
                    current = element.HasAttribute("checked");
                else if (name == "innerHTML")
                    current = element.InnerHtml;
                else
                    return Unanswered(script);
            }
            if (current is INode)
                return DomNode.Wrap((INode)current);
            if (current is bool)
                return new NSNumber((bool)current ? 1 : 0);
            return current == null ? null : new NSString((string)current);
        }

        static NSObject Unanswered(string script)
        {
            Driver.Print("script: " + script.Replace("\r", " ").Replace("\n", " "));
            return null;
        }

        /// <summary>
        /// The object is only stored for the driver's page actions and no script can reach it,
        /// unlike WebKit, which sets it as a property of the script window.
        /// </summary>
        public override void SetValueForKey(NSObject value, NSString key) { view.Bridges[key] = value; }
    }

    public class DomNode : WebScriptObject
    {
        static readonly Dictionary<INode, List<KeyValuePair<string, DomEventListenerHandler>>> Listeners = new Dictionary<INode, List<KeyValuePair<string, DomEventListenerHandler>>>();

        internal readonly INode Node;

        internal DomNode(INode node) { Node = node; }

        internal static DomNode Wrap(INode node)
        {
            if (node is IDocument) return DomHtmlDocument.For((IDocument)node);
            if (node is IElement) return new DomHtmlElement((IElement)node);
            return node == null ? null : new DomNode(node);
        }

        internal static void Fire(INode node, string type)
        {
            List<KeyValuePair<string, DomEventListenerHandler>> listeners;
            // Listeners run only on the exact node the driver fires at: events neither bubble nor
            // capture as in the DOM, and useCapture is ignored.
            if (!Listeners.TryGetValue(node, out listeners)) return;
            foreach (KeyValuePair<string, DomEventListenerHandler> listener in listeners.ToArray())
                if (listener.Key == type) listener.Value(new DomEvent(type));
        }

        internal override IDocument ScriptDocument { get { return Node.Owner ?? Node as IDocument; } }

        public DomNode FirstChild { get { return Wrap(Node.FirstChild); } }

        public string NodeValue
        {
            get { return Node.NodeValue; }
            set { Node.NodeValue = value; }
        }

        public string TextContent
        {
            get { return Node.TextContent; }
            set { Node.TextContent = value; }
        }

        public void AddEventListener(string type, DomEventListener listener, bool useCapture)
        {
            AddEventListener(type, listener.HandleEvent, useCapture);
        }

        public void AddEventListener(string type, DomEventListenerHandler handler, bool useCapture)
        {
            if (!Listeners.ContainsKey(Node)) Listeners[Node] = new List<KeyValuePair<string, DomEventListenerHandler>>();
            Listeners[Node].Add(new KeyValuePair<string, DomEventListenerHandler>(type, handler));
        }
    }

    public class DomDocument : DomNode
    {
        internal DomDocument(IDocument document) : base(document) { }

        public DomElement GetElementById(string elementId)
        {
            return (DomElement)Wrap(((IDocument)Node).GetElementById(elementId));
        }
    }

    public class DomHtmlDocument : DomDocument
    {
        static readonly Dictionary<IDocument, DomHtmlDocument> Documents = new Dictionary<IDocument, DomHtmlDocument>();

        DomHtmlDocument(IDocument document) : base(document) { }

        internal static DomHtmlDocument For(IDocument document)
        {
            if (!Documents.ContainsKey(document)) Documents[document] = new DomHtmlDocument(document);
            return Documents[document];
        }
    }

    public class DomElement : DomNode
    {
        internal DomElement(IElement element) : base(element) { }

        public string GetAttribute(string name) { return ((IElement)Node).GetAttribute(name); }
        public void SetAttribute(string name, string value) { ((IElement)Node).SetAttribute(name, value); }
    }

    public class DomHtmlElement : DomElement
    {
        internal DomHtmlElement(IElement element) : base(element) { }

        public string InnerHTML
        {
            get { return ((IElement)Node).InnerHtml; }
            set { ((IElement)Node).InnerHtml = value; }
        }

        public string ClassName
        {
            get { return ((IElement)Node).ClassName; }
            set { ((IElement)Node).ClassName = value; }
        }
    }

    public class DomEvent : NSObject
    {
        internal DomEvent(string type) { Type = type; }
        public string Type { get; }
    }

    public abstract class DomEventListener : NSObject
    {
        public abstract void HandleEvent(DomEvent evt);
    }
}
