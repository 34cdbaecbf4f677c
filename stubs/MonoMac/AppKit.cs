// Stand-in for MonoMac (classic API): MonoMac.AppKit, only the members the program uses; controls hold their values.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using MonoMac.Foundation;

namespace MonoMac.AppKit
{
    public enum NSCellStateValue { Mixed = -1, Off = 0, On = 1 }

    public enum NSPanelButtonType { Cancel = 0, Ok = 1 }

    public class NSApplication : NSObject
    {
        public static NSApplication SharedApplication { get; } = new NSApplication();

        public static void Init() { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Main(string[] args) { Driver.Main(Assembly.GetCallingAssembly()); }

        public int RunModalForWindow(NSWindow window) { return Driver.RunModal(window); }
        public void StopModal() { Driver.StopModal(-1000); }
        public void StopModalWithCode(int returnCode) { Driver.StopModal(returnCode); }
        /// <summary>
        /// BeginSheet and EndSheet do nothing here, whereas AppKit attaches the sheet to the
        /// document window and dismisses it.
        /// </summary>
        public void BeginSheet(NSWindow sheet, NSWindow docWindow) { }
        public void EndSheet(NSWindow sheet) { }
    }

    public class NSApplicationDelegate : NSObject
    {
        public virtual void FinishedLaunching(NSObject notification) { }
    }

    public class NSRunningApplication : NSObject
    {
        public static NSRunningApplication CurrentApplication { get; } = new NSRunningApplication();

        /// <summary>
        /// Both methods exit the whole process at once with code 0. In MonoMac they only ask the
        /// application to quit and return whether the request was sent.
        /// </summary>
        public bool Terminate() { Environment.Exit(0); return true; }
        public bool ForceTerminate() { Environment.Exit(0); return true; }
    }

    public class NSWindowController : NSObject
    {
        string nibName;
        NSWindow window;

        public NSWindowController(IntPtr handle) : base(handle) { }
        public NSWindowController(NSCoder coder) { }
        public NSWindowController(string windowNibName) { nibName = windowNibName; }

        /// <summary>The first read loads the nib: a window, the outlets, AwakeFromNib, then WindowDidLoad.</summary>
        public NSWindow Window
        {
            get
            {
                if (nibName != null)
                {
                    window = Driver.NewWindow(GetType().Assembly, nibName);
                    window.Controller = this;
                    nibName = null;
                    Driver.LoadNib(this);
                    WindowDidLoad();
                }
                return window;
            }
        }

        public virtual void WindowDidLoad() { }
        public virtual void Close() { if (window != null) window.Close(); }
    }

    public class NSWindow : NSObject
    {
        internal NSWindowController Controller;

        public NSWindow() { }
        public NSWindow(IntPtr handle) : base(handle) { }
        public NSWindow(NSCoder coder) { }

        public event EventHandler WillClose;

        public RectangleF Frame { get; private set; }
        public NSView ContentView { get; } = new NSView();
        public string Title { get; set; }
        public bool ReleasedWhenClosed { get; set; }
        public NSObject Animator { get { return this; } }

        /// <summary>
        /// Returns the content rectangle unchanged, where AppKit adds room for the title bar and
        /// border.
        /// </summary>
        public RectangleF FrameRectFor(RectangleF contentRect) { return contentRect; }
        public void SetFrame(RectangleF frameRect, bool display) { Frame = frameRect; }
        public void SetContentSize(SizeF size) { Frame = new RectangleF(Frame.Location, size); }
        public void MakeKeyAndOrderFront(NSObject sender) { Driver.KeyWindow = this; }
        /// <summary>
        /// Does nothing here, while AppKit removes the window from the screen.
        /// </summary>
        public void OrderOut(NSObject sender) { }
        public void PerformClose(NSObject sender) { Close(); }
        public void Close() { if (WillClose != null) WillClose(this, EventArgs.Empty); }
    }

    public class NSSavePanel : NSWindow
    {
        public string Prompt { get; set; }
        public string[] AllowedFileTypes { get; set; }
        public NSUrl Url { get; private set; }

        /// <summary>Prints the prompt and takes a path from the next input line; an empty line cancels.</summary>
        public int RunModal()
        {
            string path = Driver.Ask(GetType().Name + ": " + Prompt + " [" + string.Join(",", AllowedFileTypes ?? new string[0]) + "]");
            if (string.IsNullOrWhiteSpace(path))
                return (int)NSPanelButtonType.Cancel;
            Url = new NSUrl(path.Trim());
            return (int)NSPanelButtonType.Ok;
        }
    }

    public class NSOpenPanel : NSSavePanel { }

    public class NSAlert : NSObject
    {
        readonly List<string> buttons = new List<string>();

        public string MessageText { get; set; }
        public string InformativeText { get; set; }
        public bool ShowsSuppressionButton { get; set; }
        public NSButton SuppressionButton { get; } = new NSButton();

        public NSButton AddButton(string title)
        {
            buttons.Add(title);
            return new NSButton { Title = title };
        }

        /// <summary>Prints the alert and takes the next input line as the answer: 1000 is the first button, 1001 the second.</summary>
        public int RunModal()
        {
            string text = "alert: " + MessageText + Environment.NewLine + InformativeText + Environment.NewLine;
            List<string> names = buttons.Count > 0 ? buttons : new List<string> { "OK" };
            for (int i = 0; i < names.Count; i++)
                text += "[" + (1000 + i) + "] " + names[i] + "  ";
            int answer;
            return int.TryParse(Driver.Ask(text.TrimEnd()), out answer) ? answer : 1000;
        }
    }

    public class NSAnimationContext : NSObject
    {
        public static NSAnimationContext CurrentContext { get; } = new NSAnimationContext();
        public static void BeginGrouping() { }
        public static void EndGrouping() { }

        public double Duration { get; set; }
    }

    public class NSView : NSObject
    {
        public RectangleF Frame { get; set; }
        public bool Hidden { get; set; }
        public bool WantsLayer { get; set; }
        public string ToolTip { get; set; }
        public NSObject Animator { get { return this; } }

        /// <summary>
        /// Neither method keeps a view here; AppKit adds or swaps the view in the subview list.
        /// </summary>
        public void AddSubview(NSView aView) { }
        public void ReplaceSubviewWith(NSView oldView, NSView newView) { }
    }

    public class NSControl : NSView
    {
        public bool Enabled { get; set; } = true;
        public int Tag { get; set; }
        public string StringValue { get; set; } = string.Empty;
    }

    public class NSButton : NSControl
    {
        public string Title { get; set; }
        public NSCellStateValue State { get; set; }
    }

    public class NSPopUpButton : NSButton { }

    public class NSTextField : NSControl { }

    public class NSComboBox : NSTextField { }

    public class NSSearchField : NSTextField { }

    public class NSTextView : NSView
    {
        public string Value { get; set; } = string.Empty;
        public void Complete(NSObject sender) { }
    }

    public class NSButtonCell : NSObject
    {
        public NSCellStateValue State { get; set; }
    }

    public class NSTabView : NSView { }

    public class NSScrollView : NSView
    {
        public NSView DocumentView { get; set; }
    }

    public class NSProgressIndicator : NSView
    {
        public bool Indeterminate { get; set; }
        public void StartAnimation(NSObject sender) { }
        public void StopAnimation(NSObject sender) { }
    }

    public class NSTableColumn : NSObject
    {
        /// <summary>
        /// The identifier is dropped here; AppKit keeps it as the column's Identifier.
        /// </summary>
        public NSTableColumn(string identifier) { }
    }

    public class NSTableHeaderView : NSView { }

    public class NSTableView : NSControl
    {
        public bool AllowsColumnResizing { get; set; }
        public bool AllowsColumnSelection { get; set; }
        public bool AllowsEmptySelection { get; set; } = true;
        public bool AllowsMultipleSelection { get; set; }
        public NSTableViewDataSource DataSource { get; set; }
        public NSTableHeaderView HeaderView { get; set; }

        /// <summary>No row is picked by hand: a table that allows no empty selection has its first row selected.</summary>
        public int SelectedRow { get { return AllowsEmptySelection ? -1 : 0; } }

        public void AddColumn(NSTableColumn tableColumn) { }
        public void SizeToFit() { }
    }

    public class NSTableViewDataSource : NSObject { }

    public class NSTableViewDelegate : NSObject
    {
        public virtual void SelectionDidChange(NSNotification notification) { }
    }

    public class NSComboBoxDataSource : NSObject
    {
        public virtual NSObject ObjectValueForItem(NSComboBox comboBox, int index) { return null; }
        public virtual int ItemCount(NSComboBox comboBox) { return 0; }
    }

    public class NSMenuItem : NSObject
    {
        public string Title { get; set; }
        public NSCellStateValue State { get; set; }
    }

    public class NSToolbarItem : NSObject
    {
        public NSImage Image { get; set; }
        public int Tag { get; set; }
    }

    /// <summary>Reads no file: a missing image is a blank placeholder.</summary>
    public class NSImage : NSObject
    {
        public NSImage(string fileName) { }
        public SizeF Size { get; set; }
    }

    public class NSPasteboard : NSObject
    {
        public static NSPasteboard GeneralPasteboard { get; } = new NSPasteboard();
        public static NSString NSStringType { get; } = new NSString("NSStringPboardType");

        /// <summary>
        /// Nothing reaches a pasteboard here. ClearContents returns 0 and SetStringForType returns
        /// true without storing anything, where AppKit clears and writes the pasteboard.
        /// </summary>
        public int ClearContents() { return 0; }
        public bool SetStringForType(string str, string dataType) { return true; }
    }

    public class NSObjectController : NSObject
    {
        public NSObjectController(IntPtr handle) : base(handle) { }
        public NSObject Content { get; set; }
    }

    public class NSFormatter : NSObject
    {
        public NSFormatter(IntPtr handle) : base(handle) { }
    }
}
