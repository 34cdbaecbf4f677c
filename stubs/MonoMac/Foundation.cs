// Stand-in for MonoMac (classic API): MonoMac.Foundation, only the members the program uses.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using MonoMac.ObjCRuntime;

namespace MonoMac.Foundation
{
    public delegate void NSAction();

    public class ExportAttribute : Attribute
    {
        public ExportAttribute(string selector) { Selector = selector; }
        public string Selector { get; }
    }

    public class ActionAttribute : ExportAttribute
    {
        public ActionAttribute(string selector) : base(selector) { }
    }

    public class OutletAttribute : Attribute { }

    public class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    public class NSObject : IDisposable
    {
        public NSObject() { }
        /// <summary>
        /// The handle is ignored, so no native object is wrapped.
        /// </summary>
        public NSObject(IntPtr handle) { }

        public virtual void AwakeFromNib() { }
        public void Dispose() { }
        /// <summary>
        /// DidChangeValue sends no change notification and ValueForKey always gives null in this
        /// stub, unlike Foundation's key-value observing and coding.
        /// </summary>
        public void DidChangeValue(string key) { }
        public virtual NSObject ValueForKey(NSString key) { return null; }
        public virtual void SetValueForKey(NSObject value, NSString key) { }
        public bool RespondsToSelector(Selector sel) { return Driver.FindExport(this, sel.Name) != null; }
        /// <summary>
        /// The delay is ignored: the selector runs at once on the calling thread, where Cocoa
        /// schedules it on the run loop.
        /// </summary>
        public void PerformSelector(Selector sel, NSObject arg, double delay) { Driver.Call(this, sel.Name, new object[] { arg }); }
        public void InvokeOnMainThread(NSAction action) { Driver.Invoke(action); }
        public void BeginInvokeOnMainThread(NSAction action) { Driver.BeginInvoke(action); }
    }

    public class NSCoder : NSObject { }

    public struct NSRange { }

    public class NSString : NSObject
    {
        readonly string value;

        public NSString(string str) { value = str; }

        /// <summary>Reads the zero-terminated UTF-8 text that the native library returns.</summary>
        public NSString(IntPtr utf8)
        {
            int n = 0;
            while (Marshal.ReadByte(utf8, n) != 0) n++;
            byte[] bytes = new byte[n];
            Marshal.Copy(utf8, bytes, 0, n);
            value = Encoding.UTF8.GetString(bytes);
        }

        public static implicit operator string(NSString str) { return str == null ? null : str.value; }
        public static explicit operator NSString(string str) { return str == null ? null : new NSString(str); }
        public override string ToString() { return value; }
    }

    public class NSNumber : NSObject
    {
        readonly int value;

        public NSNumber(int value) { this.value = value; }

        public int Int32Value { get { return value; } }

        public static implicit operator NSNumber(int value) { return new NSNumber(value); }
        public override string ToString() { return value.ToString(); }
    }

    public class NSArray : NSObject
    {
        readonly string[] items;

        NSArray(string[] items) { this.items = items; }

        public static NSArray FromStrings(params string[] items) { return new NSArray(items); }
    }

    public class NSDictionary : NSObject
    {
        public NSObject ObjectForKey(NSObject key) { return null; }
    }

    public class NSNotification : NSObject
    {
        public NSObject Object { get; }
        public NSDictionary UserInfo { get; }
    }

    public class NSBundle : NSObject
    {
        public static NSBundle MainBundle { get; } = new NSBundle();

        public string ResourcePath
        {
            get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar); }
        }
    }

    public class NSUrl : NSObject
    {
        readonly string url;

        public NSUrl(string urlString) { url = urlString; }

        public string Path
        {
            get { return url.StartsWith("file:", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url; }
        }
    }

    public class NSUrlRequest : NSObject
    {
        public NSUrlRequest(NSUrl url) { Url = url; }
        public NSUrl Url { get; }
    }
}
