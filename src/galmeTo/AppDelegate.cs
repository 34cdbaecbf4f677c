/*
 * Application delegate for the macOS app: when launching finishes it creates the main window
 * controller and brings its window to the front. Menu action handlers forward to
 * MainWindowController.getInstance() rather than to the field created here. A static reference
 * holds the current delegate, and the menu item outlets are filled from the interface file and
 * released by ReleaseDesignerOutlets.
 */
using System;
using MonoMac.Foundation;
using MonoMac.AppKit;
using FMRTE_MacOS;

namespace galmeTo
{
	/// <summary>
	/// Registers the class with the Objective-C runtime under this name so the interface file can
	/// refer to it.
	/// </summary>
	[Register("AppDelegate")]
	public class AppDelegate : NSApplicationDelegate
	{
	    private MainWindowController mainWindowController;
        private static AppDelegate _instance = null;

        [Outlet]
        internal NSMenuItem menuActivateiFMRTE { get; set; }

        [Outlet]
        internal NSMenuItem menuPound { get; set; }

        [Outlet]
        internal NSMenuItem menuEuro { get; set; }

        [Outlet]
        internal NSMenuItem menuDollar { get; set; }

        [Outlet]
        internal NSMenuItem menuDebug { get; set; }

        #region -- Constructors --

        public AppDelegate()
		{
		   _instance = this;
		}

        /// <summary>
        /// If no delegate exists yet, a new one is constructed, and its constructor makes it the
        /// stored instance.
        /// </summary>
        public static AppDelegate GetInstance()
        {
            if (_instance == null)
            {
                _instance = new AppDelegate();
            }
            return _instance;
        }

        #endregion

        public override void FinishedLaunching(NSObject notification)
		{
		    // Reassigned so that the instance receiving the launch callback is the one GetInstance
		    // returns, even if another was created earlier.
		    _instance = this;
			mainWindowController = new MainWindowController ();
			mainWindowController.Window.MakeKeyAndOrderFront (this);
		}

        /// <summary>
        /// The trailing colon in the selector matches an action method that takes the sender.
        /// </summary>
        [Action("menuActivate_FMRTE:")]
        void menuActivate_FMRTE(NSObject sender)
        {
            MainWindowController.getInstance().menuActivate_FMRTE();
        }

        [Action("menuCheckForUpdates_Click:")]
        void menuCheckForUpdates_Click(NSObject sender)
        {
            MainWindowController.getInstance().menuCheckForUpdates_Click();
        }

        /// <summary>
        /// Each outlet is disposed and then nulled, so a repeated call skips items already
        /// released.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (menuActivateiFMRTE != null)
            {
                menuActivateiFMRTE.Dispose();
                menuActivateiFMRTE = null;
            }

            if (menuPound != null)
            {
                menuPound.Dispose();
                menuPound = null;
            }

            if (menuEuro != null)
            {
                menuEuro.Dispose();
                menuEuro = null;
            }

            if (menuDollar != null)
            {
                menuDollar.Dispose();
                menuDollar = null;
            }

            if (menuDebug != null)
            {
                menuDebug.Dispose();
                menuDebug = null;
            }
        }
    }
}
