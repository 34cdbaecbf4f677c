/*
 * Defines an NSWindow subclass registered with the Objective-C runtime as wndActivation; both the
 * native-handle and nib-decoding constructors run the shared Initialize hook.
 */
using System;

using MonoMac.Foundation;
using MonoMac.AppKit;

using MonoMac.ObjCRuntime;
using ZalsaTia;

namespace galmeTo
{
[Register ("wndActivation")]
	public class wndActivation : MonoMac.AppKit.NSWindow
	{
		#region Constructors
		public wndActivation (IntPtr handle) : base (handle)
		{
			Initialize();
		}
		
		[Export ("initWithCoder:")]
		public wndActivation (NSCoder coder) : base (coder)
		{
			Initialize();
		}
		
		void Initialize ()
		{
			
		}
		#endregion

		void ReleaseDesignerOutlets ()
		{
		}	
	}		
}
