/*
 * Runs a modal search window whose toolbar swaps between three criteria panes, for players, staff
 * and clubs, and turns the criteria into a filtered list shown in a new result tab. The toolbar
 * action switchView keeps currentViewTag up to date, and btnSearch_Click reads it to pick one of
 * the three filter methods. Each filter method starts from a full DataLoader list and narrows it
 * with a chain of List.FindAll calls, each gated by whether its control holds a real range or
 * selection. It then applies the long attribute range filters and asks for confirmation when 3000
 * or more records remain. Only after that does it hand the list to MainWindowController. The
 * cancel, search, close and window-closing paths all stop the application's modal session.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ZalsaTia;
using ZalsaTia.GameObjects;
using FMRTE_MacOS;
using MonoMac.AppKit;
using MonoMac.Foundation;
using System.IO;
using ZalsaTia.Scouting;


namespace galmeTo
{
	/// <summary>
	/// The Register attribute publishes this class to the Objective-C runtime under this name, so
	/// the nib can create it and connect its outlets and actions.
	/// </summary>
	[Register("Window_SearchController")]
	public class Window_SearchController : NSWindowController
	{
		/// <summary>
		/// Cached shared application object. It is used only to end the modal session that this
		/// window runs in.
		/// </summary>
		NSApplication NSApp = NSApplication.SharedApplication;

		#region CTOrs
		/// <summary>
		/// Called when the native side already owns an instance, for example one created while
		/// loading the nib; it only wraps the existing handle.
		/// </summary>
		public Window_SearchController (IntPtr handle) : base (handle)
		{

		}

		/// <summary>
		/// Creates the controller from managed code and loads the nib named "Window_Search", which
		/// connects the outlets declared below.
		/// </summary>
		internal Window_SearchController () : base ("Window_Search")
		{

		}
		#endregion

		/// <summary>
		/// Tag of the criteria view currently in the window: 0 players, 1 staff, 2 clubs, matching
		/// viewForTag. It starts at 0 because AwakeFromNib installs playersView first. switchView
		/// changes it only after a valid view is found, and btnSearch_Click reads it to choose a
		/// filter.
		/// </summary>
		int currentViewTag;

		#region Outlets

		/// <summary>
		/// Each toolbar item's Tag, set in the nib, is the number that switchView passes to
		/// viewForTag. AwakeFromNib sets their icons.
		/// </summary>
		[Outlet]
		NSToolbarItem toolbarItem_Clubs { get; set; }

		[Outlet]
		NSToolbarItem toolbarItem_StaffMembers { get; set; }

		[Outlet]
		NSToolbarItem toolbarItem_Players { get; set; }
		#endregion

		#region Staff Outlets
		/// <summary>
		/// Source of every staff criterion, including the many low/high attribute pairs read by
		/// StaffAttributesFilter.
		/// </summary>
		[Outlet]
		Search_StaffGeneralController StaffGeneral { get; set; }
		#endregion

		#region Club Outlets
		/// <summary>
		/// Source of every club criterion read by threadFilterClubs_DoWork.
		/// </summary>
		[Outlet]
		Search_ClubController ClubGeneral { get; set; }
		#endregion

		#region Outlets - Player - Attributes, Positions, Personality, Mental
		/// <summary>
		/// Content view for tag 2.
		/// </summary>
		[Outlet]
		NSView clubsView { get; set; }

		/// <summary>
		/// Content view for tag 1. NSTabView is an NSView, so viewForTag can return it like the
		/// other two panes.
		/// </summary>
		[Outlet]
		NSTabView staffView { get; set; }

		/// <summary>
		/// Supplies the contract, value, wage, clause, transfer status and team status criteria for
		/// the player search.
		/// </summary>
		[Outlet]
		Search_ContractController PlayerContract { get; set; }

		/// <summary>
		/// Supplies a low and high control for every player attribute that PlayerAttributesFilter
		/// checks.
		/// </summary>
		[Outlet]
		Search_PlayerAttributesController PlayerAttributes { get; set; }

		/// <summary>
		/// Supplies a rating per position plus the AtLeast flag that chooses between a minimum
		/// match and an exact match.
		/// </summary>
		[Outlet]
		User_PlayerPositionsController PlayerPositions { get; set; }

		/// <summary>
		/// Supplies name, age, nation, reputation, ability, division and rating criteria.
		/// threadFilterPlayer_DoWork stops early when this outlet is null.
		/// </summary>
		[Outlet]
		Search_PlayerGeneralController PlayerGeneral { get; set; }

		/// <summary>
		/// Content view for tag 0. It is the first pane shown when the window opens.
		/// </summary>
		[Outlet]
		NSView playersView { get; set; }
		#endregion

		#region Views

		/// <summary>
		/// Calculates and creates the proper frame for the new content view.
		/// </summary>
		/// <returns>The new frame for the new content view.</returns>
		/// <param name="view">New Content view to be set.</param>
		RectangleF newFrameForNewContentView(NSView view)
		{
			// Computes a new window frame that fits the view and keeps the window's top edge in
			// place. Cocoa frames grow upward from a bottom-left origin, so only Y moves, while X
			// stays unchanged.
			try
			{
				// FrameRectFor treats the view's frame as a content rectangle and returns the
				// larger window frame that holds it, including the title bar.
				RectangleF viewFrame = Window.FrameRectFor(view.Frame);
				RectangleF frame_ = Window.Frame;

				SizeF newSizeForWindowContent = viewFrame.Size;
				// Current outer size of the window. Subtracting it from the new height below gives
				// the amount the window grows.
				SizeF size_Current = (SizeF)frame_.Size;

				RectangleF newFrameForWindow = Window.Frame;
				newFrameForWindow.Size = newSizeForWindowContent;
				// Example: the window is at Y 400 with height 300 and the new height is 500. Y
				// becomes 400 - 200 = 200, so the top stays at 700.
				newFrameForWindow.Y -= (float)(newSizeForWindowContent.Height - size_Current.Height);
				return newFrameForWindow;
			}
			catch (Exception e)
			{
				// On failure the error is shown and logged, and switchView receives an empty
				// rectangle as the target frame.
				MessageBox.Show(e.Message, "Force the user to relaunch the Aplication.");
				ErrorLogger.createErrorLog(e);
				return RectangleF.Empty;
			}
		}

		/// <summary>
		/// Returns the view for specific tag.
		/// </summary>
		/// <returns>The view or null for for tag.</returns>
		/// <param name="tag">Tag.</param>
		NSView viewForTag(int tag)
		{
			// Stays null for any tag other than 0, 1 or 2. switchView takes null to mean "do not
			// switch".
			NSView view = null;

			try
			{
				switch (tag)
				{
					case 0:
						view = playersView;
						break;
					case 1:
						view = staffView;
						break;
					case 2:
						view = clubsView;
						break;
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message, "Force the user to relaunch the Aplication.");
				ErrorLogger.createErrorLog(e);
			}

			return view;
		}
		#endregion

		/// <summary>
		/// Runs once the nib has connected the outlets. It returns early if the window or the
		/// players pane is missing, and in that case no icons or close handler are set up.
		/// </summary>
		public override void AwakeFromNib()
		{
			try
			{
				if (Window == null || playersView == null)
					return;

				// The window is sized to the players pane before the pane is added. This keeps the
				// first pane in step with currentViewTag 0, so the first switchView finds it as
				// the subview to replace.
				Window.SetContentSize(playersView.Frame.Size);
				Window.ContentView.AddSubview(playersView);
				// Turning on layer backing for the content view lets the animated subview swap in
				// switchView draw through Core Animation.
				Window.ContentView.WantsLayer = true;

				// Icons are loaded from Resources/Images/Icons inside the application bundle's
				// resource path.
				string resourcePath = Path.Combine(NSBundle.MainBundle.ResourcePath, "Resources", "Images", "Icons");
				NSImage img_Clubs = new NSImage(Path.Combine(resourcePath, "clubs.png"));
				NSImage img_Staff = new NSImage(Path.Combine(resourcePath, "staffMember.png"));
				NSImage img_Players = new NSImage(Path.Combine(resourcePath, "playersmini.png"));

				// If any toolbar item outlet is not connected, this assignment throws, and the
				// catch below shows and logs the error.
				this.toolbarItem_Players.Image = img_Players;
				this.toolbarItem_StaffMembers.Image = img_Staff;
				this.toolbarItem_Clubs.Image = img_Clubs;

				// Closing the window by any route, including its close button, ends the modal
				// loop. Without this handler, the run loop would stay modal after the window
				// disappears.
				Window.WillClose += (sender, e) =>
				{
					NSApp.StopModal();
				};
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message, "Force the user to relaunch the Aplication.");
				ErrorLogger.createErrorLog(e);
			}
		}

		/// <summary>
		/// This method is fired from XCode.
		/// It is connected to each of the toolbar items.
		/// It handles the transition between the views responsible for creating search criteria.
		/// player view, staff view, and club view.
		/// </summary>
		/// <param name="sender">Toolbar Item are NSToolbarItems.</param>
		[Action("switchView:")]
		void switchView(NSObject sender)
		{
			// Action for all three toolbar items. It swaps the content subview and resizes the
			// window in one animation.
			try
			{
				// Senders that are not toolbar items are ignored.
				if (sender is NSToolbarItem)
				{
					NSView newView;

					int wantedTag = ((NSToolbarItem)sender).Tag;
					// An unknown tag returns before currentViewTag is touched, so the window and
					// the search target stay as they were.
					newView = viewForTag(wantedTag);
					if (newView == null)
						return;

					// The old view must be looked up before currentViewTag is overwritten.
					// Reversing the two lines would look up the new view twice and leave the old
					// pane in the window.
					NSView currentView = viewForTag(currentViewTag);
					currentViewTag = wantedTag;
					// The target frame comes from the incoming view, so the window takes on that
					// pane's size.
					RectangleF newFrameForWindow = this.newFrameForNewContentView(newView);

					// Grouping puts the subview replacement and the frame change, both made
					// through Animator proxies, into one 0.5-second animation so they run
					// together.
					NSAnimationContext.BeginGrouping();
					NSAnimationContext.CurrentContext.Duration = 0.5;
					((NSView)Window.ContentView.Animator).ReplaceSubviewWith(currentView, newView);
					((NSWindow)Window.Animator).SetFrame(newFrameForWindow, true);
					NSAnimationContext.EndGrouping();
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message, "Force the user to relaunch the Aplication.");
				ErrorLogger.createErrorLog(e);
			}
		}

		/// <summary>
		/// Closes the window and then ends the modal session, so a programmatic Close also releases
		/// the run loop.
		/// </summary>
		public override void Close()
		{
			base.Close();
			NSApp.StopModal();
		}

		/// <summary>
		/// Ends the modal session first, then closes through PerformClose. PerformClose follows the
		/// window's normal close path, so the WillClose handler from AwakeFromNib also runs.
		/// </summary>
		[Action("btnCancel_Click:")]
		void btnCancel_Click(NSObject sender)
		{
			try
			{
				NSApp.StopModal();
				Window.PerformClose(this);
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message, "Force the user to relaunch the Aplication.");
				ErrorLogger.createErrorLog(e);
			}
		}

		/// <summary>
		/// Runs the filter for the visible pane directly inside the button action, so the window
		/// waits until the whole filter pass, and any confirmation dialog, has finished. A tag
		/// outside 0–2 runs no search.
		/// </summary>
		[Action("btnSearch_Click:")]
		void btnSearch_Click(NSObject sender)
		{
			if (currentViewTag == 0)	//Player
				this.threadFilterPlayer_DoWork();
			else if (currentViewTag == 1)
				this.threadFilterStaff_DoWork();
			else if (currentViewTag == 2)
				this.threadFilterClubs_DoWork();
			// Ends the modal session with response code 0 and closes the window. This happens
			// whether or not a result tab was added.
			NSApp.StopModalWithCode(0);
			Window.PerformClose(this);
		}

		/// <summary>
		/// If the number of results is grater than 3000 it will ask for moment for confirmation.
		/// </summary>
		bool UserConfirmedResults(int count)
		{
			// Counts below 3000 pass without a prompt. For example, 2999 returns true at once,
			// while 3000 opens the dialog.
			if (count < 3000)
				return true;
			else
			{
				var m = MessageBox.ShowDialog("Users Query Results is: " + count + "! " + Environment.NewLine
											+ "Do you want to continue?" + Environment.NewLine + Environment.NewLine
											+ "If you choose yes, processing results will take time. "
											+ "This will only affect the display of results. "
											+ "Saving the game will still function as normal.",
											"Search Results", "Sane Results!");

				// Only a return of 1000 counts as confirmation; AppKit reports the first button of
				// an alert as 1000. Any other answer drops the results.
				if (m == 1000)
					return true;
				else
					return false;
			}
		}

		/// <summary>
		/// Returns if a player is a WonderKid or not.
		/// Test if wonderkid is valid for the wonderkid checkbox.
		/// </summary>
		/// <returns><c>true</c>, is a WonderKid, <c>false</c> otherwise.</returns>
		/// <param name="p">Player.</param>
		private bool isWonderKid(Player p)
		{
			// A player is a wonderkid only when all three limits hold: age at most 20, CA at least
			// 145, and current reputation at least 6800. For example, age 20, CA 150 and
			// reputation 7000 gives true; the same player at age 21 gives false.
			int CA = p.CA;
			int CR = p.CurrentReputation;
			int age = p.Age;

			if (age <= 20 && CA >= 145 && CR >= 6800)
				return true;
			return false;
		}

		/// <summary>
		/// Narrows the player list one criterion at a time in a fixed order: general fields,
		/// positions, division, contract, attributes, then ratings. All criteria must hold
		/// together. Each FindAll builds a new list, so DataLoader.Players itself is never changed.
		/// Any exception ends the search with a message and a log entry, and no tab is added.
		/// </summary>
		private void threadFilterPlayer_DoWork()
		{
			try
			{
				// Without the general pane there is nothing to search. The method returns before
				// any filtering, and btnSearch_Click still closes the window.
				if (PlayerGeneral == null)
				{
					return;
				}

				// result starts as the shared list. It is replaced by a new list at the first
				// FindAll that runs, and the reputation filters further down always run.
				List<Player> result = DataLoader.Players;

				if (PlayerGeneral.Wonderkid)
				{
					// Compares each player's isWonderKid result with true, so only wonderkids are
					// kept.
					result = result.FindAll(pl =>
					{
						bool isWonderKid = true;
						return this.isWonderKid(pl) == isWonderKid;
					});
				}
				if (!string.IsNullOrEmpty(PlayerGeneral.Name))
				{

					// The typed name is matched against each player's SearchableNames by
					// SearchController.CompararStingsRegex.
					result = result.FindAll(pl => SearchController.CompararStingsRegex(pl.SearchableNames, PlayerGeneral.Name));
				}
				// The age range is skipped only when both bounds are 0; otherwise it is applied
				// inclusively. For example, 18 and 18 keeps only players aged exactly 18.
				if (PlayerGeneral.AgeLow.Int32Value != PlayerGeneral.AgeHigh.Int32Value || PlayerGeneral.AgeHigh.Int32Value != 0)
				{
					result = result.FindAll(pl => pl.Age >= PlayerGeneral.AgeLow.Int32Value && pl.Age <= PlayerGeneral.AgeHigh.Int32Value);
				}

				// With InculdeOtherNationalities set, a player matches when any entry in
				// NationalitiesList has the chosen nation's ID. Otherwise only the primary Nation
				// is compared.
				if (PlayerGeneral.SelectedNation != null)
				{
					var nationN = PlayerGeneral.SelectedNation;
					if(nationN != null)
					{
						if(PlayerGeneral.InculdeOtherNationalities)
						{
							result = result.FindAll(pl => pl.NationalitiesList.Exists(nat => nat != null && nat.ID == nationN.ID));
						}
						else
						{
							result = result.FindAll(pl => pl.Nation != null && pl.Nation.ID == nationN.ID);
						}
					}
				}
				// Two passes must both succeed: the primary nation must hold an agreement whose ID
				// is 1, and at least one entry in NationalitiesList must hold one too.
				if (PlayerGeneral.EUNational)
				{
					result = result.FindAll(pl => pl.Nation.Agreements != null && pl.Nation.Agreements.Find(agr => agr.Agreement.ID == 1) != null);
					result = result.FindAll(pl => pl.NationalitiesList.Find(nat => nat.Agreements != null && nat.Agreements.Find(agr => agr.Agreement.ID == 1) != null) != null);
				}
				// Keeps only players whose IsRegen flag is set.
				if (PlayerGeneral.Regen)
				{
					result = result.FindAll(pl => pl.IsRegen);
				}
				// Caps and goals use the same rule as age: skipped when both bounds are 0,
				// otherwise inclusive.
				if (PlayerGeneral.IntCapsLow.Int32Value != PlayerGeneral.IntCapsHigh.Int32Value || PlayerGeneral.IntCapsHigh.Int32Value != 0)
				{
					result = result.FindAll(pl => pl.IntCaps >= PlayerGeneral.IntCapsLow.Int32Value && pl.IntCaps <= PlayerGeneral.IntCapsHigh.Int32Value);
				}
				if (PlayerGeneral.IntGoalsLow.Int32Value != PlayerGeneral.IntGoalsHigh.Int32Value || PlayerGeneral.IntGoalsHigh.Int32Value != 0)
				{
					result = result.FindAll(pl => pl.IntGoals >= PlayerGeneral.IntGoalsLow.Int32Value && pl.IntGoals <= PlayerGeneral.IntGoalsHigh.Int32Value);
				}
				// The reputation, CA, PA and ability-difference ranges have no skip condition.
				// Every player must fall inside all of them, whatever values the controls hold.
				result = result.FindAll(pl => pl.HomeReputation >= PlayerGeneral.RepHomeLow.Int32Value && pl.HomeReputation <= PlayerGeneral.RepHomeHigh.Int32Value);
				result = result.FindAll(pl => pl.CurrentReputation >= PlayerGeneral.RepCurrentLow.Int32Value && pl.CurrentReputation <= PlayerGeneral.RepCurrentHigh.Int32Value);
				result = result.FindAll(pl => pl.WorldReputation >= PlayerGeneral.RepWorldLow.Int32Value && pl.WorldReputation <= PlayerGeneral.RepWorldHigh.Int32Value);

				result = result.FindAll(pl => pl.CA >= PlayerGeneral.CALow.Int32Value && pl.CA <= PlayerGeneral.CAHigh.Int32Value);
				result = result.FindAll(pl => pl.PA >= PlayerGeneral.PALow.Int32Value && pl.PA <= PlayerGeneral.PAHigh.Int32Value);
				// The difference is PA minus CA. For example, PA 170 and CA 140 give 30, and the
				// player is kept only if 30 lies between the low and high controls.
				result = result.FindAll(pl => pl.PA - pl.CA >= PlayerGeneral.AbilityDiffLow.Int32Value && pl.PA - pl.CA <= PlayerGeneral.AbilityDiffHigh.Int32Value);

				// Each position is checked only when its value is above 0, and every position that
				// is set must hold. With AtLeast a player needs at least that rating; without it
				// the rating must be exactly equal. For example, with DC set to 15 and AtLeast, a
				// DefenderCentral of 18 passes; without AtLeast only 15 passes.
				if (PlayerPositions.GetPositionValue(EnumPlayerPositions.FS) > 0)
				{
					if (PlayerPositions.AtLeast)
						result = result.FindAll(pl => pl.Positions.AttackerCentral >= PlayerPositions.GetPositionValue(EnumPlayerPositions.FS));
					else
						result = result.FindAll(pl => pl.Positions.AttackerCentral == PlayerPositions.GetPositionValue(EnumPlayerPositions.FS));
				}
				if (PlayerPositions.GetPositionValue(EnumPlayerPositions.AMC) > 0)
				{
					if (PlayerPositions.AtLeast)
						result = result.FindAll(pl => pl.Positions.AttackingMidCentral >= PlayerPositions.GetPositionValue(EnumPlayerPositions.AMC));
					else
						result = result.FindAll(pl => pl.Positions.AttackingMidCentral == PlayerPositions.GetPositionValue(EnumPlayerPositions.AMC));
				}
				if (PlayerPositions.GetPositionValue(EnumPlayerPositions.AML) > 0)
				{
					if (PlayerPositions.AtLeast)
						result = result.FindAll(pl => pl.Positions.AttackingMidLeft >= PlayerPositions.GetPositionValue(EnumPlayerPositions.AML));
					else
						result = result.FindAll(pl => pl.Positions.AttackingMidLeft == PlayerPositions.GetPositionValue(EnumPlayerPositions.AML));
				}
				if (PlayerPositions.GetPositionValue(EnumPlayerPositions.AMR) > 0)
				{
					if (PlayerPositions.AtLeast)
						result = result.FindAll(pl => pl.Positions.AttackingMidRight >= PlayerPositions.GetPositionValue(EnumPlayerPositions.AMR));
					else
						result = result.FindAll(pl => pl.Positions.AttackingMidRight == PlayerPositions.GetPositionValue(EnumPlayerPositions.AMR));
				}
				if (PlayerPositions.GetPositionValue(EnumPlayerPositions.MC) > 0)
				{
					if (PlayerPositions.AtLeast)
						result = result.FindAll(pl => pl.Positions.MidfielderCentral >= PlayerPositions.GetPositionValue(EnumPlayerPositions.MC));
					else
						result = result.FindAll(pl => pl.Positions.MidfielderCentral == PlayerPositions.GetPositionValue(EnumPlayerPositions.MC));
				}
				if (PlayerPositions.GetPositionValue(EnumPlayerPositions.ML) > 0)
				{
					if (PlayerPositions.AtLeast)
						result = result.FindAll(pl => pl.Positions.MidfielderLeft >= PlayerPositions.GetPositionValue(EnumPlayerPositions.ML));
					else
						result = result.FindAll(pl => pl.Positions.MidfielderLeft == PlayerPositions.GetPositionValue(EnumPlayerPositions.ML));
				}
				if (PlayerPositions.GetPositionValue(EnumPlayerPositions.MR) > 0)
				{
					if (PlayerPositions.AtLeast)
						result = result.FindAll(pl => pl.Positions.MidfielderRight >= PlayerPositions.GetPositionValue(EnumPlayerPositions.MR));
					else
						result = result.FindAll(pl => pl.Positions.MidfielderRight == PlayerPositions.GetPositionValue(EnumPlayerPositions.MR));
				}
				if (PlayerPositions.GetPositionValue(EnumPlayerPositions.DMC) > 0)
				{
					if (PlayerPositions.AtLeast)
						result = result.FindAll(pl => pl.Positions.DefensiveMidfielder >= PlayerPositions.GetPositionValue(EnumPlayerPositions.DMC));
					else
						result = result.FindAll(pl => pl.Positions.DefensiveMidfielder == PlayerPositions.GetPositionValue(EnumPlayerPositions.DMC));
				}
				if (PlayerPositions.GetPositionValue(EnumPlayerPositions.WBL) > 0)
				{
					if (PlayerPositions.AtLeast)
						result = result.FindAll(pl => pl.Positions.WingBackLeft >= PlayerPositions.GetPositionValue(EnumPlayerPositions.WBL));
					else
						result = result.FindAll(pl => pl.Positions.WingBackLeft == PlayerPositions.GetPositionValue(EnumPlayerPositions.WBL));
				}
				if (PlayerPositions.GetPositionValue(EnumPlayerPositions.WBR) > 0)
				{
					if (PlayerPositions.AtLeast)
						result = result.FindAll(pl => pl.Positions.WingBackRight >= PlayerPositions.GetPositionValue(EnumPlayerPositions.WBR));
					else
						result = result.FindAll(pl => pl.Positions.WingBackRight == PlayerPositions.GetPositionValue(EnumPlayerPositions.WBR));
				}
				if (PlayerPositions.GetPositionValue(EnumPlayerPositions.DC) > 0)
				{
					if (PlayerPositions.AtLeast)
						result = result.FindAll(pl => pl.Positions.DefenderCentral >= PlayerPositions.GetPositionValue(EnumPlayerPositions.DC));
					else
						result = result.FindAll(pl => pl.Positions.DefenderCentral == PlayerPositions.GetPositionValue(EnumPlayerPositions.DC));
				}
				if (PlayerPositions.GetPositionValue(EnumPlayerPositions.DL) > 0)
				{
					if (PlayerPositions.AtLeast)
						result = result.FindAll(pl => pl.Positions.DefenderLeft >= PlayerPositions.GetPositionValue(EnumPlayerPositions.DL));
					else
						result = result.FindAll(pl => pl.Positions.DefenderLeft == PlayerPositions.GetPositionValue(EnumPlayerPositions.DL));
				}
				if (PlayerPositions.GetPositionValue(EnumPlayerPositions.DR) > 0)
				{
					if (PlayerPositions.AtLeast)
						result = result.FindAll(pl => pl.Positions.DefenderRight >= PlayerPositions.GetPositionValue(EnumPlayerPositions.DR));
					else
						result = result.FindAll(pl => pl.Positions.DefenderRight == PlayerPositions.GetPositionValue(EnumPlayerPositions.DR));
				}
				if (PlayerPositions.GetPositionValue(EnumPlayerPositions.SW) > 0)
				{
					if (PlayerPositions.AtLeast)
						result = result.FindAll(pl => pl.Positions.Sweeper >= PlayerPositions.GetPositionValue(EnumPlayerPositions.SW));
					else
						result = result.FindAll(pl => pl.Positions.Sweeper == PlayerPositions.GetPositionValue(EnumPlayerPositions.SW));
				}
				// Goalkeeper is the last position check. The position block filters through
				// Positions only and does not look at Nation or Contract.
				if (PlayerPositions.GetPositionValue(EnumPlayerPositions.GK) > 0)
				{
					if (PlayerPositions.AtLeast)
						result = result.FindAll(pl => pl.Positions.Goalkeeper >= PlayerPositions.GetPositionValue(EnumPlayerPositions.GK));
					else
						result = result.FindAll(pl => pl.Positions.Goalkeeper == PlayerPositions.GetPositionValue(EnumPlayerPositions.GK));
				}

				// A player matches the chosen division when the Team built from the player's
				// TeamAddress lists a competition with the same MemoryAddress. Players with a
				// TeamAddress of 0 or less are dropped, and a new Team object is built for every
				// player tested.
				if (PlayerGeneral.SelectedDivision != null)
				{
					var divn = PlayerGeneral.SelectedDivision;
					if (divn != null)
					{
						int playerDivisionAddress = divn.MemoryAddress;
						result = result.FindAll(pl => pl.TeamAddress > 0 && new Team(pl.TeamAddress).Competitions.Exists(lg => lg.MemoryAddress == playerDivisionAddress));
					}
				}

				// The team name is matched against the contracted club's SearchableNames. Players
				// without a contract are dropped.
				if (!string.IsNullOrEmpty(PlayerContract.TeamName))
				{
					result = result.FindAll(pl => pl.HasContract && pl.Contract != null && SearchController.CompararStingsRegex(pl.Contract.Club.SearchableNames, PlayerContract.TeamName));
				}

				#region Contract
				// Contract status index: 0 means no filter, 1 means no contract, 2 means expiry on
				// or before the game date, 3 means expiry 1 to 180 days ahead, and 4 means expiry
				// 1 to 366 days ahead. For example, an expiry 100 days ahead passes 3 and 4. An
				// expiry today gives Days 0, which fails 3 and 4 but passes 2.
				if (PlayerContract.ContractStatus_SelectedIndex == 1)
				{
					result = result.FindAll(pl => !pl.HasContract);
				}
				else if (PlayerContract.ContractStatus_SelectedIndex == 2)
				{
					result = result.FindAll(pl => pl.HasContract ? pl.Contract.ContractExpiryDate.Ticks <= GameSession2.GetGameDate().Ticks : false);
				}
				else if (PlayerContract.ContractStatus_SelectedIndex == 3)
				{
					result = result.FindAll(pl => pl.HasContract ? pl.Contract.ContractExpiryDate.Subtract(GameSession2.GetGameDate()).Days <= 180 && pl.Contract.ContractExpiryDate.Subtract(GameSession2.GetGameDate()).Days > 0 : false);
				}
				else if (PlayerContract.ContractStatus_SelectedIndex == 4)
				{
					result = result.FindAll(pl => pl.HasContract ? pl.Contract.ContractExpiryDate.Subtract(GameSession2.GetGameDate()).Days <= 366 && pl.Contract.ContractExpiryDate.Subtract(GameSession2.GetGameDate()).Days > 0 : false);
				}

				// Contract type index 1, 2 and 3 select ContractType values 3, 0 and 1 in that
				// order. Index 0 leaves the list unchanged.
				if (PlayerContract.ContractTypes_SelectedIndex == 1)
				{
					result = result.FindAll(pl => pl.HasContract && pl.Contract.ContractType == 3);
				}
				else if (PlayerContract.ContractTypes_SelectedIndex == 2)
				{
					result = result.FindAll(pl => pl.HasContract && pl.Contract.ContractType == 0);
				}
				else if (PlayerContract.ContractTypes_SelectedIndex == 3)
				{
					result = result.FindAll(pl => pl.HasContract && pl.Contract.ContractType == 1);
				}



				// Money ranges apply only when the two bounds differ. Equal bounds, whether 0 and
				// 0 or 1000 and 1000, turn the filter off.
				int valL = PlayerContract.ValueLow.Int32Value;
				int valH = PlayerContract.ValueHigh.Int32Value;

				if (valH != valL)
				{
					result = result.FindAll(pl => pl.Value >= valL && pl.Value <= valH);
				}

				// Asking price uses the same equal-bounds rule as value.
				valL = PlayerContract.AskValueLow.Int32Value;
				valH = PlayerContract.AskValueHigh.Int32Value;
				if (valH != valL)
				{
					result = result.FindAll(pl => pl.AskValue >= valL && pl.AskValue <= valH);
				}

				// The wage range also drops players without a contract, since the wage is read
				// from the contract.
				valL = PlayerContract.WagesLow.Int32Value;
				valH = PlayerContract.WagesHigh.Int32Value;
				if (valH != valL)
				{
					result = result.FindAll(pl => pl.HasContract && pl.Contract.WagePerWeek >= valL && pl.Contract.WagePerWeek <= valH);
				}

				// Each enabled clause filter keeps a player only if the contract has a clause of
				// that type whose value lies in the inclusive range. Several enabled clauses must
				// all be present.
				if (PlayerContract.MinimumReleaseFee)        //Boolean that enables the search agains this clausule
				{
					valL = PlayerContract.MinimumReleaseFeeLow.Int32Value;
					valH = PlayerContract.MinimumReleaseFeeHigh.Int32Value;
					result = result.FindAll(pl => pl.Contract != null && pl.Contract.Clausules != null
											&& pl.Contract.Clausules.Exists(c => c.Type == ClausuleType.MinimumReleaseFee && c.Value >= valL && c.Value <= valH));
				}
				if (PlayerContract.NonPromotionRelease)   //Boolean that enables the search agains this clausule
				{
					valL = PlayerContract.NonPromotionReleaseLow.Int32Value;
					valH = PlayerContract.NonPromotionReleaseHigh.Int32Value;
					result = result.FindAll(pl => pl.Contract != null && pl.Contract.Clausules != null
											&& pl.Contract.Clausules.Exists(c => c.Type == ClausuleType.NonPromotionRelease && c.Value >= valL && c.Value <= valH));
				}
				if (PlayerContract.RelegationRelease)   //Boolean that enables the search agains this clausule
				{
					valL = PlayerContract.RelegationReleaseLow.Int32Value;
					valH = PlayerContract.RelegationReleaseHigh.Int32Value;
					result = result.FindAll(pl => pl.Contract != null && pl.Contract.Clausules != null
											&& pl.Contract.Clausules.Exists(c => c.Type == ClausuleType.RelegationRelease && c.Value >= valL && c.Value <= valH));
				}
				// The wage-percentage clauses compare a single value for equality instead of a
				// range, so only the low control is read.
				if (PlayerContract.PromotionWageRise)   //Boolean that enables the search agains this clausule
				{
					valL = PlayerContract.PromotionWageRiseLow.Int32Value;
					result = result.FindAll(pl => pl.Contract != null && pl.Contract.Clausules != null
											&& pl.Contract.Clausules.Exists(c => c.Type == ClausuleType.PromotionWageRisePercentage && c.Value == valL));
				}
				if (PlayerContract.RelegationWageDrop)   //Boolean that enables the search agains this clausule
				{
					valL = PlayerContract.PromotionWageRiseLow.Int32Value;
					result = result.FindAll(pl => pl.Contract != null && pl.Contract.Clausules != null
											&& pl.Contract.Clausules.Exists(c => c.Type == ClausuleType.RelegationWageDropPercentage && c.Value == valL));
				}
				if (PlayerContract.YearlyWageRise)   //Boolean that enables the search agains this clausule
				{
					valL = PlayerContract.YearlyWageRiseLow.Int32Value;
					result = result.FindAll(pl => pl.Contract != null && pl.Contract.Clausules != null
											&& pl.Contract.Clausules.Exists(c => c.Type == ClausuleType.YearlyWageRisePercentage && c.Value == valL));
				}

				// Transfer status index 1 keeps players who are transfer listed or listed by
				// request. Index 2 keeps players whose Loan status is set. Both require a
				// contract.
				if (PlayerContract.TransferStatus_SelectedIndex == 1)
				{
					result = result.FindAll(pl => pl.HasContract && (pl.Contract.TransferStatus.Transfer == TransfStatus.TransListed ||
											pl.Contract.TransferStatus.Transfer == TransfStatus.TransByRequ));
				}
				else if (PlayerContract.TransferStatus_SelectedIndex == 2)
				{
					result = result.FindAll(pl => pl.HasContract && pl.Contract.TransferStatus.Loan == TransfStatus.Loan);
				}

				// TeamStatus.Null is the "any" choice. Any other selection must equal the
				// contract's TeamStatus.
				var teamStatus = PlayerContract.ContractTeamStatus_SelectedItem;
				if (teamStatus != TeamStatus.Null)
				{
					result = result.FindAll(pl => pl.HasContract && pl.Contract.TeamStatus == teamStatus);
				}
				#endregion
				// The attribute filters replace result through the ref parameter. If they fail
				// partway, the narrowing already done is kept and the search continues.
				PlayerAttributesFilter(ref result);

				// Rating index 0 means no filter and 1 uses the player's overall PlayerRating.
				// Higher indexes compute a positional rating for the selected position through
				// Scout.getPositionalPositionRating on a PlayerStatic copy. The current-rating
				// filter passes true to compare ActualRating.
				if (PlayerGeneral.CurrentRating_SelectedIndex > 0)
				{
					if (PlayerGeneral.CurrentRating_SelectedIndex > 1)
					{
						var position = PlayerGeneral.CurrentRating_SelectedItem;
						result = result.FindAll(pl => insideRange( Scout.getPositionalPositionRating( new PlayerStatic(pl), position), PlayerGeneral.CurrentRatingLow.Int32Value, PlayerGeneral.CurrentRatingHigh.Int32Value, true));
					}
					else
					{
						result = result.FindAll(pl => insideRange(pl.PlayerRating, PlayerGeneral.CurrentRatingLow.Int32Value, PlayerGeneral.CurrentRatingHigh.Int32Value, true));
					}
				}

				// The potential-rating filter follows the same index rules but passes false, so
				// insideRange compares PotentialRating.
				if (PlayerGeneral.PotentialRating_SelectedIndex > 0)
				{
					if (PlayerGeneral.PotentialRating_SelectedIndex > 1)
					{
						var position = PlayerGeneral.PotentialRating_SelectedItem;
						result = result.FindAll(pl => insideRange(Scout.getPositionalPositionRating(new PlayerStatic(pl), position), PlayerGeneral.PotentialRatingLow.Int32Value, PlayerGeneral.PotentialRatingHigh.Int32Value, false));
					}
					else
					{
						result = result.FindAll(pl => insideRange(pl.PlayerRating, PlayerGeneral.PotentialRatingLow.Int32Value, PlayerGeneral.PotentialRatingHigh.Int32Value, false));
					}
				}


				// The tab is added only after confirmation. Declining leaves nothing displayed,
				// though the caller still closes the window.
				if (UserConfirmedResults(result.Count))
				{
					MainWindowController.getInstance().addNewSearchTab<Player>("Players Result", result);
				}
			}
			catch (Exception e)
			{
				// Any exception above, such as a null contract or position pane, ends the player
				// search here with a message and a log entry, and no tab is added.
				MessageBox.Show(e.Message, "Force the user to relaunch the Aplication.");
				ErrorLogger.createErrorLog(e);
			}
		}

		/// <summary>
		/// Checks every attribute pair in the same way. When the controls hold 0 and 20, the full
		/// scale, the attribute is skipped; otherwise the value must lie inclusively between them.
		/// Filters run in order, so result only shrinks from step to step.
		/// </summary>
		private void PlayerAttributesFilter(ref List<Player> result)
		{
			try
			{
				int min = PlayerAttributes.CornersLow.Int32Value;
				int max = PlayerAttributes.CornersHigh.Int32Value;

				// Example: Corners set to 15 and 20 means min is not 0, so only players with
				// Corners from 15 to 20 remain.
				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.TechnicalAttributes.Corners, min, max));
				}

				min = PlayerAttributes.CrossingLow.Int32Value;
				max = PlayerAttributes.CrossingHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.TechnicalAttributes.Crossing, min, max));
				}


				min = PlayerAttributes.DribblingLow.Int32Value;
				max = PlayerAttributes.DribblingHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.TechnicalAttributes.Dribbling, min, max));
				}
				min = PlayerAttributes.FinishingLow.Int32Value;
				max = PlayerAttributes.FinishingHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.TechnicalAttributes.Finishing, min, max));
				}
				min = PlayerAttributes.FirstTouchLow.Int32Value;
				max = PlayerAttributes.FirstTouchHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.TechnicalAttributes.FirstTouch, min, max));
				}
				min = PlayerAttributes.FreeKicksLow.Int32Value;
				max = PlayerAttributes.FreeKicksHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.TechnicalAttributes.Freekicks, min, max));
				}
				min = PlayerAttributes.HeadingLow.Int32Value;
				max = PlayerAttributes.HeadingHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.TechnicalAttributes.Heading, min, max));
				}

				min = PlayerAttributes.LongShotsLow.Int32Value;
				max = PlayerAttributes.LongShotsHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.TechnicalAttributes.LongShots, min, max));
				}
				min = PlayerAttributes.LongThrowsLow.Int32Value;
				max = PlayerAttributes.LongThrowsHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.TechnicalAttributes.Longthrows, min, max));
				}
				min = PlayerAttributes.MarkingLow.Int32Value;
				max = PlayerAttributes.MarkingHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.TechnicalAttributes.Marking, min, max));
				}

				min = PlayerAttributes.PassingLow.Int32Value;
				max = PlayerAttributes.PassingHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.TechnicalAttributes.Passing, min, max));
				}

				min = PlayerAttributes.PenaltyTakingLow.Int32Value;
				max = PlayerAttributes.PenaltyTakingHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.TechnicalAttributes.PenaltyTaking, min, max));
				}

				min = PlayerAttributes.TacklingLow.Int32Value;
				max = PlayerAttributes.TacklingHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.TechnicalAttributes.Tackling, min, max));
				}

				min = PlayerAttributes.TechniqueLow.Int32Value;
				max = PlayerAttributes.TechniqueHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.TechnicalAttributes.Technique, min, max));
				}

				min = PlayerAttributes.AerialAbilityLow.Int32Value;
				max = PlayerAttributes.AerialAbilityHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					// The goalkeeping attributes start here and read GoalKeeperAttributes instead
					// of TechnicalAttributes.
					result = result.FindAll(pl => insideRange(pl.GoalKeeperAttributes.AerialAbility, min, max));
				}

				min = PlayerAttributes.CommandOfAreaLow.Int32Value;
				max = PlayerAttributes.CommandOfAreaHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.GoalKeeperAttributes.CommandOfArea, min, max));
				}

				min = PlayerAttributes.CommunicationLow.Int32Value;
				max = PlayerAttributes.CommunicationHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.GoalKeeperAttributes.Communication, min, max));
				}

				min = PlayerAttributes.EccentricityLow.Int32Value;
				max = PlayerAttributes.EccentricityHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.GoalKeeperAttributes.Eccentricity, min, max));
				}

				min = PlayerAttributes.HandlingLow.Int32Value;
				max = PlayerAttributes.HandlingHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.GoalKeeperAttributes.Handling, min, max));
				}

				min = PlayerAttributes.KickingLow.Int32Value;
				max = PlayerAttributes.KickingHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.GoalKeeperAttributes.Kicking, min, max));
				}

				min = PlayerAttributes.OneOnOnesLow.Int32Value;
				max = PlayerAttributes.OneOnOnesHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.GoalKeeperAttributes.OneOnOnes, min, max));
				}
				min = PlayerAttributes.ReflexesLow.Int32Value;
				max = PlayerAttributes.ReflexesHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.GoalKeeperAttributes.Reflexes, min, max));
				}

				min = PlayerAttributes.RushingOutLow.Int32Value;
				max = PlayerAttributes.RushingOutHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.GoalKeeperAttributes.RushingOut, min, max));
				}

				min = PlayerAttributes.TendencyToPunchLow.Int32Value;
				max = PlayerAttributes.TendencyToPunchHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.GoalKeeperAttributes.TendencyToPunch, min, max));
				}
				min = PlayerAttributes.ThrowingLow.Int32Value;
				max = PlayerAttributes.ThrowingHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.GoalKeeperAttributes.Throwing, min, max));
				}

				min = PlayerAttributes.AggressionLow.Int32Value;
				max = PlayerAttributes.AggressionHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					// The mental attributes start here and read MentalAttributes.
					result = result.FindAll(pl => insideRange(pl.MentalAttributes.Aggression, min, max));
				}

				min = PlayerAttributes.AnticipationLow.Int32Value;
				max = PlayerAttributes.AnticipationHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.MentalAttributes.Anticipation, min, max));
				}

				min = PlayerAttributes.BraveryLow.Int32Value;
				max = PlayerAttributes.BraveryHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.MentalAttributes.Bravery, min, max));
				}

				min = PlayerAttributes.ComposureLow.Int32Value;
				max = PlayerAttributes.ComposureHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.MentalAttributes.Composure, min, max));
				}

				min = PlayerAttributes.ConcentrationLow.Int32Value;
				max = PlayerAttributes.ConcentrationHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.MentalAttributes.Concentration, min, max));
				}

				min = PlayerAttributes.CreativityLow.Int32Value;
				max = PlayerAttributes.CreativityHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.MentalAttributes.Creativity, min, max));
				}

				min = PlayerAttributes.DecisionsLow.Int32Value;
				max = PlayerAttributes.DecisionsHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.MentalAttributes.Decisions, min, max));
				}

				min = PlayerAttributes.DeterminationLow.Int32Value;
				max = PlayerAttributes.DeterminationHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.MentalAttributes.Determination, min, max));
				}

				min = PlayerAttributes.FlairLow.Int32Value;
				max = PlayerAttributes.FlairHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.MentalAttributes.Flair, min, max));
				}

				min = PlayerAttributes.InfluenceLow.Int32Value;
				max = PlayerAttributes.InfluenceHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.MentalAttributes.Influence, min, max));
				}
				min = PlayerAttributes.OffTheBallLow.Int32Value;
				max = PlayerAttributes.OffTheBallHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.MentalAttributes.OffTheBall, min, max));
				}

				min = PlayerAttributes.PositioningLow.Int32Value;
				max = PlayerAttributes.PositioningHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.MentalAttributes.Positioning, min, max));
				}

				min = PlayerAttributes.TeamWorkLow.Int32Value;
				max = PlayerAttributes.TeamWorkHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.MentalAttributes.Teamwork, min, max));
				}
				min = PlayerAttributes.WorkRateLow.Int32Value;
				max = PlayerAttributes.WorkRateHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.MentalAttributes.Workrate, min, max));
				}
				min = PlayerAttributes.AdaptabilityLow.Int32Value;
				max = PlayerAttributes.AdaptabilityHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					// The personality attributes start here and read PersonalityAttributes.
					result = result.FindAll(pl => insideRange(pl.PersonalityAttributes.Adaptability, min, max));
				}

				min = PlayerAttributes.AmbitionLow.Int32Value;
				max = PlayerAttributes.AmbitionHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.PersonalityAttributes.Ambition, min, max));
				}

				min = PlayerAttributes.ControversyLow.Int32Value;
				max = PlayerAttributes.ControversyHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.PersonalityAttributes.Controversy, min, max));
				}

				min = PlayerAttributes.LoyaltyLow.Int32Value;
				max = PlayerAttributes.LoyaltyHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.PersonalityAttributes.Loyalty, min, max));
				}
				min = PlayerAttributes.PressureLow.Int32Value;
				max = PlayerAttributes.PressureHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.PersonalityAttributes.Pressure, min, max));
				}

				min = PlayerAttributes.ProfessionalLow.Int32Value;
				max = PlayerAttributes.ProfessionalHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.PersonalityAttributes.Professional, min, max));
				}

				min = PlayerAttributes.SportsmanshipLow.Int32Value;
				max = PlayerAttributes.SportsmanshipHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.PersonalityAttributes.Sportsmanship, min, max));
				}
				
                min = PlayerAttributes.TemperamentLow.Int32Value;
				max = PlayerAttributes.TemperamentHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.PersonalityAttributes.Temperament, min, max));
				}
				
                min = PlayerAttributes.AccelerationLow.Int32Value;
				max = PlayerAttributes.AccelerationHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					// The physical attributes, including each foot, start here and read
					// PhysicalAttributes.
					result = result.FindAll(pl => insideRange(pl.PhysicalAttributes.Acceleration, min, max));
				}

				min = PlayerAttributes.AgilityLow.Int32Value;
				max = PlayerAttributes.AgilityHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.PhysicalAttributes.Agility, min, max));
				}

				min = PlayerAttributes.BalanceLow.Int32Value;
				max = PlayerAttributes.BalanceHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.PhysicalAttributes.Balance, min, max));
				}
				min = PlayerAttributes.JumpingLow.Int32Value;
				max = PlayerAttributes.JumpingHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.PhysicalAttributes.Jumping, min, max));
				}

				min = PlayerAttributes.LeftFootLow.Int32Value;
				max = PlayerAttributes.LeftFootHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.PhysicalAttributes.LeftFoot, min, max));
				}

				min = PlayerAttributes.RightFootLow.Int32Value;
				max = PlayerAttributes.RightFootHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.PhysicalAttributes.RightFoot, min, max));
				}
				min = PlayerAttributes.NaturalFitnessLow.Int32Value;
				max = PlayerAttributes.NaturalFitnessHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.PhysicalAttributes.NaturalFitness, min, max));
				}

				min = PlayerAttributes.PaceLow.Int32Value;
				max = PlayerAttributes.PaceHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.PhysicalAttributes.Pace, min, max));
				}

				min = PlayerAttributes.StaminaLow.Int32Value;
				max = PlayerAttributes.StaminaHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.PhysicalAttributes.Stamina, min, max));
				}

				min = PlayerAttributes.StrengthLow.Int32Value;
				max = PlayerAttributes.StrengthHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.PhysicalAttributes.Strength, min, max));
				}
				min = PlayerAttributes.ConsistencyLow.Int32Value;
				max = PlayerAttributes.ConsistencyHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					// The hidden attributes start here and read HiddenAttributes.
					result = result.FindAll(pl => insideRange(pl.HiddenAttributes.Consistency, min, max));
				}

				min = PlayerAttributes.DirtinessLow.Int32Value;
				max = PlayerAttributes.DirtinessHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.HiddenAttributes.Dirtiness, min, max));
				}
				min = PlayerAttributes.ImportantMatchesLow.Int32Value;
				max = PlayerAttributes.ImportantMatchesHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.HiddenAttributes.ImportantMatches, min, max));
				}

				min = PlayerAttributes.InjuryPronenessLow.Int32Value;
				max = PlayerAttributes.InjuryPronenessHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.HiddenAttributes.InjuryProness, min, max));
				}

				min = PlayerAttributes.VersatilityLow.Int32Value;
				max = PlayerAttributes.VersatilityHigh.Int32Value;

				if (min != 0 || max != 20)
				{
					result = result.FindAll(pl => insideRange(pl.HiddenAttributes.Versatility, min, max));
				}
			}
			catch (Exception e)
			{
				// The error is caught here instead of in the caller. result keeps every attribute
				// filter applied before the failure, and the player search goes on to ratings and
				// confirmation.
				ErrorLogger.createErrorLog(e);
				MessageBox.Show("Error searching Player Attributes : " + e.Message);
			}
		}

		private void threadFilterStaff_DoWork()
		{

			try
			{
				// Works like the player search, with no wonderkid, position, division or clause
				// filters, and adds job and coaching star filters. StaffGeneral is not
				// null-checked, so a missing pane throws into the catch below.
				List<Staff> result = DataLoader.Staff;
				if (!string.IsNullOrEmpty(StaffGeneral.Name))
				{
					result = result.FindAll(pl => SearchController.CompararStingsRegex(pl.SearchableNames, StaffGeneral.Name));
				}
				if (StaffGeneral.AgeLow.Int32Value != StaffGeneral.AgeHigh.Int32Value || StaffGeneral.AgeHigh.Int32Value != 0)
				{
					result = result.FindAll(pl => pl.Age >= StaffGeneral.AgeLow.Int32Value && pl.Age <= StaffGeneral.AgeHigh.Int32Value);
				}
				if (StaffGeneral.SelectedNation != null)
				{
					var nationN = StaffGeneral.SelectedNation;
					if(nationN != null)
					{
						// Only the primary nation is compared for staff; there is no
						// other-nationalities option.
						result = result.FindAll(pl => pl.Nation != null && pl.Nation.ID == nationN.ID);

					}
				}
				if (StaffGeneral.EUNational)
				{
					// The EU check looks only at the primary nation's agreements, one pass instead
					// of the player search's two.
					result = result.FindAll(pl => pl.Nation.Agreements != null && pl.Nation.Agreements.Find(agr => agr.Agreement.ID == 1) != null);
				}
				if (StaffGeneral.Regen)
				{
					result = result.FindAll(pl => pl.IsRegen);
				}
				if (StaffGeneral.IntCapsLow.Int32Value != StaffGeneral.IntCapsHigh.Int32Value || StaffGeneral.IntCapsHigh.Int32Value != 0)
				{
					result = result.FindAll(pl => pl.IntCaps >= StaffGeneral.IntCapsLow.Int32Value && pl.IntCaps <= StaffGeneral.IntCapsHigh.Int32Value);
				}
				if (StaffGeneral.IntGoalsLow.Int32Value != StaffGeneral.IntGoalsHigh.Int32Value || StaffGeneral.IntGoalsHigh.Int32Value != 0)
				{
					result = result.FindAll(pl => pl.IntGoals >= StaffGeneral.IntGoalsLow.Int32Value && pl.IntGoals <= StaffGeneral.IntGoalsHigh.Int32Value);
				}
				// As with players, reputation, CA, PA and ability difference always apply, with no
				// skip condition.
				result = result.FindAll(pl => pl.HomeReputation >= StaffGeneral.RepHomeLow.Int32Value && pl.HomeReputation <= StaffGeneral.RepHomeHigh.Int32Value);
				result = result.FindAll(pl => pl.CurrentReputation >= StaffGeneral.RepCurrentLow.Int32Value && pl.CurrentReputation <= StaffGeneral.RepCurrentHigh.Int32Value);
				result = result.FindAll(pl => pl.WorldReputation >= StaffGeneral.RepWorldLow.Int32Value && pl.WorldReputation <= StaffGeneral.RepWorldHigh.Int32Value);
				result = result.FindAll(pl => pl.CA >= StaffGeneral.CALow.Int32Value && pl.CA <= StaffGeneral.CAHigh.Int32Value);
				result = result.FindAll(pl => pl.PA >= StaffGeneral.PALow.Int32Value && pl.PA <= StaffGeneral.PAHigh.Int32Value);
				result = result.FindAll(pl => pl.PA - pl.CA >= StaffGeneral.AbilityDiffLow.Int32Value && pl.PA - pl.CA <= StaffGeneral.AbilityDiffHigh.Int32Value);
				
                // Uses the same contract status codes as the player search: 1 none, 2 expired, 3
                // within 180 days, 4 within 366 days.
                if (StaffGeneral.ContractStatus_SelectedIndex == 1)
				{
					result = result.FindAll(pl => !pl.HasContract);
				}
				else if (StaffGeneral.ContractStatus_SelectedIndex == 2)
				{
					result = result.FindAll(pl => pl.HasContract ? pl.Contract.ContractExpiryDate.Ticks <= GameSession2.GetGameDate().Ticks : false);
				}
				else if (StaffGeneral.ContractStatus_SelectedIndex == 3)
				{
					result = result.FindAll(pl => pl.HasContract ? pl.Contract.ContractExpiryDate.Subtract(GameSession2.GetGameDate()).Days <= 180 && pl.Contract.ContractExpiryDate.Subtract(GameSession2.GetGameDate()).Days > 0 : false);
				}
				else if (StaffGeneral.ContractStatus_SelectedIndex == 4)
				{
					result = result.FindAll(pl => pl.HasContract ? pl.Contract.ContractExpiryDate.Subtract(GameSession2.GetGameDate()).Days <= 366 && pl.Contract.ContractExpiryDate.Subtract(GameSession2.GetGameDate()).Days > 0 : false);
				}


				// Index 0 means any job. Otherwise a staff member matches on their own Job or on
				// the JobType of their contract.
				if (StaffGeneral.ContractJob_SelectedIndex > 0)
				{
					var job = StaffGeneral.ContractJob_SelectedItem;
					result = result.FindAll(pl => pl.Job == job || (pl.HasContract && pl.Contract != null && pl.Contract.JobType == job));
				}
				// The weekly wage filter applies only when the bounds differ, and it requires a
				// contract.
				int valL = StaffGeneral.WagePerWeekLow.Int32Value;
				int valH = StaffGeneral.WagePerWeekHigh.Int32Value;
				if (valH != valL)
				{
					result = result.FindAll(pl => pl.HasContract && pl.Contract.WagePerWeek >= valL && pl.Contract.WagePerWeek <= valH);
				}

				// Each star range applies only when both bounds are above 0, so a 0 in either
				// control turns that range off.
				if (StaffGeneral.Stars_StrengthLow.Int32Value > 0 && StaffGeneral.Stars_StrengthHigh.Int32Value > 0)
				{
					result = result.FindAll(pl => pl.Stars_Strength_Aerobics >= StaffGeneral.Stars_StrengthLow.Int32Value && pl.Stars_Strength_Aerobics <= StaffGeneral.Stars_StrengthHigh.Int32Value);
				}
				if (StaffGeneral.Stars_AerobicLow.Int32Value > 0 && StaffGeneral.Stars_AerobicHigh.Int32Value > 0)
				{
					result = result.FindAll(pl => pl.Stars_Strength_Aerobics >= StaffGeneral.Stars_AerobicLow.Int32Value && pl.Stars_Strength_Aerobics <= StaffGeneral.Stars_AerobicHigh.Int32Value);
				}
				if (StaffGeneral.Stars_GoalkeepingLow.Int32Value > 0 && StaffGeneral.Stars_GoalkeepingHigh.Int32Value > 0)
				{
					result = result.FindAll(pl => pl.Stars_Goalkeeper >= StaffGeneral.Stars_GoalkeepingLow.Int32Value && pl.Stars_Goalkeeper <= StaffGeneral.Stars_GoalkeepingHigh.Int32Value);
				}
				if (StaffGeneral.Stars_TacticsLow.Int32Value > 0 && StaffGeneral.Stars_TacticsHigh.Int32Value > 0)
				{
					result = result.FindAll(pl => pl.Stars_Tactics >= StaffGeneral.Stars_TacticsLow.Int32Value && pl.Stars_Tactics <= StaffGeneral.Stars_TacticsHigh.Int32Value);
				}
				if (StaffGeneral.Stars_BallControlLow.Int32Value > 0 && StaffGeneral.Stars_BallControlHigh.Int32Value > 0)
				{
					result = result.FindAll(pl => pl.Stars_Ball_Control >= StaffGeneral.Stars_BallControlLow.Int32Value && pl.Stars_Ball_Control <= StaffGeneral.Stars_BallControlHigh.Int32Value);
				}
				if (StaffGeneral.Stars_DefendingLow.Int32Value > 0 && StaffGeneral.Stars_DefendingHigh.Int32Value > 0)
				{
					result = result.FindAll(pl => pl.Stars_Defense >= StaffGeneral.Stars_DefendingLow.Int32Value && pl.Stars_Defense <= StaffGeneral.Stars_DefendingHigh.Int32Value);
				}
				if (StaffGeneral.Stars_AttackingLow.Int32Value > 0 && StaffGeneral.Stars_AttackingHigh.Int32Value > 0)
				{
					result = result.FindAll(pl => pl.Stars_Attack >= StaffGeneral.Stars_AttackingLow.Int32Value && pl.Stars_Attack <= StaffGeneral.Stars_AttackingHigh.Int32Value);
				}
				if (StaffGeneral.Stars_ShootingLow.Int32Value > 0 && StaffGeneral.Stars_ShootingHigh.Int32Value > 0)
				{
					result = result.FindAll(pl => pl.Stars_Shooting >= StaffGeneral.Stars_ShootingLow.Int32Value && pl.Stars_Shooting <= StaffGeneral.Stars_ShootingHigh.Int32Value);
				}
				if (StaffGeneral.Stars_SetPiecesLow.Int32Value > 0 && StaffGeneral.Stars_SetPiecesHigh.Int32Value > 0)
				{
					result = result.FindAll(pl => pl.Stars_Set_Pieces >= StaffGeneral.Stars_SetPiecesLow.Int32Value && pl.Stars_Set_Pieces <= StaffGeneral.Stars_SetPiecesHigh.Int32Value);
				}
				// The attribute filters run last, without a local catch. Their exceptions reach
				// the catch below, and no tab is added.
				StaffAttributesFilter(ref result);
				if (UserConfirmedResults(result.Count))
				{
					MainWindowController.getInstance().addNewSearchTab<Staff>("Staff Result", result);
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message, "Exited with code 1 - Bug on Search Staff Criteria!");
				ErrorLogger.createErrorLog(e);
			}
		}

		/// <summary>
		/// Uses the same 0-to-20 skip rule and inclusive check as the player attributes, across the
		/// chairman, role, non-tactical, tactical, mental, coaching and personality groups. It has
		/// no try block, so a failure ends the whole staff search in the caller.
		/// </summary>
		private void StaffAttributesFilter(ref List<Staff> result)
		{
			int min = StaffGeneral.ChairmanBusinessLow.Int32Value;
			int max = StaffGeneral.ChairmanBusinessHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				// The chairman attributes come first. Each one is skipped when its controls hold 0
				// and 20.
				result = result.FindAll(pl => insideRange(pl.ChairmanAttributes.Business, min, max));
			}
			min = StaffGeneral.ChairmanInterferenceLow.Int32Value;
			max = StaffGeneral.ChairmanInterferenceHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.ChairmanAttributes.Interference, min, max));
			}
			min = StaffGeneral.ChairmanPatienceLow.Int32Value;
			max = StaffGeneral.ChairmanPatienceHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.ChairmanAttributes.Patience, min, max));
			}
			min = StaffGeneral.ChairmanResourcesLow.Int32Value;
			max = StaffGeneral.ChairmanResourcesHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.ChairmanAttributes.Resources, min, max));
			}
			min = StaffGeneral.RolesAssistantManagerLow.Int32Value;
			max = StaffGeneral.RolesAssistantManagerHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				// The role suitability checks start here and read RolesAttributes.
				result = result.FindAll(pl => insideRange(pl.RolesAttributes.AssistantManager, min, max));
			}
			min = StaffGeneral.RolesCoachLow.Int32Value;
			max = StaffGeneral.RolesCoachHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.RolesAttributes.Coach, min, max));
			}
			min = StaffGeneral.RolesFitnessCoachLow.Int32Value;
			max = StaffGeneral.RolesFitnessCoachHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.RolesAttributes.FitnessCoach, min, max));
			}
			min = StaffGeneral.RolesGoalkeepingCoachLow.Int32Value;
			max = StaffGeneral.RolesGoalkeepingCoachHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.RolesAttributes.GoalkeepingCoach, min, max));
			}
			min = StaffGeneral.RolesManagerLow.Int32Value;
			max = StaffGeneral.RolesManagerHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.RolesAttributes.Manager, min, max));
			}
			min = StaffGeneral.RolesPhysioLow.Int32Value;
			max = StaffGeneral.RolesPhysioHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.RolesAttributes.Physio, min, max));
			}
			min = StaffGeneral.RolesScoutLow.Int32Value;
			max = StaffGeneral.RolesScoutHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.RolesAttributes.Scout, min, max));
			}
			min = StaffGeneral.NonTacticalBuyingPlayersLow.Int32Value;
			max = StaffGeneral.NonTacticalBuyingPlayersHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				// The non-tactical attributes start here and read NonTacticalAttributes.
				result = result.FindAll(pl => insideRange(pl.NonTacticalAttributes.BuyingPlayers, min, max));
			}
			min = StaffGeneral.NonTacticalHardnessOfTrainingLow.Int32Value;
			max = StaffGeneral.NonTacticalHardnessOfTrainingHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.NonTacticalAttributes.HardnessOfTraining, min, max));
			}
			min = StaffGeneral.NonTacticalMindGamesLow.Int32Value;
			max = StaffGeneral.NonTacticalMindGamesHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.NonTacticalAttributes.MindGames, min, max));
			}
			min = StaffGeneral.NonTacticalSquadRotationLow.Int32Value;
			max = StaffGeneral.NonTacticalSquadRotationHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.NonTacticalAttributes.SquadRotation, min, max));
			}
			min = StaffGeneral.TacticalAttackingLow.Int32Value;
			max = StaffGeneral.TacticalAttackingHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				// The tactical preference checks start here and read TacticalAttributes.
				result = result.FindAll(pl => insideRange(pl.TacticalAttributes.Attacking, min, max));
			}
			min = StaffGeneral.TacticalDepthLow.Int32Value;
			max = StaffGeneral.TacticalDepthHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.TacticalAttributes.Depth, min, max));
			}
			min = StaffGeneral.TacticalDirectnessLow.Int32Value;
			max = StaffGeneral.TacticalDirectnessHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.TacticalAttributes.Directness, min, max));
			}
			min = StaffGeneral.TacticalFlamboyancyLow.Int32Value;
			max = StaffGeneral.TacticalFlamboyancyHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.TacticalAttributes.Flamboyancy, min, max));
			}

			min = StaffGeneral.TacticalFlexibilityLow.Int32Value;
			max = StaffGeneral.TacticalFlexibilityHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.TacticalAttributes.Flexibility, min, max));
			}
			min = StaffGeneral.TacticalFreeRolesLow.Int32Value;
			max = StaffGeneral.TacticalFreeRolesHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.TacticalAttributes.FreeRoles, min, max));
			}
			min = StaffGeneral.TacticalMarkingLow.Int32Value;
			max = StaffGeneral.TacticalMarkingHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.TacticalAttributes.Marking, min, max));
			}
			min = StaffGeneral.TacticalOffSideLow.Int32Value;
			max = StaffGeneral.TacticalOffSideHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.TacticalAttributes.OffSide, min, max));
			}
			min = StaffGeneral.TacticalPressingLow.Int32Value;
			max = StaffGeneral.TacticalPressingHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.TacticalAttributes.Pressing, min, max));
			}
			min = StaffGeneral.TacticalSittingBackLow.Int32Value;
			max = StaffGeneral.TacticalSittingBackHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.TacticalAttributes.SittingBack, min, max));
			}
			min = StaffGeneral.TacticalTempoLow.Int32Value;
			max = StaffGeneral.TacticalTempoHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.TacticalAttributes.Tempo, min, max));
			}
			min = StaffGeneral.TacticalUseOfPlaymakerLow.Int32Value;
			max = StaffGeneral.TacticalUseOfPlaymakerHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.TacticalAttributes.UseOfPlaymaker, min, max));
			}
			min = StaffGeneral.TacticalUseOfSubstitutionsLow.Int32Value;
			max = StaffGeneral.TacticalUseOfSubstitutionsHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.TacticalAttributes.UseOfSubstitutions, min, max));
			}
			min = StaffGeneral.TacticalWidthLow.Int32Value;
			max = StaffGeneral.TacticalWidthHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.TacticalAttributes.Width, min, max));
			}
			min = StaffGeneral.MentalDeterminationLow.Int32Value;
			max = StaffGeneral.MentalDeterminationHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				// The staff mental attributes start here and read StaffMentalAttributes.
				result = result.FindAll(pl => insideRange(pl.StaffMentalAttributes.Determination, min, max));
			}

			min = StaffGeneral.MentalJudgingPlayerAbilityLow.Int32Value;
			max = StaffGeneral.MentalJudgingPlayerAbilityHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.StaffMentalAttributes.JudgingPlayerAbility, min, max));
			}
			min = StaffGeneral.MentalJudgingPlayerPotentialLow.Int32Value;
			max = StaffGeneral.MentalJudgingPlayerPotentialHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.StaffMentalAttributes.JudgingPlayerPotential, min, max));
			}
			min = StaffGeneral.MentalLevelOfDisciplineLow.Int32Value;
			max = StaffGeneral.MentalLevelOfDisciplineHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.StaffMentalAttributes.LevelOfDiscipline, min, max));
			}
			min = StaffGeneral.MentalMotivatingLow.Int32Value;
			max = StaffGeneral.MentalMotivatingHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.StaffMentalAttributes.Motivating, min, max));
			}

			min = StaffGeneral.MentalPhysiotherapyLow.Int32Value;
			max = StaffGeneral.MentalPhysiotherapyHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.StaffMentalAttributes.Physiotherapy, min, max));
			}

			min = StaffGeneral.MentalTacticalKnowledgeLow.Int32Value;
			max = StaffGeneral.MentalTacticalKnowledgeHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.StaffMentalAttributes.TacticalKnowledge, min, max));
			}
			min = StaffGeneral.CoachingAttackingLow.Int32Value;
			max = StaffGeneral.CoachingAttackingHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				// The coaching attributes start here and read CoachingAttributes.
				result = result.FindAll(pl => insideRange(pl.CoachingAttributes.Attacking, min, max));
			}
			min = StaffGeneral.CoachingDefendingLow.Int32Value;
			max = StaffGeneral.CoachingDefendingHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.CoachingAttributes.Defending, min, max));
			}
			min = StaffGeneral.CoachingFitnessLow.Int32Value;
			max = StaffGeneral.CoachingFitnessHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.CoachingAttributes.Fitness, min, max));
			}
			min = StaffGeneral.CoachingGoalkeepersLow.Int32Value;
			max = StaffGeneral.CoachingGoalkeepersHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.CoachingAttributes.Goalkeepers, min, max));
			}
			min = StaffGeneral.CoachingManManagementLow.Int32Value;
			max = StaffGeneral.CoachingManManagementHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.CoachingAttributes.ManManagement, min, max));
			}
			min = StaffGeneral.CoachingMentalLow.Int32Value;
			max = StaffGeneral.CoachingMentalHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.CoachingAttributes.Mental, min, max));
			}
			min = StaffGeneral.CoachingPlayerLow.Int32Value;
			max = StaffGeneral.CoachingPlayerHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.CoachingAttributes.Player, min, max));
			}
			min = StaffGeneral.CoachingTacticalLow.Int32Value;
			max = StaffGeneral.CoachingTacticalHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.CoachingAttributes.Tactical, min, max));
			}
			min = StaffGeneral.CoachingTechnicalLow.Int32Value;
			max = StaffGeneral.CoachingTechnicalHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.CoachingAttributes.Technical, min, max));
			}
			min = StaffGeneral.CoachingWorkingWithYoungstersLow.Int32Value;
			max = StaffGeneral.CoachingWorkingWithYoungstersHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.CoachingAttributes.WorkingWithYoungsters, min, max));
			}
			min = StaffGeneral.PersonalityAdaptabilityLow.Int32Value;
			max = StaffGeneral.PersonalityAdaptabilityHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				// The personality checks come last and read StaffPersonality.
				result = result.FindAll(pl => insideRange(pl.StaffPersonality.Adaptability, min, max));
			}
			min = StaffGeneral.PersonalityAmbitionLow.Int32Value;
			max = StaffGeneral.PersonalityAmbitionHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.StaffPersonality.Ambition, min, max));
			}
			min = StaffGeneral.PersonalityControversyLow.Int32Value;
			max = StaffGeneral.PersonalityControversyHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.StaffPersonality.Controversy, min, max));
			}
			min = StaffGeneral.PersonalityLoyaltyLow.Int32Value;
			max = StaffGeneral.PersonalityLoyaltyHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.StaffPersonality.Loyalty, min, max));
			}
			min = StaffGeneral.PersonalityPressureLow.Int32Value;
			max = StaffGeneral.PersonalityPressureHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.StaffPersonality.Pressure, min, max));
			}
			min = StaffGeneral.PersonalityProfessionalLow.Int32Value;
			max = StaffGeneral.PersonalityProfessionalHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.StaffPersonality.Professional, min, max));
			}
			min = StaffGeneral.PersonalitySportsmanshipLow.Int32Value;
			max = StaffGeneral.PersonalitySportsmanshipHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.StaffPersonality.Sportsmanship, min, max));
			}
			min = StaffGeneral.PersonalityTemperamentLow.Int32Value;
			max = StaffGeneral.PersonalityTemperamentHigh.Int32Value;

			if (min != 0 || max != 20)
			{
				result = result.FindAll(pl => insideRange(pl.StaffPersonality.Temperament, min, max));
			}
		}

		/// <summary>
		/// Narrows DataLoader.Clubs in the same way as the other searches, using club criteria.
		/// There are three kinds of skip rule: a low bound of -1 for the rated facilities, both
		/// bounds 0 for averages and attendances, and equal bounds for finances.
		/// </summary>
		private void threadFilterClubs_DoWork()
		{

			try
			{
				List<Club> result = DataLoader.Clubs;

				if (!string.IsNullOrEmpty(ClubGeneral.Name))
				{
					result = result.FindAll(pl => SearchController.CompararStingsRegex(pl.SearchableNames, ClubGeneral.Name));
				}
				// The average age range is skipped only when both bounds are 0.
				if (ClubGeneral.AgeAverageLow.Int32Value != ClubGeneral.AgeAverageHigh.Int32Value || ClubGeneral.AgeAverageHigh.Int32Value != 0)
				{
					result = result.FindAll(pl => pl.AgeAverage >= ClubGeneral.AgeAverageLow.Int32Value && pl.AgeAverage <= ClubGeneral.AgeAverageHigh.Int32Value);
				}
				if (ClubGeneral.SelectedNation != null)
				{
					var nationN = ClubGeneral.SelectedNation;
					if(nationN != null)
					{
						result = result.FindAll(pl => pl.Nation != null && pl.Nation.ID == nationN.ID);
					}
				}
				// Index 0 means any status. Otherwise the club's Status must equal the selected
				// item.
				if (ClubGeneral.ClubStatusItems_SelectedIndex > 0)
				{
					var clubStatus = ClubGeneral.ClubStatusItems_SelectedItem;
					result = result.FindAll(pl => pl.Status == clubStatus);
				}
				// A low bound of -1 turns this off. Otherwise the reputation of the first team,
				// Teams[0], must lie in the inclusive range, so clubs without teams are dropped.
				if (ClubGeneral.ReputationLow.Int32Value != -1)
				{
					result = result.FindAll(pl => pl.NumberOfTeams >= 1 && pl.Teams != null && pl.Teams[0] != null && pl.Teams[0].Reputation >= ClubGeneral.ReputationLow.Int32Value && pl.Teams[0].Reputation <= ClubGeneral.ReputationHigh.Int32Value);
				}
				// Corporate facilities are read from Finances, which must exist and report
				// IsValid.
				if (ClubGeneral.CoporateFacilitiesLow.Int32Value != -1)
				{
					result = result.FindAll(pl => pl.Finances != null && pl.Finances.IsValid && pl.Finances.CorporateFacilities >= ClubGeneral.CoporateFacilitiesLow.Int32Value && pl.Finances.CorporateFacilities <= ClubGeneral.CoporateFacilitiesHigh.Int32Value);
				}
				if (ClubGeneral.TrainingFacilitiesLow.Int32Value != -1)
				{
					result = result.FindAll(pl => pl.TrainingGround >= ClubGeneral.TrainingFacilitiesLow.Int32Value && pl.TrainingGround <= ClubGeneral.TrainingFacilitiesHigh.Int32Value);
				}
				if (ClubGeneral.YouthFacilitiesLow.Int32Value != -1)
				{
					result = result.FindAll(pl => pl.YouthSetup >= ClubGeneral.YouthFacilitiesLow.Int32Value && pl.YouthSetup <= ClubGeneral.YouthFacilitiesHigh.Int32Value);
				}
				if (ClubGeneral.YouthAcademyLow.Int32Value != -1)
				{
					result = result.FindAll(pl => pl.YouthAcademy >= ClubGeneral.YouthAcademyLow.Int32Value && pl.YouthAcademy <= ClubGeneral.YouthAcademyHigh.Int32Value);
				}
				if (ClubGeneral.YouthRecruitmentLow.Int32Value != -1)
				{
					result = result.FindAll(pl => pl.YouthRecruitment >= ClubGeneral.YouthRecruitmentLow.Int32Value && pl.YouthRecruitment <= ClubGeneral.YouthRecruitmentHigh.Int32Value);
				}
				if (ClubGeneral.MoraleLow.Int32Value != -1)
				{
					result = result.FindAll(pl => pl.Morale >= ClubGeneral.MoraleLow.Int32Value && pl.Morale <= ClubGeneral.MoraleHigh.Int32Value);
				}
				// The attendance ranges are skipped only when both bounds are 0.
				if (ClubGeneral.AverageAttendanceLow.Int32Value != ClubGeneral.AverageAttendanceHigh.Int32Value || ClubGeneral.AverageAttendanceHigh.Int32Value != 0)
				{
					result = result.FindAll(pl => pl.AverageAttendance >= ClubGeneral.AverageAttendanceLow.Int32Value && pl.AverageAttendance <= ClubGeneral.AverageAttendanceHigh.Int32Value);
				}
				if (ClubGeneral.MinimumAttendanceLow.Int32Value != ClubGeneral.MinimumAttendanceHigh.Int32Value || ClubGeneral.MinimumAttendanceHigh.Int32Value != 0)
				{
					result = result.FindAll(pl => pl.MinimumAttendance >= ClubGeneral.MinimumAttendanceLow.Int32Value && pl.MinimumAttendance <= ClubGeneral.MinimumAttendanceHigh.Int32Value);
				}
				if (ClubGeneral.MaximumAttendanceLow.Int32Value != ClubGeneral.MaximumAttendanceHigh.Int32Value || ClubGeneral.MaximumAttendanceHigh.Int32Value != 0)
				{
					result = result.FindAll(pl => pl.MaximumAttendance >= ClubGeneral.MaximumAttendanceLow.Int32Value && pl.MaximumAttendance <= ClubGeneral.MaximumAttendanceHigh.Int32Value);
				}
				// Capacity is skipped only when both bounds are 0. A high bound of 0 means "at
				// least low", and a low bound of 0 means "at most high". For example, 20000 and 0
				// keeps stadiums holding 20000 or more.
				if (ClubGeneral.CapacityLow.Int32Value != ClubGeneral.CapacityHigh.Int32Value || ClubGeneral.CapacityLow.Int32Value != 0)
				{
					var stads = DataLoader.Stadiums;
					if (ClubGeneral.CapacityHigh.Int32Value == 0)
					{
						stads = stads.FindAll(pl => pl.Capacity >= ClubGeneral.CapacityLow.Int32Value);
					}
					else if (ClubGeneral.CapacityLow.Int32Value == 0)
					{
						stads = stads.FindAll(pl => pl.Capacity <= ClubGeneral.CapacityHigh.Int32Value);
					}
					else
					{
						stads = stads.FindAll(pl => pl.Capacity >= ClubGeneral.CapacityLow.Int32Value && pl.Capacity <= ClubGeneral.CapacityHigh.Int32Value);
					}

					// Clubs are matched by the MemoryAddress of their first team's stadium, and
					// this test requires NumberOfTeams above 1. Clubs with exactly one team are
					// therefore dropped whenever a capacity filter is set.
					result = result.FindAll(cb => cb.NumberOfTeams > 1 && stads.Exists(stad => stad.MemoryAddress == cb.Teams[0].Stadium.MemoryAddress));
				}

				// The finance ranges apply only when their bounds differ, and they drop clubs with
				// no Finances.
				int valL = ClubGeneral.BalanceLow.Int32Value;
				int valH = ClubGeneral.BalanceHigh.Int32Value;
				if (valH != valL)
				{
					result = result.FindAll(pl => pl.Finances != null && pl.Finances.Balance >= valL && pl.Finances.Balance <= valH);
				}

				valL = ClubGeneral.SeasonTransferBudgetLow.Int32Value;
				valH = ClubGeneral.SeasonTransferBudgetHigh.Int32Value;
				if (valH != valL)
				{
					result = result.FindAll(pl => pl.Finances != null && pl.Finances.SeasonTransferBudget >= valL && pl.Finances.SeasonTransferBudget <= valH);
				}

				valL = ClubGeneral.RemainingTransferBudgetLow.Int32Value;
				valH = ClubGeneral.RemainingTransferBudgetHigh.Int32Value;
				if (valH != valL)
				{
					result = result.FindAll(pl => pl.Finances != null && pl.Finances.RemainingTransferBudget >= valL && pl.Finances.RemainingTransferBudget <= valH);
				}

				valL = ClubGeneral.WageBudgetLow.Int32Value;
				valH = ClubGeneral.WageBudgetHigh.Int32Value;
				if (valH != valL)
				{
					result = result.FindAll(pl => pl.Finances != null && pl.Finances.WageBudget >= valL && pl.Finances.WageBudget <= valH);
				}
				// Index 0 means any. Otherwise Finances.SugarDaddy must equal the selected item.
				if (ClubGeneral.SugarDaddyItems_SelectedIndex > 0)
				{
					result = result.FindAll(pl => pl.Finances != null && pl.Finances.SugarDaddy == ClubGeneral.SugarDaddyItems_SelectedItem);
				}
				if (UserConfirmedResults(result.Count))
				{
					MainWindowController.getInstance().addNewSearchTab<Club>("Clubs Result", result);
				}
			}
			catch (Exception e)
			{
				// Any exception ends the club search here with a message and a log entry, and no
				// tab is added.
				MessageBox.Show(e.Message, "Process Club Search Criteria - Bug fix!");
				ErrorLogger.createErrorLog(e);
			}
		}

		/// <summary>
		/// Inclusive capacity check on a team's stadium. Any exception, such as a missing stadium,
		/// makes it return false instead of failing.
		/// </summary>
		private bool SearchClubStadiumCapcity(Team pl, int minValue, int maxValue)
		{
			try
			{
				Stadium stad = pl.Stadium;
				int capacity = stad.Capacity;
				if (capacity >= minValue && capacity <= maxValue)
				{
					return true;
				}
				return false;
			}
			catch (Exception)
			{
				return false;
			}

		}

		/// <summary>
		/// Inclusive range test for sbyte attributes, which are widened to int before comparing.
		/// For example, 15 with min 15 and max 20 returns true.
		/// </summary>
		private bool insideRange(sbyte Value, int min, int max)
		{
			if (Value >= min && Value <= max)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// currentRating chooses which number is tested: ActualRating when true, PotentialRating
		/// when false. Both bounds are inclusive.
		/// </summary>
		private bool insideRange(PlayerPositionalRating value, int min, int max, bool currentRating)
		{
			if (currentRating)
			{
				if (value.ActualRating <= max && value.ActualRating >= min)
				{
					return true;
				}
				return false;
			}
			else
			{
				if (value.PotentialRating <= max && value.PotentialRating >= min)
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Same test for the player's overall PlayerRating, used when the rating selection index is
		/// 1.
		/// </summary>
		private bool insideRange(PlayerRating value, int min, int max, bool currentRating)
		{
			if (currentRating)
			{
				if (value.ActualRating <= max && value.ActualRating >= min)
				{
					return true;
				}
				return false;
			}
			else
			{
				if (value.PotentialRating <= max && value.PotentialRating >= min)
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Disposes each outlet's managed wrapper and sets it to null, so a second call does
		/// nothing. After it runs, the search and switch methods would find null outlets.
		/// </summary>
		private void ReleaseDesignerOutlets()
		{
			if (toolbarItem_Clubs != null)
			{
				toolbarItem_Clubs.Dispose();
				toolbarItem_Clubs = null;
			}

			if (toolbarItem_StaffMembers != null)
			{
				toolbarItem_StaffMembers.Dispose();
				toolbarItem_StaffMembers = null;
			}

			if (toolbarItem_Players != null)
			{
				toolbarItem_Players.Dispose();
				toolbarItem_Players = null;
			}

			if (StaffGeneral != null)
			{
				StaffGeneral.Dispose();
				StaffGeneral = null;
			}

			if (ClubGeneral != null)
			{
				ClubGeneral.Dispose();
				ClubGeneral = null;
			}

			if (clubsView != null)
			{
				clubsView.Dispose();
				clubsView = null;
			}

			if (staffView != null)
			{
				staffView.Dispose();
				staffView = null;
			}

			if (PlayerContract != null)
			{
				PlayerContract.Dispose();
				PlayerContract = null;
			}

			if (PlayerAttributes != null)
			{
				PlayerAttributes.Dispose();
				PlayerAttributes = null;
			}

			if (PlayerPositions != null)
			{
				PlayerPositions.Dispose();
				PlayerPositions = null;
			}

			if (PlayerGeneral != null)
			{
				PlayerGeneral.Dispose();
				PlayerGeneral = null;
			}

			if (playersView != null)
			{
				playersView.Dispose();
				playersView = null;
			}
		}
	}
}
