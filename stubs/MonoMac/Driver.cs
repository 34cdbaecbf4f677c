// Stand-in for MonoMac: Cocoa's run loop, nib loading and the user, driven by actions read from standard input.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using AngleSharp.Dom;
using MonoMac.AppKit;
using MonoMac.Foundation;
using MonoMac.WebKit;

namespace MonoMac
{
    /// <summary>
    /// Reads one action a line from Console.In (alerts and panels take the next line as their answer) and
    /// writes to Console.Out; Console.SetIn/SetOut redirect both:
    ///   click [FRAME] ID · set [FRAME] ID VALUE · show [FRAME] [ID] · frame NAME FOLDER · page SELECTOR ARG…
    ///   menu SELECTOR · key KEY VALUE · button SELECTOR [TAG] · quit.  "Quoted words" hold spaces.
    /// The main thread reads; work other threads invoke on it runs there between lines, in the order it comes.
    /// </summary>
    internal static class Driver
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly object EndOfInput = new object();
        static readonly Regex Word = new Regex("\"([^\"]*)\"|(\\S+)");
        static readonly Stack<Session> Modals = new Stack<Session>();
        static BlockingCollection<object> queue;
        static Thread mainThread;
        static bool ended;
        static NSApplicationDelegate app;

        internal static NSWindow KeyWindow;
        internal static WebView Web;

        class Session
        {
            internal NSWindow Window;
            internal bool Stopped;
            internal int Code = -1001;
        }

        internal static void Print(string text) { Console.Out.WriteLine(text); }

        /// <summary>Runs the program whose assembly calls NSApplication.Main, also when a test host is the entry assembly.</summary>
        internal static void Main(Assembly program)
        {
            mainThread = Thread.CurrentThread;
            queue = new BlockingCollection<object>();
            ended = false;
            new Thread(ReadInput) { IsBackground = true }.Start();
            Type type = program.GetTypes().First(t => Registered(t) == "AppDelegate");
            app = (NSApplicationDelegate)Create(type);
            LoadNib(app);
            // The delegate gets a null notification here, where Cocoa passes an NSNotification.
            app.FinishedLaunching(null);
            // Unlike NSApplication.Main, which does not return, this run loop ends at quit or at
            // the end of input; work still queued then runs, and Main returns.
            Run(null);
            queue.CompleteAdding();
            foreach (object item in queue.GetConsumingEnumerable())
                Execute(item);
        }

        static void ReadInput()
        {
            try
            {
                string line;
                while ((line = Console.In.ReadLine()) != null)
                    queue.Add(line);
                queue.Add(EndOfInput);
            }
            catch (InvalidOperationException) { }
        }

        static void Execute(object item)
        {
            try
            {
                if (item is Action) ((Action)item)();
            }
            catch (Exception e) { Print("error: " + e.Message); }
        }

        /// <summary>The next input line; work posted to the main thread meanwhile runs while it waits.</summary>
        static string NextLine()
        {
            if (queue == null)
                return Console.In.ReadLine();
            while (!ended)
            {
                object item = queue.Take();
                if (item == EndOfInput)
                    ended = true;
                else if (item is string)
                    return (string)item;
                else
                    Execute(item);
            }
            return null;
        }

        internal static void Invoke(NSAction action)
        {
            ManualResetEventSlim done = new ManualResetEventSlim();
            if (queue == null || Thread.CurrentThread == mainThread || !Post(() => { try { action(); } finally { done.Set(); } }))
                action();
            else
                done.Wait();
        }

        internal static void BeginInvoke(NSAction action)
        {
            if (queue == null || Thread.CurrentThread == mainThread || !Post(() => action()))
                action();
        }

        /// <summary>Queues work for the main thread; false once the run loop has ended.</summary>
        static bool Post(Action work)
        {
            try
            {
                queue.Add(work);
                return true;
            }
            catch (InvalidOperationException) { return false; }
        }

        /// <summary>Prints the question and gives the next input line (null at the end of input).</summary>
        internal static string Ask(string question)
        {
            string answer = null;
            Invoke(() => { Print(question); answer = NextLine(); });
            return answer;
        }

        static void Run(Session session)
        {
            string line;
            while ((session == null || !session.Stopped) && (line = NextLine()) != null)
            {
                if (line.Trim() == "quit")
                {
                    ended = true;
                    break;
                }
                try { Do(line); }
                catch (Exception e) { Print("error: " + (e is TargetInvocationException ? e.InnerException : e).Message); }
            }
        }

        internal static int RunModal(NSWindow window)
        {
            Session session = new Session { Window = window };
            // Instead of handling window events, the modal session reads and carries out input
            // lines until StopModal marks it stopped or input ends, and gives the code StopModal
            // stored, else -1001.
            Print("modal: " + (window.Controller ?? (object)window).GetType().Name);
            Modals.Push(session);
            try { Run(session); }
            finally { Modals.Pop(); }
            return session.Code;
        }

        internal static void StopModal(int code)
        {
            if (Modals.Count == 0 || Modals.Peek().Stopped) return;
            Modals.Peek().Stopped = true;
            Modals.Peek().Code = code;
        }

        static void Do(string line)
        {
            string[] w = Word.Matches(line).Cast<Match>().Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToArray();
            if (w.Length == 0) return;
            string[] rest;
            switch (w[0])
            {
                case "click":
                    DomNode.Fire(Element(Document(w, 1, out rest), rest[0]), "click");
                    break;
                case "set":
                    IElement input = Element(Document(w, 2, out rest), rest[0]);
                    string kind = (input.GetAttribute("type") ?? string.Empty).ToLowerInvariant();
                    if (kind == "checkbox" || kind == "radio")
                    {
                        if ((bool)Convert(rest[1], typeof(bool))) input.SetAttribute("checked", "checked");
                        else input.RemoveAttribute("checked");
                    }
                    else
                        input.SetAttribute("value", rest[1]);
                    DomNode.Fire(input, "change");
                    break;
                case "show":
                    IDocument doc = Document(w, 1, out rest);
                    Print(rest.Length > 0 ? Element(doc, rest[0]).OuterHtml : doc.DocumentElement.OuterHtml);
                    break;
                case "frame":
                    LoadFrame(w[1], w[2]);
                    break;
                case "page":
                    Call(Web.Bridges["MainController"], w[1], w.Skip(2).ToArray());
                    break;
                case "menu":
                    Call(new NSObject[] { FrontController(), app }.FirstOrDefault(o => o != null && FindExport(o, w[1]) is MethodInfo) ?? app, w[1], new object[1]);
                    break;
                case "key":
                    SetKey(w[1], w[2]);
                    break;
                case "button":
                    PressButton(w[1], w.Length > 2 ? int.Parse(w[2]) : (int?)null);
                    break;
                default:
                    Print("unknown action: " + line);
                    break;
            }
        }

        /// <summary>The document of the frame named by the action's first word when there is one more word than
        /// the action takes (or for show), else the main page's.</summary>
        static IDocument Document(string[] w, int count, out string[] rest)
        {
            WebFrame frame = w.Length > 1 ? Web.MainFrame.FindFrameNamed(w[1]) : null;
            bool inFrame = frame != null && (w.Length > count + 1 || w[0] == "show");
            rest = w.Skip(inFrame ? 2 : 1).ToArray();
            return inFrame ? frame.Document : Web.MainFrame.Document;
        }

        static IElement Element(IDocument doc, string id)
        {
            IElement element = doc.GetElementById(id);
            if (element == null) throw new ArgumentException("no element " + id);
            return element;
        }

        /// <summary>As the page's loadNewPage: an iframe NAME in the main page showing FOLDER/index.html.</summary>
        static void LoadFrame(string name, string folder)
        {
            string path = Path.Combine(NSBundle.MainBundle.ResourcePath, folder);
            if (Directory.Exists(path)) path = Path.Combine(path, "index.html");
            WebFrame frame = Web.MainFrame.FindFrameNamed(name) ?? new WebFrame(Web);
            Web.MainFrame.Children[name] = frame;
            IDocument main = Web.MainFrame.Document;
            if (main != null && main.GetElementById(name) == null)
            {
                IElement iframe = main.CreateElement("iframe");
                iframe.Id = name;
                iframe.SetAttribute("name", name);
                main.Body.AppendChild(iframe);
            }
            frame.Load(path);
        }

        static NSWindowController FrontController(bool required = false)
        {
            if (required && FrontController() == null) throw new InvalidOperationException("no window");
            NSWindow window = Modals.Count > 0 ? Modals.Peek().Window : KeyWindow;
            return window == null ? null : window.Controller;
        }

        static IEnumerable<NSObject> Models(NSObject controller)
        {
            return Outlets(controller.GetType()).Select(m => Get(m, controller)).OfType<NSObjectController>();
        }

        /// <summary>KEY is an [Export] key of the front window's controller or of one of its models, or a path
        /// such as PlayerGeneral.AgeLow; a key naming an [Outlet] control sets its text or state.</summary>
        static void SetKey(string path, string value)
        {
            NSObject target = FrontController(true);
            string[] keys = path.Split('.');
            foreach (string key in keys.Take(keys.Length - 1))
                target = (NSObject)Get(Member(target, key), target);
            MemberInfo member = Member(target, keys.Last());
            if (member == null && keys.Length == 1)
            {
                target = Models(target).FirstOrDefault(m => Member(m, path) != null);
                member = target == null ? null : Member(target, path);
            }
            if (member == null) throw new ArgumentException("no key " + path);
            if (member.IsDefined(typeof(OutletAttribute)))
            {
                object control = Get(member, target);
                PropertyInfo property = control.GetType().GetProperty("StringValue") ?? control.GetType().GetProperty("State");
                property.SetValue(control, Convert(value, property.PropertyType));
            }
            else
                Set(member, target, Convert(value, TypeOf(member)));
        }

        /// <summary>The action of the front window's controller or of one of its models; the sender carries TAG:
        /// a toolbar item for a target that holds toolbar items, else a button.</summary>
        static void PressButton(string selector, int? tag)
        {
            NSWindowController controller = FrontController(true);
            NSObject target = new NSObject[] { controller }.Concat(Models(controller)).FirstOrDefault(o => FindExport(o, selector) is MethodInfo) ?? controller;
            NSObject sender = null;
            if (tag.HasValue)
                sender = Outlets(target.GetType()).Any(m => Get(m, target) is NSToolbarItem) ? (NSObject)new NSToolbarItem { Tag = tag.Value } : new NSButton { Tag = tag.Value };
            Call(target, selector, new object[] { sender });
        }

        internal static MemberInfo FindExport(object target, string selector)
        {
            return Members(target.GetType()).FirstOrDefault(m => Selector(m) == selector);
        }

        /// <summary>Invokes the [Export]/[Action] method; text arguments are converted to the parameter types,
        /// missing ones are null and extra ones dropped.</summary>
        internal static object Call(object target, string selector, object[] args)
        {
            MethodInfo method = FindExport(target, selector) as MethodInfo;
            if (method == null) throw new ArgumentException("no selector " + selector);
            ParameterInfo[] parameters = method.GetParameters();
            object[] values = new object[parameters.Length];
            for (int i = 0; i < parameters.Length && i < args.Length; i++)
                values[i] = Convert(args[i], parameters[i].ParameterType);
            return method.Invoke(method.IsStatic ? null : target, values);
        }

        static object Convert(object value, Type type)
        {
            string text = value as string;
            if (text == null) return value;
            if (type.IsAssignableFrom(typeof(NSString))) return new NSString(text);
            if (type == typeof(NSNumber)) return new NSNumber(int.Parse(text, CultureInfo.InvariantCulture));
            if (type == typeof(bool)) return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase) || text.Equals("on", StringComparison.OrdinalIgnoreCase);
            if (type.IsEnum) return Enum.Parse(type, text, true);
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        static IEnumerable<MemberInfo> Members(Type type)
        {
            for (; type != null; type = type.BaseType)
                foreach (MemberInfo member in type.GetMembers(All))
                    yield return member;
        }

        static MemberInfo Member(object target, string name)
        {
            return Members(target.GetType()).FirstOrDefault(m => (m is PropertyInfo || m is FieldInfo) && (Selector(m) == name || (m.Name == name && m.IsDefined(typeof(OutletAttribute)))));
        }

        static string Selector(MemberInfo member)
        {
            ExportAttribute export = member.GetCustomAttribute<ExportAttribute>();
            return export == null ? null : export.Selector;
        }

        static Type TypeOf(MemberInfo member)
        {
            return member is PropertyInfo ? ((PropertyInfo)member).PropertyType : ((FieldInfo)member).FieldType;
        }

        static IEnumerable<MemberInfo> Outlets(Type type)
        {
            return Members(type).Where(m => (m is PropertyInfo || m is FieldInfo) && m.IsDefined(typeof(OutletAttribute)));
        }

        static object Get(MemberInfo member, object target)
        {
            return member is PropertyInfo ? ((PropertyInfo)member).GetValue(target) : ((FieldInfo)member).GetValue(target);
        }

        static void Set(MemberInfo member, object target, object value)
        {
            if (member is PropertyInfo) ((PropertyInfo)member).SetValue(target, value);
            else ((FieldInfo)member).SetValue(target, value);
        }

        static string Registered(Type type)
        {
            RegisterAttribute register = type.GetCustomAttribute<RegisterAttribute>(false);
            return register == null ? null : register.Name;
        }

        static NSObject Create(Type type)
        {
            if (type.IsAbstract || !typeof(NSObject).IsAssignableFrom(type)) return null;
            BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            ConstructorInfo ctor = type.GetConstructor(any, null, Type.EmptyTypes, null);
            if (ctor != null) return (NSObject)ctor.Invoke(null);
            ctor = type.GetConstructor(any, null, new[] { typeof(IntPtr) }, null);
            return ctor == null ? null : (NSObject)ctor.Invoke(new object[] { IntPtr.Zero });
        }

        /// <summary>The nib's window: the entry program's NSWindow class registered under the nib's name, else a plain one.</summary>
        internal static NSWindow NewWindow(Assembly assembly, string nibName)
        {
            Type type = assembly.GetTypes().FirstOrDefault(t => typeof(NSWindow).IsAssignableFrom(t) && Registered(t) == nibName);
            return type == null ? new NSWindow() : (NSWindow)Create(type);
        }

        /// <summary>Stands for loading a nib (there are none): fills the owner's empty [Outlet]s with new objects
        /// of their types, theirs in turn, then calls AwakeFromNib on each.</summary>
        internal static void LoadNib(NSObject owner)
        {
            LoadNib(owner, new List<Type>());
        }

        static void LoadNib(NSObject owner, List<Type> loading)
        {
            loading.Add(owner.GetType());
            foreach (MemberInfo outlet in Outlets(owner.GetType()))
            {
                // Outlets already set are skipped, and so are outlets whose type is still being
                // filled higher in this chain, so an outlet of an object's own type or of an
                // owner's type stops the descent instead of recursing without end.
                if (Get(outlet, owner) != null || loading.Contains(TypeOf(outlet))) continue;
                NSObject value = Create(TypeOf(outlet));
                if (value == null) continue;
                Set(outlet, owner, value);
                LoadNib(value, loading);
            }
            loading.Remove(owner.GetType());
            owner.AwakeFromNib();
        }
    }
}
