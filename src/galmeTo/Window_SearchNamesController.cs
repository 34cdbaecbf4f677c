/*
 * Runs a modal sheet where the user types a case-insensitive regular expression. It searches the
 * DataLoader collection chosen by searchType and lists the matches, sorted by label, in a
 * one-column table. OK hands back the selected row's integer key through returnObj. The
 * constructor fixes searchType, AwakeFromNib builds the table, and ShowDialog blocks until a
 * button ends the modal session. btnSearch_Click sends text to searchByName, which calls a
 * per-type method returning KeyValuePair<int,string> items, removes duplicate keys and binds the
 * labels. The searchResults field keeps the keys in the same order as the table rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using MonoMac.Foundation;
using MonoMac.AppKit;

using System.Data;
using System.Linq;
using ZalsaTia.Classes;
using System.Text.RegularExpressions;
using ZalsaTia.GameObjects;
using MonoMac.ObjCRuntime;
using FMRTE_MacOS;
namespace galmeTo
{
	[Register ("Window_SearchNamesController")]
	public class Window_SearchNamesController : MonoMac.AppKit.NSWindowController
	{
		/// <summary>
		/// The shared application object runs the modal session and attaches the window as a sheet.
		/// </summary>
		NSApplication NSApp = NSApplication.SharedApplication;

		#region Variables
		NSTableView tableView;
		/// <summary>
		/// Row keys, index-aligned with the displayed labels, so btnOk_Click can read the key at
		/// tableView.SelectedRow. It stays null until a search succeeds, except for the Competition
		/// constructor.
		/// </summary>
		List<int> searchResults;
		/// <summary>
		/// Starts as a plain object; after OK it holds the selected key as a boxed int, which the
		/// caller must unbox.
		/// </summary>
		internal object returnObj;
		internal SearchType searchType;
		#endregion
		#region Constructors
		public Window_SearchNamesController (IntPtr handle) : base (handle)
		{

		}
		[Export ("initWithCoder:")]
		public Window_SearchNamesController (NSCoder coder) : base (coder)
		{

		}
		internal Window_SearchNamesController() : base("Window_SearchNames"){
			returnObj = new object();
		}
		/// <summary>
		/// For Competition searches a -1 key is placed in advance, the same sentinel key that
		/// searchCompetitionByTheirName puts first in its results.
		/// </summary>
		internal Window_SearchNamesController(SearchType type): base("Window_SearchNames"){
			returnObj = new object();
			searchType = type;
			if(type == SearchType.Competition)
			{
				this.searchResults = new List<int>();
				this.searchResults.Add(-1);
			}
		}

		#endregion
		#region Properties
		internal String lblTitle{
			get;
			set;
		}
		/// <summary>
		/// Reads or writes the info label's text, giving an empty string while the outlet is not
		/// connected; exceptions are logged and swallowed.
		/// </summary>
		internal String LabelInfo{
			get{
				try
				{
					if(this.lblInfo != null)
						return this.lblInfo.StringValue;

					return string.Empty;
				}
				catch(Exception ex)
				{
					ex.createErrorLog();
					return string.Empty;
				}				
			}
			set{
				try
				{
					if(this.lblInfo != null)
						this.lblInfo.StringValue = value;
				}
				catch(Exception ex)
				{
					ex.createErrorLog();
					
				}				
			}
		}
		#endregion
		#region Designer Outlets

		[Outlet]
		MonoMac.AppKit.NSButton btnCancel { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField txtSearch { get; set; }

		[Outlet]
		MonoMac.AppKit.NSScrollView listResults { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField lblInfo { get; set; }
		#endregion

		#region UI Events
		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();

			// The table is created in code and placed inside the listResults scroll view. With
			// empty selection disallowed, a row stays selected once rows exist.
			tableView = new NSTableView ();	
			tableView.AllowsEmptySelection = false;
			tableView.AllowsMultipleSelection = false;
			tableView.AllowsColumnResizing = false;
			tableView.AllowsColumnSelection = false;
			NSTableColumn col = new NSTableColumn ("One");					
			tableView.AddColumn (col);
			
			// Removing the header leaves only the single column of labels visible.
			tableView.HeaderView = null;
			var columnNames = new List<string> ();
			columnNames.Add ("One");
			columnNames.Add ("Two");
			columnNames.Add ("Three");							
			listResults.DocumentView = tableView;
		}
		internal Boolean ShowDialog()
		{
			try
			{
				MainWindowController mwc = MainWindowController.getInstance();
				// Attaches the window as a sheet on the main window, then blocks in
				// RunModalForWindow until StopModalWithCode is called.
				NSApp.BeginSheet (Window, mwc.Window);
				int modelResult = NSApp.RunModalForWindow (this.Window);
				NSApp.EndSheet (this.Window);
				Window.OrderOut (mwc.Window);

				// Only code 1, sent by btnOk_Click, means a confirmed choice; Cancel's 0 or any
				// other code yields false.
				if(modelResult == 1)
					return true;

				return false;
			}
			catch(Exception ex)
			{
				ex.createErrorLog();
				// Any failure is logged, shown to the user and reported as false, so callers treat
				// it like a cancel.
				MessageBox.Show(ex.Message,"Error in search");
				return false;
			}
		}
		[Action ("btnCancel_Clicked:")]
		void btnCancel_Clicked (NSObject sender)
		{
			try
			{
				// Ends the modal loop in ShowDialog with code 0, so ShowDialog returns false and
				// returnObj is not updated.
				NSApp.StopModalWithCode(0);
			}
			catch(Exception ex)
			{
				ex.createErrorLog();
			}

		}

		[Action ("btnSearch_Click:")]
		void btnSearch_Click (NSObject sender)
		{
			try
			{
				int id = 0;
				// Text that parses as an integer, such as "42", does not reach searchByName; only
				// non-integer text like "Rovers" is searched.
				if (int.TryParse(this.txtSearch.StringValue, out id))
				{
				}
				else
				{
					searchByName(this.txtSearch.StringValue);
				}
			}
			catch(Exception ex)
			{
				ex.createErrorLog();
				// An invalid pattern such as "(" makes Regex.IsMatch throw inside checkName, and
				// that error ends up here.
				MessageBox.Show("Something wrong in your search.Fix it and try again.\n" + ex.Message);
			}
		}
		[Action ("btnOk_Click:")]
		void btnOk_Click (NSObject sender)
		{
			// Without a completed search or a selected row the click is ignored and the dialog
			// stays open.
			if(this.searchResults != null && tableView.SelectedRow >= 0)
			{
				this.returnObj = this.searchResults[tableView.SelectedRow];					
				NSApp.StopModalWithCode(1);
			}
		}
		#endregion
		#region Search Methods
		/// <summary>
		/// Picks the search method for searchType, sorts the items by label, keeps one row per key
		/// and binds the labels to the table. It returns the number of items before duplicates are
		/// removed.
		/// </summary>
		private int searchByName(String txt)
		{
			ArrayList searchResults = null;
			int returnValue;
			switch(this.searchType)
			{
				case SearchType.Clubs:
					searchResults = this.searchClubByName(txt);
					break;
				case SearchType.ClubsNames:
					searchResults = this.searchClubByName(txt);
					break;
				case SearchType.PlayerFirstName:
				case SearchType.PlayerSecondName:
				case SearchType.PlayerCommonName:
				case SearchType.PlayersNames:
					searchResults = this.searchPlayersNames(txt,searchType);
					break;	
				case SearchType.Cities:
					searchResults = this.searchCities(txt);
					break;
				case SearchType.Staff:
					searchResults = this.searchStaffByTheirName(txt);
					break;
				case SearchType.Players:
					searchResults = this.searchPlayersByTheirName(txt);
					break;
				// Player matches come first and staff matches are appended; the later sort by
				// label decides the final order.
				case SearchType.Persons:
					var res = new ArrayList();
					res = this.searchStaffByTheirName(txt);
					searchResults = this.searchPlayersByTheirName(txt);
					searchResults.AddRange(res);

					break;
				case SearchType.Teams:
					searchResults = this.searchTeamsByTheirName(txt);
					break;
				case SearchType.AllTeams:
					searchResults = this.searchAllTeamsByTheirName(txt);
					break;
				case SearchType.Nations:
					searchResults = this.searchNationsByTheirName(txt);
					break;
				case SearchType.Competition:
					searchResults = this.searchCompetitionByTheirName(txt);
					break;
				case SearchType.Injuries:
					searchResults = this.searchInjuriesByTheirName(txt);
					break;
				case SearchType.Weather:
					searchResults = this.searchWeatherByTheirName(txt);
					break;
				case SearchType.LocalRegion:
					searchResults = this.searchLocalRegionByTheirName(txt);
					break;
				case SearchType.Language:
					searchResults = this.searchLanguageByTheirName(txt);
					break;
				case SearchType.Stadiums:
					searchResults = this.searchStadiumsByTheirName(txt);
					break;
			}

			// A null result, as from searchCities when no cities are loaded, leaves the table
			// unchanged and returns 0.
			if (searchResults != null)
			{
				this.searchResults = new List<int>();
				List<String> results = new List<string>();
				// Sorts by label, ascending, so rows appear alphabetically; an empty sentinel
				// label sorts to row 0.
				List<KeyValuePair<int, string>> list = searchResults.Cast<KeyValuePair<int,string>>().OrderBy(p=>p.Value).ToList();
				for(returnValue = 0; returnValue < list.Count; returnValue ++)
				{
					var item = list[returnValue];
					// Keeps the first occurrence of each key after sorting. For example, items
					// (5,"B") and (5,"A") sort to "A","B", and only "A" is shown for key 5.
					if(!this.searchResults.Contains(item.Key))
					{
						results.Add(item.Value);
						this.searchResults.Add(item.Key);
					} 
				}
				// Row i of the table shows results[i], and its key is this.searchResults[i].
				ListboxDataSource lds = new ListboxDataSource (this.listResults, results);
				tableView.DataSource = lds;	
				tableView.SizeToFit();
				// This is the local ArrayList, so duplicates removed above are still counted.
				return searchResults.Count;
			}
			return 0;
		}

		int searchByID (int id)
		{	
			int returnv = 0;
			switch(this.searchType)
			{
				case SearchType.ClubsNames:
					returnv = this.searchClubByID(id);
					break;
				case SearchType.PlayerFirstName:
				case SearchType.PlayerSecondName:
				case SearchType.PlayerCommonName:			
					break;	
				case SearchType.Players:
					break;
				case SearchType.Nations:
					break;
			}
			return returnv;
		}
		
		int searchClubByID (int id)
		{
			
			ArrayList returns = new ArrayList();
			return returns.Count;
			
		}
		/// <summary>
		/// The pattern is tested against the name and short name joined by a space, so it can match
		/// either one. The key is the club's MemoryAddress.
		/// </summary>
		ArrayList searchClubByName(String txt)
		{
			ArrayList list = new ArrayList();
			List<Club> clubs = DataLoader.Clubs;
			clubs = clubs.FindAll (delegate(Club p) { return checkName (p.Name + " " + p.ShortName, txt); } );	                    
				foreach (var item in clubs) {
					list.Add (new KeyValuePair<int, string> (item.MemoryAddress, item.Name));
				}	
		
			return list;

		}

		#region Search By Name Staff and Players
		/// <summary>
		/// Matches against first, last and nick names joined by spaces. Contracted staff get their
		/// contract's club appended in brackets, such as "Name [Club]".
		/// </summary>
		ArrayList searchStaffByTheirName(String txt)
		{
			var returns = new ArrayList();
			List<Staff> staffs = DataLoader.Staff;
			var namedStaffs = staffs.FindAll (delegate(Staff p) { return this.checkName (p.FirstName + " " + p.LastName + " " + p.Nickname, txt); } );

			foreach (var staff in namedStaffs) 
			{
				if(staff.HasContract)
					returns.Add(new KeyValuePair<int, string>(staff.MemoryAddress, staff.DisplayedName + " [" + staff.Contract.Club + "]"));
				else
					returns.Add(new KeyValuePair<int, string>(staff.MemoryAddress, staff.DisplayedName));
			}

			return returns;
		}
		/// <summary>
		/// One row per club, keyed by its first team's address. Clubs with no teams or a null first
		/// team are skipped.
		/// </summary>
		ArrayList searchTeamsByTheirName(String txt)
		{
			var returns = new ArrayList();
			List<Club> clubs = DataLoader.Clubs;
			var namedClubs = clubs.FindAll (delegate(Club p) { return this.checkName (p.Name + " " + p.ShortName , txt); } );
			
			foreach (var club in namedClubs) 
			{
				if(club.Teams != null && club.Teams.Length > 0)
				{
					if(club.Teams[0] != null)
						returns.Add(new KeyValuePair<int, string>(club.Teams[0].MemoryAddress, club.Name));
				}
			}
			
			return returns;
		}
		/// <summary>
		/// Adds one row per team of each matching club, labelled with the club name plus a
		/// localized team-type title.
		/// </summary>
		ArrayList searchAllTeamsByTheirName(String txt)
		{
			var returns = new ArrayList();
			List<Club> clubs = DataLoader.Clubs;
			var namedClubs = clubs.FindAll (delegate(Club p) { return this.checkName (p.Name + " " + p.ShortName , txt); } );

			foreach (var club in namedClubs) 
			{
				if(club.Teams != null && club.Teams.Length > 0)
				{
					foreach(var t in club.Teams)
					{
						sbyte type = t.Type;
						string teamtype = string.Empty;
						// The key is built from the team type; with type 2 it is
						// "TeamTypeYouth2Title". If the lookup returns the key text unchanged, it
						// is treated as untranslated and the derby-sided title is used instead.
						if ((teamtype = AppWindows.mainFrm.getString("TeamTypeYouth" + type + "Title")) == "TeamTypeYouth" + type + "Title")
						{
							teamtype = AppWindows.mainFrm.getString("TeamTypeTitle_SquadDerbySidedTeam");
						}

						// If the title text is empty, the row shows only the club name.
						if (teamtype.Length > 0)
						{
							returns.Add (new KeyValuePair<int, string> (t.MemoryAddress, club.Name + ": " + teamtype));						
						}
						else
						{
							returns.Add (new KeyValuePair<int, string> (t.MemoryAddress, club.Name));
						}
					}
				}
			}
			
			return returns;
		}
		ArrayList searchInjuriesByTheirName(String txt)
		{
			ArrayList returns = new ArrayList();
			List<Injury> clubs = DataLoader.Injuries;
			// The (-1, "") entry gives a blank first row so the user can pick "none". Records with
			// empty names are skipped below, so this stays the only blank row.
			returns.Add (new KeyValuePair<int, string> (-1, string.Empty));
			var namedClubs = clubs.FindAll (delegate(Injury p) { return this.checkName (p.Name , txt); } );
			
			foreach (var club in namedClubs) 
			{
				if(!club.Name.Equals( string.Empty))
					returns.Add(new KeyValuePair<int, string>(club.MemoryAddress, club.Name + " [" + club.CategoryToString + ": " + club.SeriousnessToString + "]"));
			}
			
			return returns;
		}
		ArrayList searchWeatherByTheirName(String txt)
		{
			var returns = new ArrayList();
			List<Weather> clubs = DataLoader.Weathers;
			// Uses the same blank -1 first row and the same empty-name filter as the injury
			// search.
			returns.Add (new KeyValuePair<int, string> (-1, string.Empty));
			var namedClubs = clubs.FindAll (delegate(Weather p) { return this.checkName (p.Name, txt); } );
			
			foreach (var club in namedClubs) 
			{
				if(!club.Name.Equals( string.Empty))
					returns.Add(new KeyValuePair<int, string>(club.MemoryAddress, club.Name));
			}
			
			return returns;
		}
		ArrayList searchStadiumsByTheirName(String txt)
		{
			var returns = new ArrayList();
			List<Stadium> clubs = DataLoader.Stadiums;
			// Uses the same blank -1 first row as the other lookup-table searches.
			returns.Add (new KeyValuePair<int, string> (-1, string.Empty));
			var namedClubs = clubs.FindAll (delegate(Stadium p) { return this.checkName (p.Name, txt); } );
			
			foreach (var club in namedClubs) 
			{
				if(!club.Name.Equals( string.Empty))
					returns.Add(new KeyValuePair<int, string>(club.MemoryAddress, club.Name));
			}
			
			return returns;
		}
		ArrayList searchLanguageByTheirName(String txt)
		{
			var returns = new ArrayList();
			List<Language> clubs = DataLoader.Languages;
			// Uses the same blank -1 first row and empty-name filter.
			returns.Add (new KeyValuePair<int, string> (-1, string.Empty));
			var namedClubs = clubs.FindAll (delegate(Language p) { return this.checkName (p.Name, txt); } );
			
			foreach (var club in namedClubs) 
			{
				if(!club.Name.Equals( string.Empty))
					returns.Add(new KeyValuePair<int, string>(club.MemoryAddress, club.Name));
			}
			
			return returns;
		}
		ArrayList searchLocalRegionByTheirName(String txt)
		{			
			var returns = new ArrayList();
			List<LocalRegion> clubs = DataLoader.LocalRegions;
			returns.Add (new KeyValuePair<int, string> (-1, string.Empty));
			var namedClubs = clubs.FindAll (delegate(LocalRegion p) { return this.checkName (p.Name, txt); } );
			
			foreach (var club in namedClubs) 
			{
				if(!club.Name.Equals( string.Empty))
					returns.Add(new KeyValuePair<int, string>(club.MemoryAddress, club.Name + " [" + club.Nation + "]"));
				
			}
			
			return returns;
		}
		ArrayList searchCompetitionByTheirName(String txt)
		{
			var returns = new ArrayList();
			List<League> clubs = DataLoader.Leagues;
			returns.Add (new KeyValuePair<int, string> (-1, string.Empty));
			var namedClubs = clubs.FindAll (delegate(League p) { return this.checkName (p.Name, txt); } );

			foreach (var club in namedClubs) 
			{
					if(!club.Name.Equals( string.Empty))
					{
						// The prefix uses the nation name if it is set, otherwise the continent
						// name, otherwise nothing. Reputation always follows in brackets, such as
						// "Nation: League [Reputation]".
						if(club.Nation != null && !club.Nation.Name.Equals(string.Empty))
						{
							returns.Add(new KeyValuePair<int, string>(club.MemoryAddress, club.Nation.Name + ": " + club.Name + " [" + club.Reputation + "]"));
						}
						else if (club.Continent != null && !club.Continent.Name.Equals(string.Empty))
						{
							returns.Add(new KeyValuePair<int, string>(club.MemoryAddress, club.Continent.Name + ": " + club.Name + " [" + club.Reputation + "]"));
						}
						else
						{
							returns.Add(new KeyValuePair<int, string>(club.MemoryAddress, club.Name + " [" + club.Reputation + "]"));
						}
					}
			
			}
			
			return returns;
		}
		/// <summary>
		/// Unlike the lookup-table searches, no blank -1 row is added here.
		/// </summary>
		ArrayList searchNationsByTheirName(String txt)
		{
			ArrayList list = new ArrayList ();
			List<Nation> clubs = DataLoader.Nations;
			clubs = clubs.FindAll (delegate(Nation p) { return this.checkName (p.Name, txt); } );

			foreach (var item in clubs) 
			{
				list.Add(new KeyValuePair<int, string>(item.MemoryAddress, item.Name));
			}
			
			
			
			return list;
		}
		ArrayList searchPlayersByTheirName(String txt)
		{
			var returns = new ArrayList ();
			List<Player> globalPlayers = DataLoader.Players;
			// Same matching and contract-club labelling as searchStaffByTheirName, applied to
			// players.
			var namedPlayers =globalPlayers.FindAll (delegate(Player p) { return this.checkName (p.FirstName + " " + p.LastName + " " + p.Nickname, txt); });
			foreach (var player in namedPlayers)
			{
				if(player.HasContract)
					returns.Add(new KeyValuePair<int, string>(player.MemoryAddress, player.DisplayedName + " [" + player.Contract.Club + "]"));
				else
					returns.Add(new KeyValuePair<int, string>(player.MemoryAddress, player.DisplayedName));
			}
			return returns;
		}
		ArrayList searchCities(String txt)
		{			
		
			var returns = new ArrayList ();
			if(DataLoader.Cities != null)
			{
				var cities = DataLoader.Cities;
				var namedCities = cities.FindAll(delegate(City p) {return this.checkName (p.Name, txt);});

				foreach (var city in namedCities) 
				{
					returns.Add(new KeyValuePair<int, string>(city.MemoryAddress, city.Name));
				}
			
				return returns;
			}
			
			// Null, not an empty list, when cities are not loaded, so searchByName skips binding
			// and returns 0.
			return null;
		
		}
		
		/// <summary>
		/// Keys are the addresses of the name strings, not of the players. When several players
		/// give the same address, searchByName shows one row for it. PlayersNames runs all three
		/// name searches.
		/// </summary>
		ArrayList searchPlayersNames (string txt, SearchType stype)
		{
			var returns = new ArrayList ();
			List<Player> globalPlayers = DataLoader.Players;
			if(stype == SearchType.PlayerFirstName || stype == SearchType.PlayersNames)
			{
				var playerWithNamedName =globalPlayers.FindAll (delegate(Player p) { return this.checkName (p.FirstName, txt); });
				foreach (var player in playerWithNamedName)
				{
					returns.Add(new KeyValuePair<int, string>(player.FirstNameAddress, player.FirstName));
				}
			}
			if(stype == SearchType.PlayerSecondName || stype == SearchType.PlayersNames)
			{
				var playerWithNamedName =globalPlayers.FindAll (delegate(Player p) { return this.checkName (p.LastName, txt); });
				foreach (var player in playerWithNamedName)
				{
					returns.Add(new KeyValuePair<int, string>(player.LastNameAddress, player.LastName));
				}
			}
			if(stype == SearchType.PlayerCommonName || stype == SearchType.PlayersNames)
			{
				var playerWithNamedName =globalPlayers.FindAll (delegate(Player p) { return this.checkName (p.Nickname, txt); });
				foreach (var player in playerWithNamedName)
				{
					returns.Add(new KeyValuePair<int, string>(player.NickNameAddress, player.Nickname));
				}
			}
			return returns;
		}

		#endregion
		
		/// <summary>
		/// txt is used as the regex pattern and txt1 as the input. For example, "^ma" matches names
		/// starting with "Ma" or "ma", and "." matches any character.
		/// </summary>
		bool checkName(string txt1, string txt)
		{
			if (Regex.IsMatch (txt1, txt, RegexOptions.IgnoreCase))
				return true;
			else
				return false;
		}
		#endregion

		/// <summary>
		/// Disposes each connected outlet and sets it to null.
		/// </summary>
		void ReleaseDesignerOutlets ()
		{
			if (btnCancel != null) {
				btnCancel.Dispose ();
				btnCancel = null;
			}
			if (txtSearch != null) {
				txtSearch.Dispose ();
				txtSearch = null;
			}
			if (listResults != null) {
				listResults.Dispose ();
				listResults = null;
			}
			if (lblInfo != null) {
				lblInfo.Dispose ();
				lblInfo = null;
			}				
		}

		/// <summary>
		/// Each member selects one branch in searchByName; Clubs and ClubsNames run the same club
		/// search.
		/// </summary>
		internal enum SearchType
		{
			ClubsNames = 0,
			PlayerFirstName = 1,
			PlayerSecondName = 2,
			PlayerCommonName = 3,
			Players = 4,
			Persons = 5,
			PlayersNames = 6,
			Clubs = 7,
			Teams = 8,
			AllTeams = 9,
			Cities = 10,
			Nations = 11,
			Competition = 12,
			Injuries = 13,
			Weather = 14,
			LocalRegion = 15,
			Language = 16,
			Stadiums = 17,
			Staff = 18,
		}
	}
	
}
