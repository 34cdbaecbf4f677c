/*
 * Runs the main window of a desktop editor whose interface is an HTML page hosted in a WebView,
 * and connects that page to C# in both directions. Script calls the exported selectors, and only
 * the names approved by IsSelectorExcludedFromWebScript get through. C# answers by evaluating
 * script functions through WindowScriptObject. Every open tab is backed by an FMRTEController
 * stored in mapControllers under "fmrte_tab_item" plus a suffix. The tab-opening methods set
 * currentSelectedTabID, and the toolbar handlers read it to find the controller they act on.
 * Loading a game runs on worker threads in this order: reset and load the session, filter and
 * publish the data, load the remaining data, then start the freezer and buffering work.
 */
using System;
using MonoMac.Foundation;
using MonoMac.AppKit;
using MonoMac.WebKit;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using FMRTE_MacOS;
using System.Threading;
using ZalsaTia.Freezer;
using ZalsaTia.GameObjects;
using ZalsaTia.Converters;
using FMRTE_Core.Managers;

namespace galmeTo {
	/// <summary>
	/// Registering under this name lets the nib and the Objective-C runtime create this controller.
	/// The three constructors cover wrapping an existing native object, unarchiving from a nib, and
	/// loading the nib named "MainWindow".
	/// </summary>
	[Register ("MainWindowController")]
	class MainWindowController : NSWindowController, IUpdateCheckListener, ILicenseListener, IActivationCallback, IWebCallbacks, ITopBarLinks {
		public MainWindowController (nint handle) : base (handle){
		}
		
		/// <summary>
		/// Called when the controller is unarchived from a nib, so the outlets below get connected
		/// by the nib loader.
		/// </summary>
		[Export ("initWithCoder:")]
		public MainWindowController (NSCoder coder) : base (coder){
		}
		
		/// <summary>
		/// Creates the controller from code by loading the nib named "MainWindow".
		/// </summary>
		public MainWindowController () : base ("MainWindow"){
		}
		
		/// <summary>
		/// The outlets are filled from nib connections and stay null until the nib has loaded, so
		/// any code that uses them must run after AwakeFromNib.
		/// </summary>
		[Outlet]
		NSPopUpButton themeChooser { get; set; }
		
		[Outlet]
		NSTextField titleText { get; set; }

		[Outlet]
		WebView webView { get; set; }
		
		/// <summary>
		/// Disposes each outlet and sets it to null, so a second call finds nothing left to release
		/// and does nothing.
		/// </summary>
		void ReleaseDesignerOutlets ()
		{
			if (themeChooser != null) {
				themeChooser.Dispose ();
				themeChooser = null;
			}
			if (titleText != null) {
				titleText.Dispose ();
				titleText = null;
			}
			if (webView != null) {
				webView.Dispose ();
				webView = null;
			}
		}
		
		/// <summary>
		/// worker_FMRTEUpdate is started once in AwakeFromNib. worker_Freezer is created only after
		/// all game data has loaded, and stopAllWorkersAndThreads cancels it at the start of the
		/// next load.
		/// </summary>
		BackgroundWorker worker_FMRTEUpdate = null;
		BackgroundWorker worker_Freezer     = null;
		
		/// <summary>
		/// Both threads are replaced on every load. th_loadRemainingGameData is interrupted in
		/// LoadGameData and stopAllWorkersAndThreads, and bufferingThread is aborted in
		/// stopAllWorkersAndThreads.
		/// </summary>
		Thread th_loadRemainingGameData     = null;
		Thread bufferingThread              = null;
		
		ZalsaTia.Freezer.Freezer freezer = null;
		
		NSApplication NSApp = NSApplication.SharedApplication;
		
		List<NSMenuItem> nsItemList = new List<NSMenuItem> ();
		
		/// <summary>
		/// Each listener is a single instance that installClickHandlers attaches to its HTML
		/// button.
		/// </summary>
		public LoadGameButtonClickListener loadGameListener = new LoadGameButtonClickListener();
		
		public SaveGameButtonClickListener saveGameListener = new SaveGameButtonClickListener();
		
		public ReloadScreenButtonClickListener reloadScreenListener = new ReloadScreenButtonClickListener();
		
		public DonateButtonClickListener donateListener = new DonateButtonClickListener();

        public SearchFilterButtonClickListener searchFilterListener = new SearchFilterButtonClickListener();
		
		/// <summary>
		/// Holds one controller per open tab. The key is the full frame name, for example
		/// "fmrte_tab_item42". An entry is added when its tab is created and removed by
		/// MainTabItemRemoved after the controller is unloaded.
		/// </summary>
		protected Dictionary<string,FMRTEController> mapControllers = null;
		
		/// <summary>
		/// WebView's FinishedLoad fires for every frame that finishes loading, tab pages included.
		/// This flag makes the button listeners and the default top bar get set up only once.
		/// </summary>
		private bool btnEventsRegistered = false;
		
		/// <summary>
		/// Holds only the suffix, without the "fmrte_tab_item" prefix. Opening player 42 stores
		/// "42", and the save, reload and sub-tab handlers rebuild "fmrte_tab_item42" from it to
		/// look up the controller.
		/// </summary>
		protected string currentSelectedTabID = string.Empty;
		protected string htmlPagesPath        = Path.Combine(NSBundle.MainBundle.ResourcePath,"html/screenModels");
		
		/// <summary>
		/// Static and shared by all code. Every load replaces it with GameSession2.ResetInstance(),
		/// and the search and favorite handlers only act when it is set and gameLoaded is true.
		/// </summary>
		public static GameSession2 fmDataContext = null;
		
		/// <summary>
		/// The four HTMLLabel menus are created lazily the first time buildCustomFavorites runs and
		/// are reused on every rebuild after that.
		/// </summary>
		FavoritesManager favoritesManager = null;
		HTMLLabel favoritesPlayersMenu = null;
		HTMLLabel favoritesStaffMenu = null;
		HTMLLabel favoritesClubsMenu = null;
		HTMLLabel favoritesNationsMenu = null;
		
		Window_SearchController    searchWindow = null;
		LicenseManager2            licenseManager = null;
		
		/// <summary>
		/// Set in AwakeFromNib after the premium prompt, so getInstance returns null until then.
		/// </summary>
		private static MainWindowController _instance = null;

		/// <summary>
		/// Mirrors AppPaths.Settings.DebugMode. btnLoadGame_Click writes it back into the settings
		/// before each load.
		/// </summary>
		bool DEBUG = false;
		
		/// <summary>
		/// Set to true by GameWasLoaded when loading succeeds. The buffering thread sets it back to
		/// false once the game process is found to have exited.
		/// </summary>
		private bool gameLoaded = false;
		
		int CurrentSaveGameID = 0;
		
		public static MainWindowController getInstance() { return _instance; }
		
		#region Basic Settings
		/// <summary>
		/// Closing the main window ends the whole application, not just this window.
		/// </summary>
		public override void WindowDidLoad ()
		{
			base.WindowDidLoad ();
			this.Window.WillClose += delegate {
				MonoMac.AppKit.NSRunningApplication.CurrentApplication.Terminate();
			};
		}
		
		/// <summary>
		/// The order of steps matters. MessageBox.MainWindow is set first so the dialogs that
		/// follow attach to this window. The script bridge is set before the page loads. Settings
		/// are loaded before the menu updates and the update check read them. The license manager
		/// is created before UpdateActivateMenu calls CheckIfHasPermission.
		/// </summary>
		public override void AwakeFromNib ()
		{
			try
			{
				MessageBox.MainWindow = this.Window;
				int major = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major;
				int minor = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor;
				int build = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Build;
				int rev = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Revision;
				
				this.Window.Title = "galmeTo (Version " + major + "." + minor + "." + build + "." + rev + ")";
				
				try
				{
					// Runs only when AmIWorthy returns false. ShowDialog is compared with 1000,
					// the result the YES choice gives here. Choosing YES ends the application, and
					// any other answer lets startup continue.
					if (NativeMemory.AmIWorthy() == false)
					{
						if (MessageBox.ShowDialog("galmeTo is FREE, but please consider purchasing galmeTo Premium that contains additional features. Click YES to open galmeTo Premium page on the APP Store and close galmeTo. Click NO to continue using galmeTo." + Environment.NewLine + Environment.NewLine + "Stability is also improved using Premium versions." + Environment.NewLine + Environment.NewLine + "Note: Premium features cannot be used on free versions.", "galmeTo Premium Version", "YES") == 1000)
						{
							StringBuilder sb = new StringBuilder();
							// Builds a path from the base directory by replacing its framework
							// folder part with the web/QUIT_TO_APP_STORE part. The two Replace
							// calls cover a directory given without a trailing slash and one given
							// with it. The result is handed to InitFMRTE in a StringBuilder, and
							// then the process is force-terminated.
							string tmp = AppDomain.CurrentDomain.BaseDirectory.Replace("/Contents/Resources/Framework","/Contents/Resources/web/QUIT_TO_APP_STORE");
							tmp = tmp.Replace("/Contents/Resources/web/Framework/","/Contents/Resources/web/QUIT_TO_APP_STORE");
							sb.Append(tmp);
							NativeMemory.InitFMRTE(sb);
							MonoMac.AppKit.NSRunningApplication.CurrentApplication.ForceTerminate();
						}
					}
				}
				catch(Exception exp)
				{
					// Any exception during the premium check or the store hand-off shows this text
					// with the exception details and then force-terminates the process.
					string txt = "In an attempt to open the Store, galmeTo was unable to locate the Mac OS X App folder in your system." + Environment.NewLine + "Try opening the App Store manually, galmeTo - Football Manager Real Time Editor and download galmeTo Premium." + Environment.NewLine + Environment.NewLine + "This error has been reported to developers, sorry for any inconvenience!" + Environment.NewLine + exp.ToString();
					MessageBox.Show(txt, "galmeTo Failed to open the App Store");
					MonoMac.AppKit.NSRunningApplication.CurrentApplication.ForceTerminate();
				}
				
				_instance = this;

				// installClickHandlers runs on every frame load, and its flag keeps the
				// registration to one time.
				webView.FinishedLoad += (sender, e) => { installClickHandlers(); };
				// Turning off the background drawing lets the HTML page supply the whole
				// background.
				webView.DrawsBackground = false;
				// Set up our lifetime bridge with the HTML
				webView.WindowScriptObject.SetValueForKey (this, new NSString ("MainController"));
				
				// Created here, so exported tab methods that script calls before AwakeFromNib
				// reaches this point would have no map to use.
				mapControllers = new Dictionary<string, FMRTEController>();
					
				// load the html
				string resourcesLoc = System.IO.Path.Combine (NSBundle.MainBundle.ResourcePath, "Resources/galmeTo.html");
				// Backslashes are turned into forward slashes so the path can be used in the
				// request URL.
				resourcesLoc = resourcesLoc.Replace("\\","/");
				webView.MainFrame.LoadRequest (new NSUrlRequest (new NSUrl (resourcesLoc)));
				
				// Both global handlers pass the exception to handleExp, which shows a dialog and
				// writes the error log.
				System.Windows.Threading.Dispatcher.CurrentDispatcher.UnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(CurrentDispatcher_UnhandledException);
				System.AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

				// Must come before UpdateCurrencyMenus, UpdateDebugModeMenu and the update worker,
				// because all three read AppPaths.Settings.
				AppPaths.Settings.Load ();
                licenseManager = LicenseManager2.GetInstance();
                licenseManager.SetActivationWindow(new wndActivationController());

				// Writes the default action presets into the FMRTE_Actions folder if they are
				// missing. Any failure there is swallowed.
				loadDefaultPresets ();

				WonderKidGenerator.Initialize();
				
				UpdateCurrencyMenus();
				UpdateDebugModeMenu();
				UpdateActivateMenu();

				// The automatic check runs off the main thread. worker_FMRTEUpdate_DoWork skips
				// the check if the last one was less than a day ago.
				worker_FMRTEUpdate = new BackgroundWorker();
				worker_FMRTEUpdate.DoWork += new DoWorkEventHandler(worker_FMRTEUpdate_DoWork);
				worker_FMRTEUpdate.RunWorkerAsync();
				
				favoritesManager = FavoritesManager.Load();
				favoritesManager.setParent(this);
			}
			catch(Exception exp)
			{
				// Any failure in the startup sequence is reported through handleExp, and the steps
				// after the failing one are skipped.
				MainWindowController.handleExp(exp);
			}
		}
		
		/// <summary>
		/// If a premium license is already active, the user is taken through license deactivation
		/// via RequestActivation. Otherwise CheckIfHasPermission(true, true) shows the license
		/// dialog. Either way, the finally block refreshes the menu title to the current state.
		/// </summary>
		internal void menuActivate_FMRTE() {
			try {
				bool isActivated = CheckIfHasPermission(false, false);
				if (isActivated == true) {
					licenseManager.RequestActivation(this);
				} else {
					CheckIfHasPermission(true, true);
				}
			} catch (Exception exp) {
				MainWindowController.handleExp(exp);
			} finally {
				UpdateActivateMenu();
			}
		}
		
		/// <summary>
		/// Callback from the license manager after a successful activation. It also refreshes the
		/// activation menu title.
		/// </summary>
		public void LicenseActivated() {
			try {
				MessageBox.Show("FMRTE for macOS 10.10+ Premium License activated.", "Activation Successful");
				UpdateActivateMenu();
			} catch (Exception exp) {
				MainWindowController.handleExp(exp);
			}
		}
		
		/// <summary>
		/// Callback from the license manager on a failed activation. It shows the manager's message
		/// as it is.
		/// </summary>
		public void LicenseNotActivated(string message) {
			try {
				MessageBox.Show(message, "Activation Failed");
				UpdateActivateMenu();
			} catch (Exception exp) {
				MainWindowController.handleExp(exp);
			}
		}
		
		/// <summary>
		/// A manual check runs on its own BackgroundWorker and passes this controller as the
		/// listener, so UpdateCheckerResponse reports the outcome to the user.
		/// </summary>
		internal void menuCheckForUpdates_Click() {
			try {
				BackgroundWorker w = new BackgroundWorker();
				w.WorkerSupportsCancellation = true;
				w.DoWork += delegate {
					UpdateChecker.CheckForUpdates(false, this); 
				};
				w.RunWorkerAsync();
			} catch (Exception exp) {
				MainWindowController.handleExp(exp);
			}
		}
		
		/// <summary>
		/// Decides the message from AppPaths.Settings.NewVersionAvailable and
		/// LatestVersionAvailable, not from the newVersionAvailable argument. An error takes
		/// priority over both. Exceptions here are only logged and never shown.
		/// </summary>
		public void UpdateCheckerResponse(bool newVersionAvailable, bool error) {
			try {
				if (error == true) {
					MessageBox.Show("An error has ocurred while checking for updates." + Environment.NewLine + "I will assume no updates are waiting for you.","galmeTo");
				} else if (AppPaths.Settings.NewVersionAvailable == false) {
					MessageBox.Show("galmeTo for DESKTOP platforms is currenly up to date." + Environment.NewLine + "Last time checked on " + AppPaths.Settings.LastTimeCheckedVersion.ToShortDateString() + " at " + AppPaths.Settings.LastTimeCheckedVersion.ToShortTimeString() + ")","galmeTo");
				} else {
					MessageBox.Show("A newer vesion of galmeTo is available." + Environment.NewLine + "Please visit www.editor.example to download version " + AppPaths.Settings.LatestVersionAvailable + " of galmeTo.","New Version Available");
				}
			}
			catch(Exception exp) {
				ErrorLogger.createErrorLog(exp);
			}
		}

		/// <summary>
		/// TimeSpan.Days counts whole days. A check 23 hours ago gives 0, so the check is skipped,
		/// and one 25 hours ago gives 1, so it runs. The null listener means the automatic check
		/// shows no dialog.
		/// </summary>
		void worker_FMRTEUpdate_DoWork(object sender, DoWorkEventArgs e) {
			try {
				if (DateTime.Now.Subtract(AppPaths.Settings.LastTimeCheckedVersion).Days >= 1) {
					UpdateChecker.CheckForUpdates(false, null);
				}
			}
			catch (Exception exp) {
				ErrorLogger.createErrorLog(exp);
			}
		}

		/// <summary>
		/// Returns early when the menu item is not connected. Otherwise the title offers Deactivate
		/// when permission is granted and Activate when it is not, checking quietly with no
		/// dialogs.
		/// </summary>
		void UpdateActivateMenu() {
			try {
				if (AppDelegate.GetInstance().menuActivateiFMRTE == null) return;
				
				bool ret = CheckIfHasPermission(false, false);
				NSMenuItem item = AppDelegate.GetInstance().menuActivateiFMRTE;
				
				if ( ret == true) {
					item.Title = "Deactivate FMRTE for Premium features ...";
				} else {
					item.Title = "Activate FMRTE for Premium features ...";
				}

			} catch (Exception exp) {
				MainWindowController.handleExp(exp);
			}
		}

		/// <summary>
		/// Syncs DEBUG from the settings as well as setting the menu check mark, so calling this
		/// also updates the in-memory flag.
		/// </summary>
		void UpdateDebugModeMenu() {
			try {
				if (AppDelegate.GetInstance().menuDebug == null) return;
				
				DEBUG = AppPaths.Settings.DebugMode;
				
				if (DEBUG == true) {
					AppDelegate.GetInstance().menuDebug.State = NSCellStateValue.On;
				} else {
					AppDelegate.GetInstance().menuDebug.State = NSCellStateValue.Off;
				}
			} catch (Exception exp) {
				MainWindowController.handleExp(exp);
			}
		}

		void UpdateCurrencyMenus() {
			try {
				// The check marks depend only on Currency.Name. If Currency is null, the resulting
				// NullReferenceException goes to handleExp.
				Currency currentCurrency = AppPaths.Settings.Currency;
				
				// Any currency name other than Pound or Dollar shows Euro as checked. Each item is
				// null-checked because it may not be wired.
				if (currentCurrency.Name.Equals("Euro")) {
					if (AppDelegate.GetInstance().menuEuro != null) 
						AppDelegate.GetInstance().menuEuro.State = NSCellStateValue.On;
					if (AppDelegate.GetInstance().menuDollar != null) 
						AppDelegate.GetInstance().menuDollar.State = NSCellStateValue.Off;
					if (AppDelegate.GetInstance().menuPound != null)  
						AppDelegate.GetInstance().menuPound.State = NSCellStateValue.Off;
				} else if (currentCurrency.Name.Equals("Pound")) {
					if (AppDelegate.GetInstance().menuEuro != null) 
						AppDelegate.GetInstance().menuEuro.State = NSCellStateValue.Off;
					if (AppDelegate.GetInstance().menuDollar != null) 
						AppDelegate.GetInstance().menuDollar.State = NSCellStateValue.Off;
					if (AppDelegate.GetInstance().menuPound != null)  
						AppDelegate.GetInstance().menuPound.State = NSCellStateValue.On;
				} else if (currentCurrency.Name.Equals("Dollar")) { 
					if (AppDelegate.GetInstance().menuEuro != null) 
						AppDelegate.GetInstance().menuEuro.State = NSCellStateValue.Off;
					if (AppDelegate.GetInstance().menuDollar != null) 
						AppDelegate.GetInstance().menuDollar.State = NSCellStateValue.On;
					if (AppDelegate.GetInstance().menuPound != null)  
						AppDelegate.GetInstance().menuPound.State = NSCellStateValue.Off;
				} else {
					if (AppDelegate.GetInstance().menuEuro != null) 
						AppDelegate.GetInstance().menuEuro.State = NSCellStateValue.On;
					if (AppDelegate.GetInstance().menuDollar != null) 
						AppDelegate.GetInstance().menuDollar.State = NSCellStateValue.Off;
					if (AppDelegate.GetInstance().menuPound != null)  
						AppDelegate.GetInstance().menuPound.State = NSCellStateValue.Off;
				}
			} catch (Exception exp) {
				MainWindowController.handleExp(exp);
			}
		}
		
		#endregion
		
		#region Unhandled Exceptions Events
		/// <summary>
		/// ExceptionObject is typed as object. If it is not an Exception, the cast throws, and the
		/// inner catch reports that cast failure instead.
		/// </summary>
		static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e) {
			try {
				MainWindowController.handleExp((Exception)e.ExceptionObject);
			}
			catch (Exception exp) {
				MainWindowController.handleExp(exp);
			}
		}

		/// <summary>
		/// Reports the dispatcher exception through handleExp. Handled is not set here.
		/// </summary>
		static void CurrentDispatcher_UnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e) {
			try {
				MainWindowController.handleExp(e.Exception);
			}
			catch (Exception exp) {
				MainWindowController.handleExp(exp);
			}
		}
		#endregion

		[Action ("setTitle:")]
		void setTitle(NSButton sender) {
		}

		#region Application Menu Events
		/// <summary>
		/// All menu links go through the private OpenURLOutsideFMRTE, which opens only absolute
		/// http or https addresses in the system's default handler.
		/// </summary>
		[Export("menuDonate:")]
		void menuDonate(NSObject sender) 
		{ 
			OpenURLOutsideFMRTE("http://www.editor.example/donate/"); 
		}
		
		[Export("menuHomePage:")]
		void menuHomePage(NSObject sender) 
		{ 
			OpenURLOutsideFMRTE("http://www.editor.example"); 
		}
		
		[Export("menuOnlineHelp:")]
		void menuOnlineHelp(NSObject sender) 
		{ 
			OpenURLOutsideFMRTE("http://forum.editor.example/help"); 
		}
		
		[Export("menuVisitFacebook:")]
		void menuVisitFacebook(NSObject sender) 
		{ 
			OpenURLOutsideFMRTE("https://www.facebook.com/example-page"); 
		}
		
		[Export("menuVisitTwitter:")]
		void menuVisitTwitter(NSObject sender) 
		{ 
			OpenURLOutsideFMRTE("http://twitter.com/example_user"); 
		}
		
		/// <summary>
		/// Looks the currency up by its exact, case-sensitive name in Currencies. If no entry
		/// matches, nothing is changed or saved. A match is saved at once, and then the check marks
		/// are redrawn.
		/// </summary>
		[Export("menuCurrencyEuro:")]
		void menuCurrencyEuro(NSObject sender) {
			try {
				Currency curr = AppPaths.Settings.Currencies.Find(c => c.Name.Equals("Euro"));
				if (curr != null) {
					AppPaths.Settings.Currency = curr;
					AppPaths.Settings.Save();
					UpdateCurrencyMenus();
				}
			} catch (Exception exp) {
				MainWindowController.handleExp(exp);
			}
		}
		
		[Export("menuCurrencyPound:")]
		void menuCurrencyPound(NSObject sender) {
			try {
				Currency curr = AppPaths.Settings.Currencies.Find(c => c.Name.Equals("Pound"));
				if (curr != null) {
					AppPaths.Settings.Currency = curr;
					AppPaths.Settings.Save();
					UpdateCurrencyMenus();
				}
			} catch (Exception exp) {
				MainWindowController.handleExp(exp);
			}
		}
		
		[Export("menuCurrencyDollar:")]
		void menuCurrencyDollar(NSObject sender) {
			try {
				Currency curr = AppPaths.Settings.Currencies.Find(c => c.Name.Equals("Dollar"));
				if (curr != null) {
					AppPaths.Settings.Currency = curr;
					AppPaths.Settings.Save();
					UpdateCurrencyMenus();
				}
			} catch (Exception exp) {
				MainWindowController.handleExp(exp);
			}
		}
		
		/// <summary>
		/// Flips the persisted flag and DEBUG together, saves, and then redraws the check mark from
		/// the settings.
		/// </summary>
		[Export("menuDebugMode:")]
		void menuDebugMode(NSObject sender) {
			try {
				AppPaths.Settings.DebugMode = !AppPaths.Settings.DebugMode;
				DEBUG = AppPaths.Settings.DebugMode;
				AppPaths.Settings.Save();
				UpdateDebugModeMenu();
			} catch (Exception exp) {
				MainWindowController.handleExp(exp);
			}
		}
		
		/// <summary>
		/// Resets and saves all settings, then refreshes the currency and debug menus. The
		/// activation menu is not refreshed here.
		/// </summary>
		[Export("menuReset:")]
		void menuReset(NSObject sender) {
			try {
				AppPaths.Settings.Reset();
				AppPaths.Settings.Save();
				UpdateCurrencyMenus();
				UpdateDebugModeMenu();
			} catch (Exception exp) {
				MainWindowController.handleExp(exp);
			}
		}
		#endregion

		/// <summary>
		/// Copies the first text node of the #title-txt element into the native title field. It
		/// needs the main page to be loaded and that element to have a child.
		/// </summary>
		public void loadTitle () {
			MonoMac.WebKit.DomDocument domDocument = webView.MainFrame.DomDocument;
			MonoMac.WebKit.DomElement e = domDocument.GetElementById ("title-txt");
			titleText.StringValue = e.FirstChild.NodeValue;
			
		}

		/// <summary>
		/// Attaches the five button listeners in the capture phase. If any button is not in the
		/// document yet, GetElementById gives null and the call throws. The empty catch then leaves
		/// btnEventsRegistered false, so the next FinishedLoad tries again. SetDefaultTopBar runs
		/// only after all five listeners have been attached.
		/// </summary>
		public void installClickHandlers () {
			try
			{
				if(btnEventsRegistered == false)
				{
					MonoMac.WebKit.DomDocument domDocument = webView.MainFrameDocument;
					MonoMac.WebKit.DomElement e;
					
					e = domDocument.GetElementById ("loadGameBtn");
					e.AddEventListener("click", loadGameListener, true);
					
					e = domDocument.GetElementById ("saveGameBtn");
					e.AddEventListener("click", saveGameListener, true);
					
					e = domDocument.GetElementById ("undoActionBtn");
					e.AddEventListener("click", reloadScreenListener, true);
					
					e = domDocument.GetElementById ("donateBtn");
					e.AddEventListener("click", donateListener, true);

                    e = domDocument.GetElementById("searchFilterBtn");
					e.AddEventListener("click", searchFilterListener, true);

					btnEventsRegistered = true;
					SetDefaultTopBar ();
				}
			}
			catch{}
		}

 		/// <summary>
 		/// WebKit asks this for each selector that script tries to call. Returning false makes the
 		/// selector callable, and every name not listed, including the five built with
 		/// StringResolver.ResolveString, stays hidden from script.
 		/// </summary>
 		[Export("isSelectorExcludedFromWebScript:")]
        public static bool IsSelectorExcludedFromWebScript(MonoMac.ObjCRuntime.Selector aSelector) {
			// Note we don't have to name ours "isSelectorExcludedFromWebScript",
			// as long as our delegate responds to the stock call
			if(aSelector.Name == "displayUrlWindow:") return false;
			if(aSelector.Name == "switchTheme:") return false;
			if(aSelector.Name == "locateHowToPage:") return false;
			if(aSelector.Name == "mainPageLoaded:") return false;
			if(aSelector.Name == "openURLOutsideFMRTE:") return false;
			if(aSelector.Name == "showMessage:") return false;
			if(aSelector.Name == "startNewSearch:") return false;
			if(aSelector.Name == "notifyAppEventOccoured:") return false;
			if(aSelector.Name == "subTitleOneItemSelected:") return false;
			if(aSelector.Name == "subTitleTwoItemSelected:") return false;
			if(aSelector.Name == StringResolver.ResolveString(982724395)) return false;
			if(aSelector.Name == StringResolver.ResolveString(982724420)) return false;
			if(aSelector.Name == StringResolver.ResolveString(982724447)) return false;
			if(aSelector.Name == StringResolver.ResolveString(982724469)) return false;
			if(aSelector.Name == StringResolver.ResolveString(982724499)) return false;
        	return true;
    	}

		
		/// <summary>
		/// evt is ignored, and val is matched against currency names regardless of case. A value
		/// equal to the current currency returns quietly. A match is saved and confirmed with a
		/// message, and an unknown value changes nothing.
		/// </summary>
		[Export("notifyAppEventOccoured:")]
		public void NotifyAppEventOccoured(NSString evt, NSString val) {
			try {
				string value = (string)val;
				if (value.Equals(AppPaths.Settings.Currency.Name,StringComparison.InvariantCultureIgnoreCase)) return;
				List<FMRTE_Core.Managers.Currency> currList = AppPaths.Settings.Currencies;
				foreach (FMRTE_Core.Managers.Currency curr in currList) {
					if (curr.Name.Equals(value,StringComparison.InvariantCultureIgnoreCase)) {
						AppPaths.Settings.Currency = curr;
						AppPaths.Settings.Save();
						MessageBox.Show("Currency selection updated.");
						return;
					}
				}
			} catch(Exception exp) {
				MessageBox.Show(exp.Message);
			}
		}
		
		/// <summary>
		/// Each currency adds its name and then the opening of the next option. With Euro and Pound
		/// this gives "Euro&lt;/option&gt;&lt;option
		/// value=\"Euro\"&gt;Pound&lt;/option&gt;&lt;option value=\"Pound\"&gt;". setCurrencies
		/// receives that string and the current name. Any failure is swallowed.
		/// </summary>
		[Export("mainPageLoaded:")]
		public void MainPageLoaded() {
			try {
				StringBuilder sb = new StringBuilder();
				List<FMRTE_Core.Managers.Currency> currList = AppPaths.Settings.Currencies;
				
				foreach (FMRTE_Core.Managers.Currency curr in currList) {
					sb.Append(curr.Name + "</option><option value=\"" + curr.Name + "\">");
				}
				
				webView.WindowScriptObject.EvaluateWebScript("setCurrencies('" + sb.ToString() + "','" + AppPaths.Settings.Currency.Name  +"');");
			} catch(Exception) {
        	}
		}
		
		/// <summary>
		/// Entry point for script. It converts the NSString and passes it to the private overload,
		/// which does the checking.
		/// </summary>
		[Export("openURLOutsideFMRTE:")]
		public void OpenURLOutsideFMRTE(NSString item) {
			try {
				string url = (string)item;
				OpenURLOutsideFMRTE(url);
			} catch(Exception) {
        	}
		}

		private void OpenURLOutsideFMRTE(string url) {
			try {
				Uri uri;
				if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) return;
				if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps) return;
				System.Diagnostics.Process.Start(uri.AbsoluteUri);
			} catch(Exception) {
        	}
		}

		/// <summary>
		/// Both sub-title selections go to showClickedItem.
		/// </summary>
		[Export("subTitleOneItemSelected:")]
		public void SubTitleOneItemSelected(NSString item) {
			showClickedItem((string)item);
		}
		
		[Export("subTitleTwoItemSelected:")]
		public void SubTitleTwoItemSelected(NSString item) {
			showClickedItem((string)item);
		}
		
		/// <summary>
		/// The item ID starts with a type letter. Replace removes every copy of that letter, not
		/// only the first, so "C123" becomes "123". A club ID that parses builds a Club from it and
		/// opens its tab. IDs that do not parse are ignored.
		/// </summary>
		private void showClickedItem(string itemID) {
			try {
				if (itemID.StartsWith("N")) {
					string uid = itemID.Replace("N","");
					int u = 0;
					if (int.TryParse(uid,out u)) {
                	}
				} else if(itemID.StartsWith("C")) {
					string uid = itemID.Replace("C","");
					int u = 0;
					if (int.TryParse(uid,out u)) {
						Club club = new Club(u);
                    	addNewClubTab(club.ID, club);
                	}
				}
			} catch(Exception exp) {
				MessageBox.Show(exp.Message, "Notice");
        	}
		}
		
		#region Main Page Events
		/// <summary>
		/// InvokeOnMainThread runs the alert on the main thread and waits for it. RunModal keeps
		/// that wait going until the user dismisses the alert.
		/// </summary>
		[Export("showMessage:")]
		public void ShowMessage(NSString message) {
			try {
				InvokeOnMainThread(delegate {
	    			NSAlert a = new NSAlert();
					a.MessageText = "FMRTE";
					a.InformativeText = (string)message;
					a.RunModal();
				});
			} catch(Exception exp) {
				MessageBox.Show(exp.Message);
        	}
		}
		
		/// <summary>
		/// The message is the full frame name, for example "fmrte_tab_item42". The controller is
		/// unloaded before it leaves the map, and unknown names are ignored.
		/// </summary>
		[Export("mainTabItemRemoved:")]
		public void MainTabItemRemoved(NSString message) {
			try {
				FMRTEController controller = null;
				if(mapControllers.TryGetValue((string)message,out controller)) {
					controller.unload();
					mapControllers.Remove((string)message);
				}
			} catch(Exception exp) {
				System.Console.WriteLine("Failed to unload Controller : "+exp);
			}
		}
		
		/// <summary>
		/// The message is only the suffix. It becomes the current tab even when no controller
		/// exists for it, and an existing controller is reloaded with false. btnReloadScreen_Click
		/// reloads with true instead.
		/// </summary>
		[Export("mainTabItemSelected:")]
		public void MainTabItemSelected(NSString message) {
			try {
				currentSelectedTabID = (string)message;
				String tabName = "fmrte_tab_item"+currentSelectedTabID;
				FMRTEController controller = null;
				if(mapControllers.TryGetValue(tabName,out controller)) {
					controller.reload(false);
				}
			} catch(Exception exp) {
				System.Console.WriteLine("Failed to reload Controller : "+exp);
			}
		}
		#endregion
		
		#region TabPage and SubTab Events
		/// <summary>
		/// The message is the full frame name. An empty name returns early, and only a registered
		/// controller gets load(). This is why the add*Tab methods register the controller before
		/// asking script to load the page.
		/// </summary>
		[Export("tabPageLoaded:")]
		public void TabPageLoaded(NSString message) {
			String tabName = ((object)message).ToString();
			if(tabName.Equals(string.Empty))
				return;
			FMRTEController controller = null;
			if(mapControllers.TryGetValue(tabName,out controller)) {
				controller.load();
			}
		}
		
		/// <summary>
		/// Uses the current tab, not the page that sent the call, to find the controller.
		/// isStarting is parsed as an integer. Any positive value selects slow loading, and text
		/// that does not parse counts as 0.
		/// </summary>
		[Export("subTabItemSelected:")]
		public void SubTabItemSelected(NSString message, NSString outra, NSObject isStarting) {
			string tabName = (string)message;

			String tabID = "fmrte_tab_item"+currentSelectedTabID;
			string iStarting = ((object)isStarting).ToString();

			int iS = 0;
			int.TryParse(iStarting, out iS);
			FMRTEController controller = null;
			if(mapControllers.TryGetValue(tabID,out controller)) {
				bool loadslowly = false;
				if (iS > 0) loadslowly = true;
				controller.load(tabName, loadslowly);
			}
		}

		/// <summary>
		/// Passes the event name and value unchanged to the current tab's controller.
		/// </summary>
		[Export("notifySubTabEvent:")]
		public void NotifySubTabEvent(NSString evt, NSString val) {
			try {
				string tabID = "fmrte_tab_item"+currentSelectedTabID;
				
				FMRTEController controller = null;
				if(mapControllers.TryGetValue(tabID,out controller)) {
					controller.SubTabEvent((string)evt,(string)val);
				}
			}
			catch(Exception exp) {
	        	MessageBox.Show(exp.Message);
			}
		}
		
		/// <summary>
		/// Opens a search tab only after a successful game load while the session is still set.
		/// Otherwise it asks the user to load a game.
		/// </summary>
		[Export("startNewSearch:")]
		public void StartNewSearch(NSString message) {
			try {
				string txt = (string)message;
				if (gameLoaded && fmDataContext != null) {
					addNewSearchTab(txt);
				}else{
					MessageBox.Show("Please Load a Game first","Load a Game");
				}
			} catch(Exception exp) {
				MessageBox.Show(exp.Message, "Search Filter");
        	}
		}
		
		/// <summary>
		/// The type is matched exactly and case-sensitively against PLAYER, TEAM, STAFF and
		/// STADIUM. An ID that does not parse is ignored without a message.
		/// </summary>
		[Export("searchPlayerSelected:")]
		public void SearchPlayerSelected(NSString message, NSString type) {
			try {
				string uid = (string)message;
				string utype = (string)type;
				if (gameLoaded && fmDataContext != null) {
					int u = 0;
					if (int.TryParse(uid,out u)) {
						if (utype.Equals("PLAYER")) {
							addNewPlayerTab(u);
						} else if(utype.Equals("TEAM")) {
							addNewClubTab(u, null);
						} else if (utype.Equals("STAFF")) {
							addNewStaffTab(u);
						} else if (utype.Equals("STADIUM")) {
							addNewStadiumTab(u, null);
						} else {
							MessageBox.Show("Unknow type to search : " + utype);
						}
                	}
			}else{
					MessageBox.Show("Please Load a Game first","Load a Game");
				}
			} catch(Exception exp) {
				MessageBox.Show(exp.Message, "Search Filter");
        	}
		}
		#endregion
		
		#region Top Bar Controls
		/// <summary>
		/// Backslashes must be doubled before the quotes are escaped. Otherwise the backslash added
		/// to each quote would be doubled as well. For example, a'b\c becomes a\'b\\c. Null is
		/// returned as null, and string concatenation turns it into an empty argument.
		/// </summary>
		static string EscapeForScript(string value) {
			if (value == null) return value;
			return value.Replace("\\", "\\\\").Replace("'", "\\'");
		}
		
		/// <summary>
		/// These default colours are the same fallbacks used by SetTopBarClubColor and
		/// SetTopBarNationColor.
		/// </summary>
		public void SetDefaultTopBar () {
			try {
				WebScriptObject win = webView.WindowScriptObject;
				win.EvaluateWebScript("setTopBarBackground('#ECE9E2','#000335');");
				SetTopBarTitle("No Game Loaded yet...");
				SetTopBarLinksVisible(false);
				
	        } catch(Exception exp) {
	        	MessageBox.Show(exp.Message, "Notice");
			}
		}
		
		/// <summary>
		/// Hides the top bar's type label and its separator through the page script.
		/// </summary>
		public void SetTopBarSeparatorAndSubTitle2_Invisible () {
			try {
				WebScriptObject win = webView.WindowScriptObject;
				win.EvaluateWebScript("setTopBarTypeAndSeparatorVisible(false);");
				
	        } catch(Exception exp) {
	        	MessageBox.Show(exp.Message, "Notice");
			}
		}
		
		/// <summary>
		/// Shows or hides the top bar links by calling the script with a literal true or false.
		/// </summary>
		public void SetTopBarLinksVisible (bool visible) {
			try {
				WebScriptObject win = webView.WindowScriptObject;
				
				if (visible)
					win.EvaluateWebScript("setTopBarLinksVisible(true);");
				else
					win.EvaluateWebScript("setTopBarLinksVisible(false);");
				
	        } catch(Exception exp) {
	        	MessageBox.Show(exp.Message, "Notice");
			}
		}
		
		/// <summary>
		/// The title is escaped so that quotes in it cannot end the script string early.
		/// </summary>
		public void SetTopBarTitle (string title) {
			try {
				WebScriptObject win = webView.WindowScriptObject;
				win.EvaluateWebScript("setTopBarTitle('"+EscapeForScript(title)+"');");
				
	        } catch(Exception exp) {
	        	MessageBox.Show(exp.Message, "Notice");
			}
		}
		
		/// <summary>
		/// A null nation returns without changing the top bar. Only the name is escaped, and
		/// MemoryAddress and ID are passed in that order as the second and third arguments.
		/// </summary>
		public void SetTopBarNationLink (Nation nation) {
			try {
				if(nation == null) return;
				WebScriptObject win = webView.WindowScriptObject;
				win.EvaluateWebScript("setTopBarNationLinkText('"
				                      +EscapeForScript(nation.Name)
				                      +"','"+nation.MemoryAddress
				                      +"','"+nation.ID+"');");
				
	        } catch(Exception exp) {
	        	MessageBox.Show(exp.Message, "Notice");
			}
		}
		
		/// <summary>
		/// A null league returns after reading WindowScriptObject and before any script runs.
		/// </summary>
		public void SetTopBarLeagueLink (League league) {
			try {
				WebScriptObject win = webView.WindowScriptObject;
				if(league == null) return;
				win.EvaluateWebScript("setTopBarLeagueLinkText('"
				                      +EscapeForScript(league.Name)
				                      +"','"+league.MemoryAddress+"');");
				
	        } catch(Exception exp) {
	        	MessageBox.Show(exp.Message, "Notice");
			}
		}
		
		/// <summary>
		/// A null club puts the localized "no game" text in place of the club link, with only one
		/// argument and no address.
		/// </summary>
		public void SetTopBarClubLink (AbstractClub club) {
			try {
				WebScriptObject win = webView.WindowScriptObject;
				if(club == null) {
					string nogameTxt = AppWindows.mainFrm.getString("nogame_txt","No Game Loaded");
					win.EvaluateWebScript("setTopBarClubLinkText('"
				                      +EscapeForScript(nogameTxt)
				                      +"');");
					return;
				}
				win.EvaluateWebScript("setTopBarClubLinkText('"
				                      +EscapeForScript(club.Name)
				                      +"','"+club.MemoryAddress+"');");
	        } catch(Exception exp) {
	        	MessageBox.Show(exp.Message, "Notice");
			}
		}
		
		/// <summary>
		/// Colours are chosen in this order: the Text kit, then the home shirt kit, then the
		/// defaults. A club with no Text kit but a home shirt gets the shirt's colours.
		/// hasTextColors stops the shirt from overriding a Text kit that was found. A null club
		/// sends nothing, so the previous colours stay.
		/// </summary>
		public void SetTopBarClubColor (AbstractClub tmpC) {
			try {
				WebScriptObject win = webView.WindowScriptObject;
				if (tmpC != null) {
					string bkg_c = "#ECE9E2";
					string font_c = "#000335";
					KitAndColours kit = null;
					bool hasTextColors = false;
					if (tmpC.KitsAndColours != null) {
						kit = tmpC.KitsAndColours.ToList().Find(p => p.KitType == KitTypes.Text);
						if (kit != null) {
							bkg_c = kit.Background.ColorToHex();
							font_c = kit.Foreground.ColorToHex();
							hasTextColors = true;
						}
					}
					
					KitAndColours s = null;
					if (tmpC.KitsAndColours != null && tmpC.KitsAndColours.Count > 0) {
						s = tmpC.KitsAndColours.Find(shirt => shirt.KitType == KitTypes.Shirt && shirt.KitNumber == KitNumber.HomeKit);
						if (s != null) {
							if (!hasTextColors) {
								bkg_c = s.Background.ColorToHex();
								font_c = s.Foreground.ColorToHex();
							}
						}
					}
					win.EvaluateWebScript("setTopBarBackground('"
					                      +bkg_c+"','"+font_c+"');");
				}
	        } catch(Exception exp) {
	        	MessageBox.Show(exp.Message, "Notice");
			}
		}
		
		/// <summary>
		/// Uses the same colour rules as SetTopBarClubColor, but the kits are read from a Club
		/// built at the nation's MemoryAddress.
		/// </summary>
		public void SetTopBarNationColor (Nation nation) {
			try {
				WebScriptObject win = webView.WindowScriptObject;
				if (nation != null) {
					string bkg_c = "#ECE9E2";
					string font_c = "#000335";
					KitAndColours kit = null;
					bool hasTextColors = false;
					Club c = new Club(nation.MemoryAddress);
					if (c.KitsAndColours != null) {
						kit = c.KitsAndColours.ToList().Find(p => p.KitType == KitTypes.Text);
						if (kit != null) {
							bkg_c = kit.Background.ColorToHex();
							font_c = kit.Foreground.ColorToHex();
							hasTextColors = true;
						}
					}
					
					KitAndColours s = null;
					if (c.KitsAndColours != null && c.KitsAndColours.Count > 0) {
						s = c.KitsAndColours.Find(shirt => shirt.KitType == KitTypes.Shirt && shirt.KitNumber == KitNumber.HomeKit);
						if (s != null) {
							if (!hasTextColors) {
								bkg_c = s.Background.ColorToHex();
								font_c = s.Foreground.ColorToHex();
							}
						}
					}
					win.EvaluateWebScript("setTopBarBackground('"
					                      +bkg_c+"','"+font_c+"');");
				}
	        } catch(Exception exp) {
	        	MessageBox.Show(exp.Message, "Notice");
			}
		}
		#endregion
		
		#region TabPage Management
		/// <summary>
		/// The suffix comes from the current millisecond, from 0 to 999. At 437 ms the tab ID is
		/// "Ts437", the key is "fmrte_tab_item437" and the current tab becomes "437". If that key
		/// is already in the map, the existing controller is kept. If a frame with that name
		/// already exists, no new tab is created.
		/// </summary>
		void addNewSearchTab(string txt) {
			try {
				WebScriptObject win = webView.WindowScriptObject;
				String tabID = "Ts" + System.DateTime.Now.Millisecond;
				String tabName = "fmrte_tab_item"+tabID.Replace("Ts","");
				currentSelectedTabID = tabName.Replace("fmrte_tab_item","");
				FMRTEController sc = null;
				if(!mapControllers.TryGetValue(tabName,out sc)) {
					sc = new SearchController(txt, tabName, win, this, false);
					mapControllers.Add(tabName,sc);
				}
				
				WebFrame wf = webView.MainFrame.FindFrameNamed(tabName);
				if (wf == null) {
					string l = "Searching for \""+txt+"\"";
					// The label is HTML-encoded before it goes into the script call. The
					// controller is already in the map when loadNewPage runs, so TabPageLoaded can
					// find it.
					win.EvaluateWebScript("createNewSearchTab('"+tabID
								+"','"+HTMLConverter.HtmlEncode(l)+"');");
					win.EvaluateWebScript("loadNewPage('"+tabName+"','"+htmlPagesPath+"');");
				}
			} catch(Exception exp) {
				MessageBox.Show(exp.Message, "Notice");
			}
		}
		
		/// <summary>
		/// Builds the same kind of tab as the search overload, but the results are already filtered
		/// and the label is txt as given. If the key already exists, the old controller and its
		/// results stay in place.
		/// </summary>
		internal void addNewSearchTab<T>(string txt, List<T> objects) {
			try {
				WebScriptObject win = webView.WindowScriptObject;
				String tabID = "Ts" + System.DateTime.Now.Millisecond;
				String tabName = "fmrte_tab_item"+tabID.Replace("Ts","");
				currentSelectedTabID = tabName.Replace("fmrte_tab_item","");
				FMRTEController existing = null;
				if(!mapControllers.TryGetValue(tabName,out existing)) {
					SearchController sc = new SearchController(txt, tabName, win, this, false);
					sc.SetFilterResults(objects);
					mapControllers.Add(tabName,sc);
				}
				
				WebFrame wf = webView.MainFrame.FindFrameNamed(tabName);
				if (wf == null) {
					string l = txt;
					win.EvaluateWebScript("createNewSearchTab('"+tabID
								+"','"+HTMLConverter.HtmlEncode(l)+"');");
					win.EvaluateWebScript("loadNewPage('"+tabName+"','"+htmlPagesPath+"');");
				}
			} catch(Exception exp) {
				MessageBox.Show(exp.Message, "Notice");
			}
		}
		
		/// <summary>
		/// The key is "fmrte_tab_item" followed by the player ID, for example "fmrte_tab_item42"
		/// for player 42. The name comes from DataLoader.Players. With no loaded list, Player(1)
		/// and "N.I." are used. A tab already open for that ID is brought forward with
		/// setTabToExistent instead of being opened again.
		/// </summary>
		void addNewPlayerTab(int uid) {
			try {
				WebScriptObject win = webView.WindowScriptObject;
				String tabID = "Tp" + uid;
				String tabName = "fmrte_tab_item"+tabID.Replace("Tp","");
				string name = "N.I.";
				Player p;
				if(DataLoader.Players != null && DataLoader.Players.Count > 0) {
					p = DataLoader.Players.Find(p1 => p1.ID == uid);
					name = p.DisplayedName;
				}else{
					p = new Player(1);
					name = "N.I.";
				}
				name = HTMLConverter.HtmlEncode(name);
				currentSelectedTabID = tabName.Replace("fmrte_tab_item","");
				FMRTEController pc = null;
				if(!mapControllers.TryGetValue(tabName,out pc)) {
					pc = new PlayerController(p, tabName, win, this);
					mapControllers.Add(tabName,pc);
					WebFrame wf = webView.MainFrame.FindFrameNamed(tabName);
		            if (wf == null) {
		                win.EvaluateWebScript("createNewTab('"+tabID
					                         +"','"+name+"');");
		                win.EvaluateWebScript("loadNewPage('"+tabName+"','"+htmlPagesPath+"/player_player_only/');");
		            }
				} else {
					win.EvaluateWebScript("setTabToExistent('"+tabID+"');");
				}
			} catch(Exception exp) {
				MessageBox.Show(exp.Message, "Error Loading Player");
				ErrorLogger.createErrorLog(exp);
			}
		}
		
		/// <summary>
		/// Works the same way as addNewPlayerTab, but uses DataLoader.Staff, StaffController,
		/// Staff(1) as the fallback and the staff page.
		/// </summary>
		void addNewStaffTab(int uid) {
			try {
				WebScriptObject win = webView.WindowScriptObject;
				String tabID = "Ts" + uid;
				String tabName = "fmrte_tab_item"+tabID.Replace("Ts","");
				string name = "N.I.";
				Staff st;
				if(DataLoader.Staff != null && DataLoader.Staff.Count > 0) {
					st = DataLoader.Staff.Find(p1 => p1.ID == uid);
					name = st.DisplayedName;
				}else{
					st = new Staff(1);
					name = "N.I.";
				}
				name = HTMLConverter.HtmlEncode(name);
				currentSelectedTabID = tabName.Replace("fmrte_tab_item","");
				FMRTEController pc = null;
				if(!mapControllers.TryGetValue(tabName,out pc)) {
					pc = new StaffController(st, tabName, win, this);
					mapControllers.Add(tabName,pc);
					WebFrame wf = webView.MainFrame.FindFrameNamed(tabName);
		            if (wf == null) {
		                win.EvaluateWebScript("createNewTab('"+tabID
					                         +"','"+name+"');");
		                win.EvaluateWebScript("loadNewPage('"+tabName+"','"+htmlPagesPath+"/staff/');");
		            }
				} else {
					win.EvaluateWebScript("setTabToExistent('"+tabID+"');");
				}
			} catch(Exception exp) {
				MessageBox.Show(exp.Message, "Error Loading Staff");
				ErrorLogger.createErrorLog(exp);
        	}
		}
		
		/// <summary>
		/// A given club takes priority over uid. For example, addNewClubTab(5, a club with ID 7)
		/// opens the tab for ID 7. Without a club, the ID is looked up in DataLoader.Clubs, and
		/// with no loaded list, Club(1) and "N.I." are used.
		/// </summary>
		void addNewClubTab(int uid, Club tmpClub = null) {
			try {
				WebScriptObject win = webView.WindowScriptObject;
				string name = "N.I.";
				if(tmpClub != null) {
					uid = tmpClub.ID;
					name = tmpClub.Name;
				} else if(tmpClub == null && DataLoader.Clubs != null && DataLoader.Clubs.Count > 0) {
					tmpClub = DataLoader.Clubs.Find(c => c.ID == uid);
					name = tmpClub.Name;
				} else {
					tmpClub = new Club(1);
					name = "N.I.";
				}
				
				name = HTMLConverter.HtmlEncode(name);
				String tabID = "Tc" + uid;
				String tabName = "fmrte_tab_item"+tabID.Replace("Tc","");
				currentSelectedTabID = tabName.Replace("fmrte_tab_item","");
				
				FMRTEController cc = null;
				if(!mapControllers.TryGetValue(tabName,out cc)) {
					cc = new ClubController(tmpClub, tabName, win, this);
					mapControllers.Add(tabName,cc);
					
					WebFrame wf = webView.MainFrame.FindFrameNamed(tabName);
		            if (wf == null) {
		                win.EvaluateWebScript("createNewTab('"+tabID
					                         +"','"+name+"');");
		                win.EvaluateWebScript("loadNewPage('"+tabName+"','"+htmlPagesPath+"/club_player_only/');");
		            }
				} else {
					win.EvaluateWebScript("setTabToExistent('"+tabID+"');");
				}
			} catch(Exception exp) {
				MessageBox.Show(exp.Message, "Error Loading Club");
				ErrorLogger.createErrorLog(exp);
        	}
		}
		
		/// <summary>
		/// Uses the same rules as addNewClubTab, with the "Sd" prefix, DataLoader.Stadiums,
		/// Stadium(1) as the fallback and the stadium page.
		/// </summary>
		internal void addNewStadiumTab(int uid, Stadium tmpStadium = null) {
			try {
				WebScriptObject win = webView.WindowScriptObject;
				string name = "N.I.";
				if(tmpStadium != null) {
					uid = tmpStadium.ID;
					name = tmpStadium.Name;
				} else if(tmpStadium == null && DataLoader.Stadiums != null && DataLoader.Stadiums.Count > 0) {
					tmpStadium = DataLoader.Stadiums.Find(c => c.ID == uid);
					name = tmpStadium.Name;
				} else {
					tmpStadium = new Stadium(1);
					name = "N.I.";
				}
				
				name = HTMLConverter.HtmlEncode(name);
				String tabID = "Sd" + uid;
				String tabName = "fmrte_tab_item"+tabID.Replace("Sd","");
				currentSelectedTabID = tabName.Replace("fmrte_tab_item","");
				
				FMRTEController cc = null;
				if(!mapControllers.TryGetValue(tabName,out cc)) {
					cc = new StadiumController(tmpStadium, tabName, win, this);
					mapControllers.Add(tabName,cc);
					
					WebFrame wf = webView.MainFrame.FindFrameNamed(tabName);
		            if (wf == null) {
		                win.EvaluateWebScript("createNewTab('"+tabID
					                         +"','"+name+"');");
		                win.EvaluateWebScript("loadNewPage('"+tabName+"','"+htmlPagesPath+"/stadium/');");
		            }
				} else {
					win.EvaluateWebScript("setTabToExistent('"+tabID+"');");
				}
			} catch(Exception exp) {
				MessageBox.Show(exp.Message, "Error Loading Stadium");
				ErrorLogger.createErrorLog(exp);
        	}
		}
		#endregion
		
		#region Top Bar Events
		/// <summary>
		/// The donate button uses the same URL check as the menu links.
		/// </summary>
		public void btnDonate_Click() {
			try {
				OpenURLOutsideFMRTE("http://www.editor.example/donate/");
			} catch (Exception exp) {
				MessageBox.Show(exp.Message, "Donation");
			}
			
		}
		
		/// <summary>
		/// Reloads the current tab's controller with true. Selecting a tab uses false instead.
		/// </summary>
		public void btnReloadScreen_Click() {
			try {
				String tabID = "fmrte_tab_item"+currentSelectedTabID;
				FMRTEController c = null;
				if(mapControllers.TryGetValue(tabID,out c)) {
					c.reload(true);
				}
			} catch(Exception exp) {
				MessageBox.Show(exp.Message, "Refresh Tab");
			}
		}
		#endregion
		
		/// <summary>
		/// With the default arguments, a missing license shows both the license dialog and the
		/// disabled-features message.
		/// </summary>
		private bool CheckIfHasPermission(bool showDialog = true, bool showDisabledFeaturesMsg = true) {
			return licenseManager.CheckFeatureAccess(showDialog, showDisabledFeaturesMsg);
		}
		
		#region Sub Top Bar Events
		/// <summary>
		/// Saving is refused outright in the v20Connection stage. Otherwise the license is checked,
		/// with dialogs, and only then is the current tab's controller saved.
		/// </summary>
		public void btnSaveGame_Click() {
			try {
				if (DataLoader.loadState == GameStage.v20Connection) {
					MessageBox.Show("A PC with FMRTE for Desktop platforms running the game and connected to this machine via galmeTo Mobile Connection is required to make changes", "Notice");
					return;
				}
				
				if (CheckIfHasPermission()) {
					String tabID = "fmrte_tab_item"+currentSelectedTabID;
					FMRTEController c = null;
					if(mapControllers.TryGetValue(tabID,out c)) {
						c.save();
					}
				}
			} catch(Exception exp) {
				MessageBox.Show(exp.Message, "Error Saving");
			}
		}
		
		/// <summary>
		/// The search window is created on first use and reused after that. RunModalForWindow
		/// blocks the main window until the modal session ends.
		/// </summary>
		public void btnSearchFilter_Click() {
			try {
				if (gameLoaded) {
				if (searchWindow == null)
                {
                    searchWindow = new Window_SearchController();
                }

                MainWindowController c = MainWindowController.getInstance();
                NSApp.RunModalForWindow(searchWindow.Window);
                }else{
					MessageBox.Show(AppWindows.mainFrm.getString("load_a_game_txt"),
						AppWindows.mainFrm.getString("notice_txt"));
				}
			} catch (Exception exp) {
				ErrorLogger.createErrorLog(exp);
			}
		}
		#endregion
		
		#region Load Game Events
		/// <summary>
		/// CancelAsync only asks a worker to stop, and the worker must check CancellationPending
		/// itself. Interrupt takes effect when the thread next waits or sleeps, and Abort raises
		/// ThreadAbortException in the thread. Each search worker of every open SearchController is
		/// asked to stop.
		/// </summary>
		void stopAllWorkersAndThreads() {
			try {
				if (th_loadRemainingGameData != null) { th_loadRemainingGameData.Interrupt(); }
				if (bufferingThread != null) { bufferingThread.Abort(); }
				if (worker_Freezer != null) { worker_Freezer.CancelAsync(); }
				if (mapControllers != null) {
					foreach (KeyValuePair<string, FMRTEController> entry in mapControllers) {
						if (entry.Value is SearchController) {
							SearchController sc = (SearchController)entry.Value;
							if (sc.workerSearchCity != null) { sc.workerSearchCity.CancelAsync(); }
							if (sc.workerSearchClubs != null) { sc.workerSearchClubs.CancelAsync(); }
							if (sc.workerSearchNation != null) { sc.workerSearchNation.CancelAsync(); }
							if (sc.workerSearchCompetitions != null) { sc.workerSearchCompetitions.CancelAsync(); }
							if (sc.workerSearchPlayers != null) { sc.workerSearchPlayers.CancelAsync(); }
							if (sc.workerSearchStaff != null) { sc.workerSearchStaff.CancelAsync(); }
							if (sc.workerSearchInjuries != null) { sc.workerSearchInjuries.CancelAsync(); }
							if (sc.workerSearchWeather != null) { sc.workerSearchWeather.CancelAsync(); }
							if (sc.workerSearchOfficial != null) { sc.workerSearchOfficial.CancelAsync(); }
							if (sc.workerSearchStadiums != null) { sc.workerSearchStadiums.CancelAsync(); }
							if (sc.workerSearchAgents != null) { sc.workerSearchAgents.CancelAsync(); }
						}
					}
				}
			} catch (Exception exp) {
				ErrorLogger.createErrorLog(exp);
			}
		}
		
		void diagnosticGame()
		{
			fmDataContext = GameSession2.ResetInstance();
			CurrencySetup setup = new CurrencySetup();
			setup.SetGenerationCount(5176624);
			setup.SetLastUpdated(new DateTime(2012,7,25));
			fmDataContext.Load(ValidationMode.None, string.Empty, setup);
			MessageBox.Show("Dont Open this tab!!!!");
		}
		
		/// <summary>
		/// Returns at once for v20Connection sessions. With ValidationMode.None, it checks before
		/// each player that the game process still exists and has not exited. If it has exited,
		/// gameLoaded is cleared and the loop ends. Each remaining player then has SearchableNames
		/// and PlayerRating.ActualBestPos read, under the GeneralPositions lock when that list
		/// exists.
		/// </summary>
		void bufferingThread_DoWork() {
			try {
				
				if (fmDataContext.GetVersion() == ValidationMode.v20Connection) return;

				if (DataLoader.Players != null) {
					foreach (Player p in DataLoader.Players) {
						try {
							if (fmDataContext.GetVersion() == ValidationMode.None) {
								if (ProcessMemory.GetCurrentProcess() == null || ProcessMemory.GetCurrentProcess().Process == null || ProcessMemory.GetCurrentProcess().Process.HasExited) {
									gameLoaded = false;
									return;
								}
							}
							string n = p.SearchableNames;
							if (ZalsaTia.Scouting.Scout.GeneralPositions != null) {
								lock(ZalsaTia.Scouting.Scout.GeneralPositions) {
									if (p.PlayerRating.ActualBestPos == p.PlayerRating.ActualBestPos) {}
								}
							} else {
								if (p.PlayerRating.ActualBestPos == p.PlayerRating.ActualBestPos) {}
							}
						}
						catch (ThreadAbortException) {}
						catch (ThreadInterruptedException) {}
						catch (Exception exp) {
							ErrorLogger.createErrorLog(exp);
						}
					}
				}
			} catch (Exception exp) {
				ErrorLogger.createErrorLog(exp);
			}
		}
		
		/// <summary>
		/// Runs on the main thread. It shows the loading bar, stops the previous load's workers and
		/// then starts a new thread for the load. DEBUG is written into the settings before
		/// loading. GameWasLoaded runs on that thread before the new MemoryScanner is created.
		/// </summary>
		public void btnLoadGame_Click() {
			try {
				if (AppPaths.Settings.DebugMode)
				{
					ErrorLogger.DeleteOldErrorLog();
				}
                setLoadingBarVisible(true);
				
                stopAllWorkersAndThreads();
				
				ThreadStart ts = new ThreadStart (delegate{
					try
					{
						AppPaths.Settings.DebugMode = DEBUG;
						fmDataContext = GameSession2.ResetInstance();
						fmDataContext.Load(ValidationMode.None, string.Empty, null);
						GameWasLoaded();
						new MemoryScanner();
					}
					catch(Exception exp)
					{
						// The loading bar is hidden on failure because the success path in
						// GameWasLoaded never runs.
						setLoadingBarVisible(false);
						handleExp(exp);
					}
					
				});
				Thread t = new Thread(ts);
				t.Start();
			} catch(Exception exp) {
				setLoadingBarVisible(false);
				handleExp(exp);
			}
		}
		
		/// <summary>
		/// Called on the load thread. On success it filters and publishes the data, sets the
		/// version and statistics texts, runs the debug step if DEBUG is set, and then confirms.
		/// The loading bar is hidden on every path, whether the load succeeds, fails or throws.
		/// </summary>
		public void GameWasLoaded() {
			try {
				if (fmDataContext.loader.GetLoadResult() == GameLoadResult.Success) {
					gameLoaded = true;
					LoadGameData();

					if (DataLoader.loadState == GameStage.v20Connection) {
						MessageBox.Show("Please note that while using a Mobile Device's Companion (eg: galmeTo Mobile) for FM Real Time Edition you will not be able to edit a game." + Environment.NewLine + Environment.NewLine + "Also game navigation in the software is limited and can fail to perform as expected." , "Warning !");
					}
					
	        		setSpanText("versionTxt", "Editing game version : " + fmDataContext.loader.GetGenerator().GetVersionDescription());
					
					updateSaveGameStats();

					setSpanText("versionUptdTxt", "Done");
					if (DEBUG) {
						doDebugStuff();
					}
					setLoadingBarVisible(false);
					MessageBox.Show("Game data loaded Succesfully!");
				} else {
					MessageBox.Show("Error Reading Game memory");
				}
				setLoadingBarVisible(false);
			} catch(Exception exp) {
				setLoadingBarVisible(false);
				handleExp(exp);
			}
		}
		
		/// <summary>
		/// Not finding the game only shows a notice and hides the loading bar, and nothing else
		/// changes.
		/// </summary>
		public void GameNotDetected() {
			try {
				MessageBox.Show("Your FM game could not be found. This is not considered an error, please try again.");
				setLoadingBarVisible(false);
			} catch(Exception exp) {
				setLoadingBarVisible(false);
				handleExp(exp);
			}
		}
		
		/// <summary>
		/// Only hides the loading bar and shows no message.
		/// </summary>
		public void UnsupportedGameVersion() {
			try {
				setLoadingBarVisible(false);
			} catch(Exception exp) {
				setLoadingBarVisible(false);
				handleExp(exp);
			}
		}

		/// <summary>
		/// Shown only while ShowDonationMessage is set. The flag is cleared and saved only when the
		/// first button is chosen, so the message keeps appearing until then.
		/// </summary>
		void showDonateWindow() {
			try {
				if (AppPaths.Settings.ShowDonationMessage) {
					string txt = "Just a quick announcement." + Environment.NewLine + Environment.NewLine + "Thanks for using galmeTo, I hope you find it useful.";
					txt += Environment.NewLine + Environment.NewLine + "To keep this project alive and to make it better, I really need your support." + Environment.NewLine;
					txt += "There are several ways you can help me keep this project alive." + Environment.NewLine;
					txt += Environment.NewLine + "- Buy galmeTo Premium for iPad for $2.99" + Environment.NewLine;
					txt += "http://www.editor.example" + Environment.NewLine;
					txt += Environment.NewLine + "Many thanks in advance ;)";
					if (MessageBox.ShowDialog(txt,"A surface browser galmeTo (FEATURES FIRST WONÂ´T BE EDITABLE)", "Visit the App Store") == 1000) {
						OpenURLOutsideFMRTE("http://www.editor.example/donate/");
						AppPaths.Settings.ShowDonationMessage = false;
						AppPaths.Settings.Save();
					}
				}
			} catch(Exception exp) {
				handleExp(exp);
			}
		}

		/// <summary>
		/// Marshalled to the main thread because the load thread calls it. Any failure is
		/// swallowed.
		/// </summary>
		void setLoadingBarVisible(bool visible) {
			try {
				InvokeOnMainThread(delegate {
					if (visible)
						webView.WindowScriptObject.EvaluateWebScript("setLoadingBarVisible(true);");
					else
						webView.WindowScriptObject.EvaluateWebScript("setLoadingBarVisible(false);");
	            });
	        } catch { }
		}
		
		/// <summary>
		/// Sets TextContent on the main thread, so the text is inserted as plain text and is not
		/// parsed. A missing element ID causes an exception, which is shown in a notice.
		/// </summary>
		public void setSpanText(string id, string text) {
			try {
				InvokeOnMainThread(delegate {
					try {
	                    MonoMac.WebKit.DomDocument domDocument = webView.MainFrameDocument;
	                    MonoMac.WebKit.DomElement e = domDocument.GetElementById (id);
	                    e.TextContent = text;
	                }catch(Exception exp) {
						MessageBox.Show(exp.Message, "Notice");
	                }
	            });
	        } catch(Exception exp) {
				MessageBox.Show(exp.Message, "Notice");
	        }
		}

		/// <summary>
		/// While DataLoader is loading, a short placeholder is shown. After that, the counts from
		/// the loaded lists replace it. th_loadRemainingGameData_DoWork calls this both before and
		/// after LoadAll.
		/// </summary>
		void updateSaveGameStats()
		{
	        try
	        {
				string loadedTxt = string.Empty;
				
				if (DataLoader.GetInstance().IsLoading == false)
	        	{
					loadedTxt = "<span class=\"bold\">Game ID</span>: "+GameSession2.GetBaseYear() 
											+ "<br/>"
						           +"<span class=\"bold\">Players in Game</span>: " +DataLoader.Players.Count
								   +" | <span class=\"bold\">Manager/Staff in Game</span>: " +DataLoader.Staff.Count
						           +"<br/>"
						           +"<span class=\"bold\">Players in Saved Game</span>: " +DataLoader.Teams.Count 
						           +" | <span class=\"bold\">Manager/Staff in Saved Game</span>: " +DataLoader.HumanManagers.Count;
	        	}
				else{
					loadedTxt = "Ready. Loading remaining data of your game.";
				}
				setSpanText("loaded-txt", loadedTxt);
	        } catch { }
		}
		
		/// <summary>
		/// Clears Freezer.isRunning on the worker's thread. Errors are only logged.
		/// </summary>
		void worker_Freezer_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				Freezer.isRunning = false;
			}
			catch (Exception exp)
			{
				ErrorLogger.createErrorLog(exp);
				return;
			}
		}
		
		/// <summary>
		/// A remote-connection stage saves the settings and returns, so no favorites menus are
		/// built and no remaining data is loaded. Otherwise, clubs whose name and short name are
		/// both empty are dropped. People older than 100, or with first name, last name and
		/// nickname all empty, are dropped too. For example, an age of 101 is removed.
		/// </summary>
		void LoadGameData() {
			try {
				if (DataLoader.loadState == GameStage.RemoteConnection) {
					AppPaths.Settings.Save();
					MessageBox.Show("You will need to have a FMRTE for desktop platforms Port524 version connected to this machine");
					return;
				}
				
				if (fmDataContext != null) {
					if (DataLoader.Clubs != null) { DataLoader.Clubs.RemoveAll(c => c.ShortName == string.Empty && c.Name == string.Empty); }
					if (DataLoader.Players != null) { DataLoader.Players.RemoveAll(p => p.Age > 100 || (p.FirstName == string.Empty && p.LastName == string.Empty && p.Nickname == string.Empty)); }
					if (DataLoader.Staff != null) { DataLoader.Staff.RemoveAll(p => p.Age > 100 || (p.FirstName == string.Empty && p.LastName == string.Empty && p.Nickname == string.Empty)); }
					if (DataLoader.PlayerStaffs != null) { DataLoader.PlayerStaffs.RemoveAll(p => p.Age > 100 || (p.FirstName == string.Empty && p.LastName == string.Empty && p.Nickname == string.Empty)); }
					if (DataLoader.HumanManagers != null) { DataLoader.HumanManagers.RemoveAll(p => p.Age > 100 || (p.FirstName == string.Empty && p.LastName == string.Empty && p.Nickname == string.Empty)); }
				}
				
				CurrentSaveGameID = GameSession2.GetBaseYear();
				
				// The favorites menus touch the DOM, so they are built on the main thread while
				// this method continues on the load thread.
				InvokeOnMainThread(delegate {
					createFavoritesMenu();
					buildCustomFavorites();
				});
				
				// Only desktop sources load the remaining data. Any previous loader thread is
				// interrupted and dropped first. The new thread is a background thread, so it does
				// not keep the process alive at exit.
				if (fmDataContext.GetSource().GetOwner().IsDesktop()) {
					if (th_loadRemainingGameData != null) {
						th_loadRemainingGameData.Interrupt();
						th_loadRemainingGameData = null;
					}
					th_loadRemainingGameData = new Thread(new ParameterizedThreadStart(th_loadRemainingGameData_DoWork));
					th_loadRemainingGameData.Name = "Remaining Game Data";
					th_loadRemainingGameData.Priority = ThreadPriority.Highest;
					th_loadRemainingGameData.IsBackground = true;
					th_loadRemainingGameData.Start();
				}
			} catch (Exception exp) {
				MessageBox.Show(exp.Message);
			}
		}
		
		/// <summary>
		/// IsLoading is set before the first statistics refresh so that the placeholder text
		/// appears. The finally block refreshes the statistics, stops the scanner's workers and
		/// starts the freezer and buffering thread even when LoadAll throws.
		/// BeginInvokeOnMainThread does not wait, so those refreshes can run after the steps that
		/// follow them.
		/// </summary>
		void th_loadRemainingGameData_DoWork(object param) {
			MemoryScanner scanner = MemoryScanner.GetInstance();
			try {
				DataLoader.GetInstance().IsLoading = true;
				BeginInvokeOnMainThread(delegate {
					updateSaveGameStats();
				});
				DataLoader.GetInstance().LoadAll(scanner);
			} catch (Exception exp) { ErrorLogger.createErrorLog(exp);	} finally {
				BeginInvokeOnMainThread(delegate {
					updateSaveGameStats();
				});
				scanner.StopWorkers();
				startWorkersAfterAllDataWasFullyLoaded();
			}
		}
		
		/// <summary>
		/// The freezer loads its data before it receives the current save ID and game date and is
		/// marked as running. The buffering thread is a background thread, so it does not keep the
		/// process alive at exit.
		/// </summary>
		void startWorkersAfterAllDataWasFullyLoaded() {
			try {
				freezer = null;
				freezer = ZalsaTia.Freezer.Freezer.GetInstance();
				freezer.loadData();
				Freezer.saveID = GameSession2.GetBaseYear();
				Freezer.lastUpdateDT = GameSession2.GetGameDate();
				Freezer.isRunning = true;
				worker_Freezer = new BackgroundWorker();
				worker_Freezer.DoWork += new DoWorkEventHandler(worker_Freezer_DoWork);
				worker_Freezer.RunWorkerAsync();
				
				bufferingThread = new Thread(new ThreadStart(bufferingThread_DoWork));
				bufferingThread.IsBackground = true;
				bufferingThread.Start();
			} catch (Exception exp) {
				ErrorLogger.createErrorLog(exp);
			}
		}
		
		/// <summary>
		/// The read mode is saved, set to -1 for one Finances.IsValid read, and then restored. The
		/// diagnostics log gets the finances flag as hexadecimal. Nothing happens if the club is
		/// not found.
		/// </summary>
		void doDebugStuff() {
			Club c = null;
			if(DataLoader.Clubs != null) c = DataLoader.Clubs.Find(cl => cl.ID == 1478);
			
			if(c != null) {
				int b = GameSession2.GetInstance().GetSource().GetOwner().m_ReadMode;
				GameSession2.GetInstance().GetSource().GetOwner().m_ReadMode = -1;
				bool l = c.Finances.IsValid;
				GameSession2.GetInstance().GetSource().GetOwner().m_ReadMode = b;
				ErrorLogger.createDiagnosticsLog("Flag 2 => "+c.debug_financesFlag().ToString("X"));
			}
		}
		#endregion
		
		// Common error handling for ANY Exception
		private static void handleExp(Exception exp) {
			// FMRTE_Exception messages are shown alone. GameStateException gets a compatibility
			// message built from its detail. Any other exception is shown with its stack trace.
			// Every case is then logged with an empty title.
			if (exp is ZalsaTia.Exceptions.FMRTE_Exception) {
				ZalsaTia.Exceptions.FMRTE_Exception fmrteException = (ZalsaTia.Exceptions.FMRTE_Exception)exp;
				MessageBox.Show(fmrteException.Message);
			} else if(exp is GameStateException) {
				GameStateException e3 = (GameStateException)exp;
				MessageBox.Show("galmeTo v"+e3.GetDetail()+" is not compatible with this game." + Environment.NewLine + Environment.NewLine + "Load a professional game version with the respective galmeTo.");
			} else {
				MessageBox.Show(exp.Message + Environment.NewLine + exp.StackTrace,"Critical Error!");
			}
			createErrorLog(exp, string.Empty);
		}

		/// <summary>
		/// Passes the exception and title to ErrorLogger.
		/// </summary>
		public static void createErrorLog(Exception exp, string title) {
			ErrorLogger.createErrorLog(exp, title);
		}
		
		/// <summary>
		/// The folder path is built with exactly one separator. "/App/" and "/App" both give
		/// "/App/FMRTE_Actions". The folder is created if needed and existing presets are loaded.
		/// Each of the four default presets is written only when no preset with its name is
		/// registered. Any failure is swallowed.
		/// </summary>
		void loadDefaultPresets () {
			try {
				String path = AppDomain.CurrentDomain.BaseDirectory;
				if (path.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString())) {
					path += "FMRTE_Actions";
				} else {
					path += System.IO.Path.DirectorySeparatorChar + "FMRTE_Actions";
				}
				if (!System.IO.Directory.Exists(path)) {
					System.IO.Directory.CreateDirectory(path);
				}
                ZalsaTia.ActionsCenter.ActionManager.loadAllPresets(path);
				
				if (!ZalsaTia.ActionsCenter.ActionManager.IsRegistered(StringResolver.ResolveString(982727794))) {
					ZalsaTia.ActionsCenter.ActionList actList = new ZalsaTia.ActionsCenter.ActionList();
					actList.addAction(new ZalsaTia.ActionsCenter.FMAction(ZalsaTia.ActionsCenter.DestinationType.Player, StringResolver.ResolveString(982722076), StringResolver.ResolveString(982768591), 0));
					actList.addAction(new ZalsaTia.ActionsCenter.FMAction(ZalsaTia.ActionsCenter.DestinationType.Player, StringResolver.ResolveString(982768603), StringResolver.ResolveString(982768591), 0));
					actList.addAction(new ZalsaTia.ActionsCenter.FMAction(ZalsaTia.ActionsCenter.DestinationType.Player, StringResolver.ResolveString(982768617), StringResolver.ResolveString(982720312), 0));
					actList.addAction(new ZalsaTia.ActionsCenter.FMAction(ZalsaTia.ActionsCenter.DestinationType.Player, StringResolver.ResolveString(982768632), StringResolver.ResolveString(982722336), 0));
					ZalsaTia.ActionsCenter.ActionManager.createAndSaveNewAction(path + System.IO.Path.DirectorySeparatorChar + StringResolver.ResolveString(982768648), new ZalsaTia.ActionsCenter.XML.ActionManagerExporter(StringResolver.ResolveString(982727794), StringResolver.ResolveString(982741135), true, actList));
				}
				
				if (!ZalsaTia.ActionsCenter.ActionManager.IsRegistered(StringResolver.ResolveString(982727907))) {
					ZalsaTia.ActionsCenter.ActionList actList = new ZalsaTia.ActionsCenter.ActionList();
					actList.addAction(new ZalsaTia.ActionsCenter.FMAction(ZalsaTia.ActionsCenter.DestinationType.Player, StringResolver.ResolveString(982719816), StringResolver.ResolveString(982768668), 0));
					actList.addAction(new ZalsaTia.ActionsCenter.FMAction(ZalsaTia.ActionsCenter.DestinationType.Player, StringResolver.ResolveString(982768617), StringResolver.ResolveString(982720312), 0));
					actList.addAction(new ZalsaTia.ActionsCenter.FMAction(ZalsaTia.ActionsCenter.DestinationType.Player, StringResolver.ResolveString(982768677), StringResolver.ResolveString(982720312), 0));
					actList.addAction(new ZalsaTia.ActionsCenter.FMAction(ZalsaTia.ActionsCenter.DestinationType.Player, StringResolver.ResolveString(982768719), StringResolver.ResolveString(982768744), 0));
					ZalsaTia.ActionsCenter.ActionManager.createAndSaveNewAction(path + System.IO.Path.DirectorySeparatorChar + StringResolver.ResolveString(982768754), new ZalsaTia.ActionsCenter.XML.ActionManagerExporter(StringResolver.ResolveString(982727907), StringResolver.ResolveString(982741135), true, actList));
				}
				
				if (!ZalsaTia.ActionsCenter.ActionManager.IsRegistered(StringResolver.ResolveString(982728166))) {
					ZalsaTia.ActionsCenter.ActionList actList = new ZalsaTia.ActionsCenter.ActionList();
					actList.addAction(new ZalsaTia.ActionsCenter.FMAction(ZalsaTia.ActionsCenter.DestinationType.Player, StringResolver.ResolveString(982719816), StringResolver.ResolveString(982720304), 0));
					actList.addAction(new ZalsaTia.ActionsCenter.FMAction(ZalsaTia.ActionsCenter.DestinationType.Player, StringResolver.ResolveString(982768617), StringResolver.ResolveString(982768591), 0));
					actList.addAction(new ZalsaTia.ActionsCenter.FMAction(ZalsaTia.ActionsCenter.DestinationType.Player, StringResolver.ResolveString(982768603), StringResolver.ResolveString(982768777), 0));
					actList.addAction(new ZalsaTia.ActionsCenter.FMAction(ZalsaTia.ActionsCenter.DestinationType.Player, StringResolver.ResolveString(982722076), StringResolver.ResolveString(982768777), 0));
					ZalsaTia.ActionsCenter.ActionManager.createAndSaveNewAction(path + System.IO.Path.DirectorySeparatorChar + StringResolver.ResolveString(982768788), new ZalsaTia.ActionsCenter.XML.ActionManagerExporter(StringResolver.ResolveString(982728166), StringResolver.ResolveString(982741135), true, actList));
				}
				
				if (!ZalsaTia.ActionsCenter.ActionManager.IsRegistered(StringResolver.ResolveString(982728038))) {
					ZalsaTia.ActionsCenter.ActionList actList = new ZalsaTia.ActionsCenter.ActionList();
					actList.addAction(new ZalsaTia.ActionsCenter.FMAction(ZalsaTia.ActionsCenter.DestinationType.Player, StringResolver.ResolveString(982768811), StringResolver.ResolveString(982722336), 0));
					ZalsaTia.ActionsCenter.ActionManager.createAndSaveNewAction(path + System.IO.Path.DirectorySeparatorChar + StringResolver.ResolveString(982768826), new ZalsaTia.ActionsCenter.XML.ActionManagerExporter(StringResolver.ResolveString(982728038), StringResolver.ResolveString(982741135), true, actList));
				}
			}catch{}
		}
		
		/// <summary>
		/// Rebuilds the favorites menus before saving the favorites manager.
		/// </summary>
		public void CustomFavoritesUpdated() {
			buildCustomFavorites();
			favoritesManager.Save();
		}
		
		/// <summary>
		/// Clears the dropdown and adds one entry per human manager with the ID "Fp" plus the
		/// manager ID. Each submenu value has the form "ID|TYPE", for example "12|STAFF". The
		/// national team is added only for managers whose national team club ID differs from their
		/// nation ID. An error for one manager is logged, and the loop continues with the next.
		/// </summary>
		public void createFavoritesMenu() {
			try {
				MonoMac.WebKit.DomHtmlDocument htmlDocument = (MonoMac.WebKit.DomHtmlDocument)webView.MainFrameDocument;
				
				string name = string.Empty;
				
				try {
					htmlDocument.EvaluateWebScript("clearFavoriteTeamsDropDown();");
					if(DataLoader.HumanManagers != null) {
						String id;
						foreach(Gamer g in DataLoader.HumanManagers) {
							try {
								id = "Fp"+g.ID;
								name = HTMLConverter.HtmlEncode(g.DisplayedName);
								htmlDocument.EvaluateWebScript("addFavoriteMenuItem('"+id+"','"+name+"');");
								htmlDocument.EvaluateWebScript("addSubmenuFavorite('"+id+"','"+g.ID+"|STAFF');");
								
								name = HTMLConverter.HtmlEncode(g.Nation.Name);
								htmlDocument.EvaluateWebScript("addSubmenuFavorite('"+id+"','"+g.Nation.ID+"|NATION','"+name+"');");
								if (g.HasContract) {
									name = HTMLConverter.HtmlEncode(g.Contract.Club.ShortName);
									htmlDocument.EvaluateWebScript("addSubmenuFavorite('"+id+"','"+g.Contract.Club.ID+"|CLUB','"+name+"');");
								}
								if (g.NationalTeam != null && g.NationJob == JobType.Manager && g.NationalTeam.Club.ID != g.Nation.ID) {
									name = HTMLConverter.HtmlEncode(g.NationalTeam.Club.ShortName);
									htmlDocument.EvaluateWebScript("addSubmenuFavorite('"+id+"','"+g.NationalTeam.Club.ID+"|NATION','"+name+"');");
								}
							} catch(Exception itemExp) {
								AppWindows.mainFrm.createErrorLog(itemExp);
							}
						}
					}
				} catch(Exception exp) {
					MessageBox.Show(exp.Message);
					ErrorLogger.createErrorLog(exp);
				}
			} catch(Exception exp) {
				ErrorLogger.createErrorLog(exp);
			}
		}
		
		/// <summary>
		/// Loads the favorites manager if it is not loaded yet and clears the menus. Items are
		/// grouped by type, ignoring case: "P" and "STAFF" go to players, and "S", "C" and "N" go
		/// to staff, clubs and nations. The finally block updates the menus' visibility even if
		/// building fails.
		/// </summary>
		void buildCustomFavorites() {
			try {
				if (favoritesManager == null) {
					favoritesManager = FavoritesManager.Load();
					favoritesManager.setParent(this);
				}
				
				MonoMac.WebKit.DomHtmlDocument htmlDocument;
				string name = string.Empty;
				htmlDocument = (MonoMac.WebKit.DomHtmlDocument)webView.MainFrameDocument;
				htmlDocument.EvaluateWebScript("clearCustomFavoritesIOS();");

				if (favoritesPlayersMenu == null) {
					favoritesPlayersMenu = new HTMLLabel(htmlDocument, "startFavoritesP_iOS");
				}
				htmlDocument.EvaluateWebScript(StringResolver.ResolveString(982769082));
				if (favoritesStaffMenu == null) {
					favoritesStaffMenu = new HTMLLabel(htmlDocument, "startFavoritesS_iOS");
				}
				htmlDocument.EvaluateWebScript(StringResolver.ResolveString(982769152));
				if (favoritesClubsMenu == null) {
					favoritesClubsMenu = new HTMLLabel(htmlDocument, "startFavoritesT_iOS");
				}
				htmlDocument.EvaluateWebScript(StringResolver.ResolveString(982769220));
				if (favoritesNationsMenu == null) {
					favoritesNationsMenu = new HTMLLabel(htmlDocument, "startFavoritesN_iOS");
				}
				htmlDocument.EvaluateWebScript(StringResolver.ResolveString(982769290));

				FavoritesSaveGame save = favoritesManager.GetCurrentSaveFavorites();

				List<FavoriteItem> itemsP = save.Items.FindAll( p => string.Equals(p.Type, "P", StringComparison.InvariantCultureIgnoreCase) || string.Equals(p.Type, "STAFF", StringComparison.InvariantCultureIgnoreCase));
				foreach (FavoriteItem f in itemsP) {
					name = HTMLConverter.HtmlEncode(f.Name);
					htmlDocument.EvaluateWebScript("addFavoritePlayersIOS('"+f.ID+"','"+name+"');");
				}
				
				List<FavoriteItem> itemsS = save.Items.FindAll( p => string.Equals(p.Type, "S", StringComparison.InvariantCultureIgnoreCase));
				foreach (FavoriteItem f in itemsS) {
					name = HTMLConverter.HtmlEncode(f.Name);
					htmlDocument.EvaluateWebScript("addFavoriteStaffIOS('"+f.ID+"','"+name+"');");
				}

				List<FavoriteItem> itemsC = save.Items.FindAll( p => string.Equals(p.Type, "C", StringComparison.InvariantCultureIgnoreCase));
				foreach (FavoriteItem f in itemsC) {
					name = HTMLConverter.HtmlEncode(f.Name);
					htmlDocument.EvaluateWebScript("addFavoriteClubsIOS('"+f.ID+"','"+name+"');");
				}

				List<FavoriteItem> itemsN = save.Items.FindAll( p => string.Equals(p.Type, "N", StringComparison.InvariantCultureIgnoreCase));
				foreach (FavoriteItem f in itemsN) {
					name = HTMLConverter.HtmlEncode(f.Name);
					htmlDocument.EvaluateWebScript("addFavoriteNationsIOS('"+f.ID+"','"+name+"');");
				}
			} catch(Exception exp) {
				MessageBox.Show(exp.Message);
				ErrorLogger.createErrorLog(exp);
			} finally {
				showHideCustomFavorites();
			}
		}
		
		/// <summary>
		/// Every menu is collapsed first, and only menus that have at least one submenu item are
		/// shown again.
		/// </summary>
		void showHideCustomFavorites() {
			try {
				favoritesPlayersMenu.Visibility = Visibility.Collapsed;
				favoritesStaffMenu.Visibility = Visibility.Collapsed;
				favoritesClubsMenu.Visibility = Visibility.Collapsed;
				favoritesNationsMenu.Visibility = Visibility.Collapsed;
				
				if (favoritesPlayersMenu != null && favoritesPlayersMenu.NumberOfSubmenuItems > 0) {
					favoritesPlayersMenu.Visibility = Visibility.Visible;
				}
				
				if (favoritesStaffMenu != null && favoritesStaffMenu.NumberOfSubmenuItems > 0) {
					favoritesStaffMenu.Visibility = Visibility.Visible;
				}
				
				if (favoritesClubsMenu != null && favoritesClubsMenu.NumberOfSubmenuItems > 0) {
					favoritesClubsMenu.Visibility = Visibility.Visible;
				}
				
				if (favoritesNationsMenu != null && favoritesNationsMenu.NumberOfSubmenuItems > 0) {
					favoritesNationsMenu.Visibility = Visibility.Visible;
				}
			}catch(Exception exp) {
				ErrorLogger.createErrorLog(exp);
			}
		}
		
		/// <summary>
		/// The first character is the type and the rest is the ID, so "C123" opens club 123. P, C
		/// and S are handled, and any other letter, including N, gets the notice. An empty string
		/// throws on uid[0], and the catch shows the message.
		/// </summary>
		[Export("favoriteMenuItemClicked:")]
		public void FavoriteMenuItemClicked(NSString message) {
			try {
				string uid = (string)message;
				string tp = "" + uid[0];
				uid = uid.Substring(1);
				
				if (gameLoaded && fmDataContext != null) {
					int u = 0;
					if (int.TryParse(uid,out u)) {
						if (tp.Equals("P")) {
							addNewPlayerTab(u);
						} else if(tp.Equals("C")) {
							addNewClubTab(u, null);
						} else if (tp.Equals("S")) {
							addNewStaffTab(u);
						} else {
							MessageBox.Show("This type of file can be added to favorites!");
						}
                	}
			}else{
					MessageBox.Show("Please Load a Game first","Load a Game");
				}
			} catch(Exception exp) {
				MessageBox.Show(exp.Message, "Integer Value in the form of String");
        	}
		}
	}
}
