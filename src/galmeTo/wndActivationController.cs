/*
 * Runs a modal licence-activation wizard as a sheet on the main window. The wizard has three
 * routes: online key verification, an offline request to copy, or installing a licence file. The
 * activationStatus field is the only wizard state. btnNext_Click and btnPrev_Click move it forward
 * or back, then UpdateUI swaps in that state's view and sets the buttons. Online verification is
 * asynchronous, so LicenseActivated and LicenseNotActivated report the result on the main thread.
 * ShowDialog blocks in RunModalForWindow until StopModalWithCode is called, and returns true only
 * for code 1.
 */
namespace galmeTo
{
	using System;
	using MonoMac.Foundation;
	using FMRTE_MacOS;
	using AppWindows;

	/// <summary>
	/// Register exposes the class to the Objective-C runtime under this name, so the nib can create
	/// the controller and bind its outlets and actions.
	/// </summary>
	[Register ("wndActivationController")]
	public class wndActivationController : MonoMac.AppKit.NSWindowController, ActivationWindow, IActivationCallback
	{
		/// <summary>
		/// Cached shared application, used for the sheet and for the modal session that ShowDialog
		/// starts and the buttons end.
		/// </summary>
		MonoMac.AppKit.NSApplication NSApp = MonoMac.AppKit.NSApplication.SharedApplication;
		/// <summary>
		/// Current wizard step; starts at None, which is the step for choosing an activation
		/// method.
		/// </summary>
		private ActivationStatus activationStatus = ActivationStatus.None;
		/// <summary>
		/// Set in WindowDidLoad; if GetInstance throws there, it stays null.
		/// </summary>
		private LicenseManager2 licenseManager = null;
		/// <summary>
		/// Remembers the requested visibility of the disabled-feature text, so a request made
		/// before the outlet exists can be applied once the window has loaded.
		/// </summary>
		private bool showDisabledFeatureWarning = false;
		/// <summary>
		/// View now shown inside mainView; updateView compares against it to skip redundant swaps
		/// and to know what to replace.
		/// </summary>
		private MonoMac.AppKit.NSView currentView = null;

		#region Constructors

		// Called when created from unmanaged code
		public wndActivationController (IntPtr handle) : base (handle)
		{
			Initialize ();
		}
		
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public wndActivationController (NSCoder coder) : base (coder)
		{
			Initialize ();
		}

		// Call to load from the XIB/NIB file
		public wndActivationController () : base ("wndActivation")
		{
			Initialize ();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Hides the base Window property with the nib's concrete window type; the cast throws if
		/// the loaded window is of another type.
		/// </summary>
		public new wndActivation Window
		{
			get {return (wndActivation)base.Window;}
		}

		public bool WasClosed {get;set;}

		#endregion

		#region Outlets

		/// <summary>
		/// Outlets are filled in by the nib loader and are null until the nib has loaded, which is
		/// why some callers check them before use.
		/// </summary>
		[Outlet]
		MonoMac.AppKit.NSView mainView { get; set; }

		[Outlet]
		MonoMac.AppKit.NSView view_step4a { get; set; }

		[Outlet]
		MonoMac.AppKit.NSView view_step4 { get; set; }

		[Outlet]
		MonoMac.AppKit.NSView view_step3 { get; set; }

		[Outlet]
		MonoMac.AppKit.NSView view_step2a { get; set; }

		[Outlet]
		MonoMac.AppKit.NSView view_step2 { get; set; }

		[Outlet]
		MonoMac.AppKit.NSView view_step1 { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField lblLicenseFileActivated { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField lblErrorActivatingLicenseFile { get; set; }

		[Outlet]
		MonoMac.AppKit.NSProgressIndicator progressBar1 { get; set; }

		[Outlet]
		MonoMac.AppKit.NSButton btnBrowseLicenseFile { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField lblLicensePathError { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField txtLicenseFilePath { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField lblKeyActivated { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField lblErrorActivatingKey { get; set; }

		[Outlet]
		MonoMac.AppKit.NSProgressIndicator progressBar { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField txtMessage2_Copy { get; set; }

		[Outlet]
		MonoMac.AppKit.NSButton btnCopyToClipboard { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField txtOfflineActivation_Request { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField richText { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField lblInvalidKey { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField txtActivationKey { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField txtMessage { get; set; }

		[Outlet]
		MonoMac.AppKit.NSButtonCell radio_InstallFile { get; set; }

		[Outlet]
		MonoMac.AppKit.NSButtonCell radio_ActivateOffline { get; set; }

		[Outlet]
		MonoMac.AppKit.NSButtonCell radio_ActivateOnline { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField txtDisabledFeature { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField txtMessage2 { get; set; }

		[Outlet]
		MonoMac.AppKit.NSButton btnCancel { get; set; }

		[Outlet]
		MonoMac.AppKit.NSButton btnNext { get; set; }

		[Outlet]
		MonoMac.AppKit.NSButton btnPrevious { get; set; }
		
		#endregion

		void Initialize ()
		{
		}

		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();
			// Reapplies the stored flag; if the text-field outlet is still null here, the call
			// only records the value.
			ShowDisabledFeatureMessage (showDisabledFeatureWarning);
		}

		public override void WindowDidLoad ()
		{
			try
			{
				base.WindowDidLoad ();
				// Clears any leftover invalid-key message before the first step is shown.
				lblInvalidKey.StringValue = string.Empty;

				try
				{
					// A failure here is swallowed, so later calls through licenseManager fail
					// inside the click and UpdateUI handlers, which log and show the exception.
					licenseManager = LicenseManager2.GetInstance ();
				}
				catch
				{
				}
				
				//
				// only load content when the first NIB/view is loaded
				//
				if(Window == null || view_step1 == null)
					return;
					
				//
				// update the window and content
				//
				updateView ();
		
				//
				// show the disabled feature message
				//
				ShowDisabledFeatureMessage (false);
				
				//
				// update the UI
				//
				UpdateUI ();
				
				//
				// show the disabled feature message
				//
				ShowDisabledFeatureMessage (showDisabledFeatureWarning);				
			}
			catch(Exception ex)
			{
				// Any failure while setting up the first view is shown to the user and logged
				// instead of propagating out of the nib-loading callback.
				MessageBox.Show (ex.Message, "Ops");
				ErrorLogger.createErrorLog (ex);
			}
		}

		public bool? ShowDialog ()
		{
			try
			{
				// The sheet is attached to the main window, so the main window controller must
				// already exist when this is called.
				MainWindowController winMain = MainWindowController.getInstance();
				NSApp.BeginSheet(Window, winMain.Window);    
				
				//
				// run this (window) modally
				//
				int nReturn = NSApp.RunModalForWindow (Window);	
				
				//
				// end the sheet
				//
				NSApp.EndSheet(Window);
				// Ordering the window out after EndSheet removes it from the screen so the same
				// controller can be shown again.
				Window.OrderOut(winMain.Window);
				
				
				// Code 1 comes from a finished activation or a saved offline request; Cancel ends
				// with 0, and both give their booleans here.
				if(nReturn == 1)
					return true;
				else
					return false;
			}
			catch(Exception ex)
			{
				ErrorLogger.createErrorLog (ex);
				MessageBox.Show (ex.Message, "Error");				
				// On exception ShowDialog returns false, the same result as Cancel, after the
				// error is logged and shown.
				return false;
			}
			
		}

		public void ShowDisabledFeatureMessage(bool val=true)
		{
			// The flag is stored first, so the request is kept even when the outlet is not loaded
			// yet.
			showDisabledFeatureWarning = val;
			
			if(txtDisabledFeature != null)
			{
				if(val == true)
					this.txtDisabledFeature.Hidden = false;
				else
					this.txtDisabledFeature.Hidden = true;				
			}
		}
		
		public void Reset ()
		{
			
		}

		public void LicenseActivated ()
		{

			// This callback can arrive off the main thread after VerifyLicenseAsync, so all UI and
			// state changes are marshalled to the main thread.
			BeginInvokeOnMainThread (delegate()
			{
				try
				{				
					this.lblErrorActivatingKey.Hidden = true;
					this.lblKeyActivated.Hidden = false;
					
					this.progressBar.Indeterminate = true;
					this.progressBar.StopAnimation (this);
					this.lblKeyActivated.StringValue = mainFrm.getString ("keyActivated", "The key has been activated");
					
					// The status becomes Online_Activated here rather than in UpdateUI; the next
					// Next click then runs UpdateUI, which ends the modal session with code 1.
					activationStatus = ActivationStatus.Online_Activated;
								
					btnNext.Enabled = true;
					btnPrevious.Enabled = true;
					btnCancel.Enabled = true;
				}
				catch (Exception ex)
				{
					ErrorLogger.createErrorLog (ex);
					MessageBox.Show (ex.Message, "Error");
				}
			});
		}

		public void LicenseNotActivated (string message)
		{
			// Also marshalled to the main thread; activationStatus stays Online_Activating, so
			// Previous (mapped back to Online) is the way to re-enter the key.
			BeginInvokeOnMainThread (delegate()
			{
				try
				{
				
					this.lblErrorActivatingKey.Hidden = false;
					this.lblKeyActivated.Hidden = true;
					
					this.lblErrorActivatingKey.StringValue = message;			
					this.progressBar.Indeterminate = true;
					this.progressBar.StopAnimation (this);
				
					// Next stays disabled because there is no activated state to finish with; only
					// Previous and Cancel are offered.
					btnNext.Enabled = false;
					btnPrevious.Enabled = true;
					btnCancel.Enabled = true;
				}
				catch (Exception ex)
				{
					ErrorLogger.createErrorLog (ex);
					MessageBox.Show (ex.Message, "Error");
				}				
			});			
		}

		//
		// this is where we show the wizard.
		//
		private void UpdateUI ()
		{
			try
			{
				// The button title and enabled state are reset on every call, and the cases below
				// override them only for the steps that need it.
				this.btnNext.Title = "Next";
				this.btnNext.Enabled = true;
					
				// enable or disable the previous button
				if (activationStatus == ActivationStatus.None)
					btnPrevious.Enabled = false;
				else
					btnPrevious.Enabled = true;			
			
				btnCancel.Enabled = true;

				// show the next view
				switch (activationStatus)
				{
				
					// provide the user with activation options
					case ActivationStatus.None:
						// On the first call from WindowDidLoad, this is where view_step1 actually
						// gets added, because updateView() with no argument returns early while
						// currentView is still null.
						updateView (view_step1);
						break;
						
					// activate a single user license online
					case ActivationStatus.Online:

					// activate a single user licence offline	
					case ActivationStatus.Offline:
						// Online and Offline share the key-entry view; only btnNext_Click tells
						// them apart, when it picks the following step.
						updateView (view_step2);
						break;
						
					// activating a license using the activation key	
					case ActivationStatus.Online_Activating:
					{
						this.updateView (view_step2a);
						this.progressBar.Indeterminate = true;
						this.progressBar.StartAnimation (this);
						
						this.btnNext.Title = "Cancel";
						
						this.lblErrorActivatingKey.StringValue = string.Empty;
						this.lblKeyActivated.StringValue = string.Empty;
						
						this.btnNext.Enabled = false;
						this.btnPrevious.Enabled = false;
						this.btnCancel.Enabled = false;
						
						// Passing this registers the controller as the IActivationCallback; all
						// buttons stay disabled until LicenseActivated or LicenseNotActivated
						// re-enables them.
						licenseManager.VerifyLicenseAsync(txtActivationKey.StringValue,this);
						break;
					}
						
					// generate and offline license activation request	
					case ActivationStatus.Offline_Request:
					{
						this.updateView (view_step3);

						string strOfflineActivationRequest = null;
						
						try
						{					
							// A failure to encode leaves the request null and is only logged, so
							// the null check below is the single place the user is told.
							strOfflineActivationRequest = licenseManager.EncodeRequest (txtActivationKey.StringValue);
						}
						catch (Exception ex)
						{
							ErrorLogger.createErrorLog (ex);							
						}

						this.btnNext.Title = "Cancel";
					
						if(strOfflineActivationRequest == null)
						{
							MessageBox.Show ("Could not generate the activation request");
							// Dropping back to Offline means the next Next click validates the key
							// again and retries the request.
							this.activationStatus = ActivationStatus.Offline;
						}
						else
							txtOfflineActivation_Request.StringValue = strOfflineActivationRequest;
						break;
					}
					
					// activation finished
					case ActivationStatus.Online_Activated:
					case ActivationStatus.InstallLicenseFile_Activated:
						// Reached when Next is clicked after a successful activation; code 1 makes
						// ShowDialog return true.
						NSApp.StopModalWithCode (1);
						break;
						
					// install license file	
					case ActivationStatus.InstallLicenseFile:
						this.lblLicensePathError.StringValue = string.Empty;
						updateView (view_step4);
						break;
						
					// activating the license file	
					case ActivationStatus.InstallLicenseFile_Activating:
					{
						this.updateView (view_step4a);
						
						this.lblErrorActivatingLicenseFile.StringValue = string.Empty;
						this.lblLicenseFileActivated.StringValue = string.Empty;
						this.lblErrorActivatingLicenseFile.StringValue = string.Empty;
						this.lblErrorActivatingLicenseFile.Hidden = true;
						
						this.btnNext.Title = "Cancel";
						
						this.lblErrorActivatingKey.StringValue = string.Empty;
						this.lblKeyActivated.StringValue = string.Empty;
						
						this.btnNext.Enabled = false;
						this.btnPrevious.Enabled = false;
						this.btnCancel.Enabled = false;
						

						try
						{
							// File activation runs synchronously on the UI thread, so the view and
							// cleared labels above are set before a slow or failing activation.
							licenseManager.ActivateFromFile(txtLicenseFilePath.StringValue);
							activationStatus = ActivationStatus.InstallLicenseFile_Activated;
							
							this.lblLicenseFileActivated.StringValue = "The key has been activated";
							this.lblLicenseFileActivated.Hidden = false;
							this.btnNext.Enabled = true;
						}
						catch (Exception ex)
						{
							// The exception message is put into the label so the user sees the
							// reason; Next stays disabled, leaving Previous to choose another
							// file.
							this.lblErrorActivatingLicenseFile.StringValue = "Could not activate the license." + Environment.NewLine + "REASON: " + ex.Message;
							this.lblErrorActivatingLicenseFile.Hidden = false;
						}
						finally
						{						
							// Runs on both success and failure, so the user can always go back or
							// cancel after an attempt.
							this.btnPrevious.Enabled = true;
							this.btnCancel.Enabled = true;
						}

						break;
					}					
				}
			}
			catch(Exception ex)
			{
				ErrorLogger.createErrorLog (ex);
				MessageBox.Show (ex.Message, "Ops");
			}
		}

		private void updateView(MonoMac.AppKit.NSView view=null)
		{
			try
			{
				// Asking for the view already shown does nothing. Example: the first call passes
				// null while currentView is null, so it returns here before the default below is
				// applied.
				if(view == currentView)
					return;
				
				if(view == null)
					view = view_step1;

				// The old view is kept in a local so currentView is already updated before the
				// animated replace runs.
				MonoMac.AppKit.NSView currentSubviewTmp = currentView;
				currentView = view;
		
				System.Drawing.RectangleF rect = newFrameForNewContentView(view);
				MonoMac.AppKit.NSAnimationContext.BeginGrouping ();
				// All subview changes inside this grouping animate over half a second.
				MonoMac.AppKit.NSAnimationContext.CurrentContext.Duration = 0.5;
				
				if(currentSubviewTmp != null)
				{
					((MonoMac.AppKit.NSView)this.mainView.Animator).ReplaceSubviewWith (currentSubviewTmp,view);
					System.Drawing.RectangleF winRect = ((MonoMac.AppKit.NSWindow)Window.Animator).Frame;
				}
				else
				{
					((MonoMac.AppKit.NSView)this.mainView.Animator).AddSubview (view);
				}
				
				MonoMac.AppKit.NSAnimationContext.EndGrouping ();
			}
			catch(Exception ex)
			{
				ErrorLogger.createErrorLog (ex);
				MessageBox.Show (ex.Message, "Ops");
			}
		}

		/// <summary>
		/// Returns the window's current frame, or RectangleF.Empty after logging if reading the
		/// window fails.
		/// </summary>
		private System.Drawing.RectangleF newFrameForNewContentView(MonoMac.AppKit.NSView view)
		{
			System.Drawing.RectangleF rectNewFrame;
		
			try
			{
				// get the size of the new view and its dimensions
				System.Drawing.RectangleF rectNewView = view.Frame;
				System.Drawing.RectangleF winRect = Window.Frame;
			
				System.Drawing.SizeF szDifference = rectNewView.Size;
				System.Drawing.SizeF newWindowSize = winRect.Size;
			
				// get the current window size and set the new size
				System.Drawing.RectangleF rectNewWindow = Window.Frame;
				rectNewWindow.Size = szDifference;
				
				rectNewFrame = Window.Frame;
			}
			catch(Exception ex)
			{
				MessageBox.Show (ex.Message, "Ops");
				ErrorLogger.createErrorLog (ex);
				rectNewFrame = System.Drawing.RectangleF.Empty;
			}
			
	        // return the new frame object    
			return rectNewFrame;
		}
		
		#region Actions
		[Action ("btnNext_Click:")]
		void btnNext_Click (NSObject sender)
		{
			try
			{		
				// select an activation method
				if(this.activationStatus == ActivationStatus.None)
				{
					// If no radio cell is on, the status stays None and UpdateUI simply reshows
					// the method choice.
					if(this.radio_ActivateOnline.State == MonoMac.AppKit.NSCellStateValue.On)
						activationStatus = ActivationStatus.Online;
					else if(this.radio_ActivateOffline.State == MonoMac.AppKit.NSCellStateValue.On)
						activationStatus = ActivationStatus.Offline;
					else if(this.radio_InstallFile.State == MonoMac.AppKit.NSCellStateValue.On)
					{
						this.lblLicensePathError.StringValue = string.Empty;
						activationStatus = ActivationStatus.InstallLicenseFile;
					}
				}
				// enter license key	
				else if(activationStatus == ActivationStatus.Online || activationStatus == ActivationStatus.Offline)
				{
					// An invalid format leaves the status unchanged, so the UpdateUI call below
					// keeps the key-entry view and the message stays visible.
					if(!licenseManager.IsValidKeyFormat(this.txtActivationKey.StringValue))
					{
						this.lblInvalidKey.StringValue = mainFrm.getString ("invalidLicenseKeyPleaseRe", "The entered key is not valid. Please re-enter the key you've bought and try again.");
					}
					else
					{
						if(activationStatus == ActivationStatus.Offline)
							activationStatus = ActivationStatus.Offline_Request;
						else
							activationStatus = ActivationStatus.Online_Activating;
					}
				}
				// save an offline activation request	
				else if(activationStatus == ActivationStatus.Offline_Request)
				{
					// The request text has already been shown for copying; finishing here ends the
					// modal session with code 1, so ShowDialog returns true.
					NSApp.StopModalWithCode (1);
				}
				else if(activationStatus == ActivationStatus.InstallLicenseFile)
				{
					
					// Only existence is checked here; the actual validation happens in
					// ActivateFromFile when UpdateUI runs the Activating step.
					if(System.IO.File.Exists (this.txtLicenseFilePath.StringValue))
						activationStatus = ActivationStatus.InstallLicenseFile_Activating;
					else
					{
						this.lblLicensePathError.StringValue = mainFrm.getString ("pleaseEnterAValidLicens", "Please enter a valid license file path.");
						// Returning skips UpdateUI, which would otherwise clear
						// lblLicensePathError in the InstallLicenseFile case and hide this
						// message.
						return;
					}
				}
				
				// do last min UI changes before the next view is opened
				UpdateUI ();
			}
			catch(Exception ex)
			{
				ErrorLogger.createErrorLog (ex);
				MessageBox.Show (ex.Message, "Ops");
			}
		}
	
		[Action ("btnPrev_Click:")]
		void btnPrev_Click (NSObject sender)
		{
			try
			{		
				// back to the activation method selection
				if(this.activationStatus == ActivationStatus.Offline || 
				   this.activationStatus == ActivationStatus.Online || 
				   this.activationStatus == ActivationStatus.InstallLicenseFile)
				{
					// Each method step goes back to the method choice; None itself has no earlier
					// step and is left unchanged.
					activationStatus = ActivationStatus.None;
				}
				// back to entering the license key	
				else if(activationStatus == ActivationStatus.Offline_Request)
				{
					this.activationStatus = ActivationStatus.Offline;
				}
				else if(activationStatus == ActivationStatus.Online_Activating)
				{
					this.activationStatus = ActivationStatus.Online;
				}
				else if(activationStatus == ActivationStatus.Online_Activated)
				{
					// After a successful online activation, Previous returns to key entry rather
					// than to the method choice.
					this.activationStatus = ActivationStatus.Online;
				}
				else if(activationStatus == ActivationStatus.InstallLicenseFile_Activating || 
				   activationStatus == ActivationStatus.InstallLicenseFile_Activated)
				{
					this.activationStatus = ActivationStatus.InstallLicenseFile;
				}
				// do last min UI changes before the next view is opened
				UpdateUI ();
			}
			catch(Exception ex)
			{
				ErrorLogger.createErrorLog (ex);
				MessageBox.Show (ex.Message, "Ops");				
			}
		}
		
		[Action ("btnCancel_Click:")]
		void btnCancel_Click (NSObject sender)
		{
			// Code 0 makes ShowDialog return false.
			NSApp.StopModalWithCode(0);
		}

		[Action ("btnDonate_Click:")]
		void btnDonate_Click (NSObject sender)
		{
			System.Diagnostics.Process.Start ("https://donate.example/");
		}

		[Action ("btnBrowseLicenseFile_Click:")]
		void btnBrowseLicenseFile_Click (NSObject sender)
		{
			MonoMac.AppKit.NSOpenPanel openPanel = new MonoMac.AppKit.NSOpenPanel ();
			// The panel is released by AppKit when closed, so nothing holds it after RunModal
			// returns.
			openPanel.ReleasedWhenClosed = true;
			openPanel.Prompt = "Open";
			// Only files with the lic extension can be chosen in the panel.
			openPanel.AllowedFileTypes = new string[] { "lic" };

			int result = openPanel.RunModal ();
			// RunModal returns 1 when the user confirms with the OK button; cancelling leaves the
			// path field unchanged.
			if(result == 1)
			{
				string path = openPanel.Url.Path;
				this.txtLicenseFilePath.StringValue = path;
				this.lblLicensePathError.StringValue = string.Empty;
			}
		}

		[Action ("btnCopyToClipboard_Click:")]
		void btnCopyToClipboard_Click (NSObject sender)
		{
			try
			{
				MonoMac.AppKit.NSPasteboard pasteboard = MonoMac.AppKit.NSPasteboard.GeneralPasteboard;
				// Clearing the contents first makes the request string the pasteboard's only
				// contents; any failure is ignored, so copying gives no feedback.
				pasteboard.ClearContents ();
				pasteboard.SetStringForType (this.txtOfflineActivation_Request.StringValue, (string)MonoMac.AppKit.NSPasteboard.NSStringType);
			}
			catch (Exception)
			{
			}
		}
		#endregion

		/// <summary>
		/// Disposes each outlet's managed wrapper and nulls the property; the null checks make
		/// repeated calls harmless.
		/// </summary>
		void ReleaseDesignerOutlets ()
		{
			if (mainView != null) {
				mainView.Dispose ();
				mainView = null;
			}

			if (view_step4a != null) {
				view_step4a.Dispose ();
				view_step4a = null;
			}

			if (view_step4 != null) {
				view_step4.Dispose ();
				view_step4 = null;
			}

			if (view_step3 != null) {
				view_step3.Dispose ();
				view_step3 = null;
			}

			if (view_step2a != null) {
				view_step2a.Dispose ();
				view_step2a = null;
			}

			if (view_step2 != null) {
				view_step2.Dispose ();
				view_step2 = null;
			}

			if (view_step1 != null) {
				view_step1.Dispose ();
				view_step1 = null;
			}

			if (lblLicenseFileActivated != null) {
				lblLicenseFileActivated.Dispose ();
				lblLicenseFileActivated = null;
			}

			if (lblErrorActivatingLicenseFile != null) {
				lblErrorActivatingLicenseFile.Dispose ();
				lblErrorActivatingLicenseFile = null;
			}

			if (progressBar1 != null) {
				progressBar1.Dispose ();
				progressBar1 = null;
			}

			if (btnBrowseLicenseFile != null) {
				btnBrowseLicenseFile.Dispose ();
				btnBrowseLicenseFile = null;
			}

			if (lblLicensePathError != null) {
				lblLicensePathError.Dispose ();
				lblLicensePathError = null;
			}

			if (txtLicenseFilePath != null) {
				txtLicenseFilePath.Dispose ();
				txtLicenseFilePath = null;
			}

			if (lblKeyActivated != null) {
				lblKeyActivated.Dispose ();
				lblKeyActivated = null;
			}

			if (lblErrorActivatingKey != null) {
				lblErrorActivatingKey.Dispose ();
				lblErrorActivatingKey = null;
			}

			if (progressBar != null) {
				progressBar.Dispose ();
				progressBar = null;
			}

			if (txtMessage2_Copy != null) {
				txtMessage2_Copy.Dispose ();
				txtMessage2_Copy = null;
			}

			if (btnCopyToClipboard != null) {
				btnCopyToClipboard.Dispose ();
				btnCopyToClipboard = null;
			}

			if (txtOfflineActivation_Request != null) {
				txtOfflineActivation_Request.Dispose ();
				txtOfflineActivation_Request = null;
			}

			if (richText != null) {
				richText.Dispose ();
				richText = null;
			}

			if (lblInvalidKey != null) {
				lblInvalidKey.Dispose ();
				lblInvalidKey = null;
			}

			if (txtActivationKey != null) {
				txtActivationKey.Dispose ();
				txtActivationKey = null;
			}

			if (txtMessage != null) {
				txtMessage.Dispose ();
				txtMessage = null;
			}

			if (radio_InstallFile != null) {
				radio_InstallFile.Dispose ();
				radio_InstallFile = null;
			}

			if (radio_ActivateOffline != null) {
				radio_ActivateOffline.Dispose ();
				radio_ActivateOffline = null;
			}

			if (radio_ActivateOnline != null) {
				radio_ActivateOnline.Dispose ();
				radio_ActivateOnline = null;
			}

			if (txtDisabledFeature != null) {
				txtDisabledFeature.Dispose ();
				txtDisabledFeature = null;
			}

			if (txtMessage2 != null) {
				txtMessage2.Dispose ();
				txtMessage2 = null;
			}

			if (btnCancel != null) {
				btnCancel.Dispose ();
				btnCancel = null;
			}

			if (btnNext != null) {
				btnNext.Dispose ();
				btnNext = null;
			}

			if (btnPrevious != null) {
				btnPrevious.Dispose ();
				btnPrevious = null;
			}
		}
	}
}
