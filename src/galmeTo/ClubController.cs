/*
 * Drives one club's page inside an embedded WebKit iframe. It fills the page's inputs and tables
 * from a Club object, reacts to events the page raises, and writes edited values back. The iframe
 * document is fetched in the parameterless load, and the other members rely on it when they script
 * this.iframe. Later calls to load(uid) switch sub-tabs: Tab1 holds general info and team
 * reputation, Tab2 finances, Tab3 a team's players and Tab4 staff. SubTabEvent routes named button
 * events to handlers that edit contracts or apply actions to every player of a team, or to every
 * staff member cached by the last Tab4 load. save writes back only Tab1 or Tab2 content, depending
 * on which sub-tab was last recorded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZalsaTia.Converters;
using ZalsaTia.GameObjects;
using MonoMac.WebKit;
using MonoMac.Foundation;
using FMRTE_Core.Database;
using FMRTE_MacOS;
using MonoMac.AppKit;
using FMRTE_Core.Managers;
using ZalsaTia.ActionsCenter;

namespace galmeTo
{
    /// <summary>
    /// Builds on FMRTEController for its load, defaultSave, setHTMLElementValue, cleanGUIElement
    /// and player/staff table helpers.
    /// </summary>
    internal class ClubController : FMRTEController
    {
        /// <summary>
        /// The club shown on this page; set once in the constructor and read by every loader and
        /// handler.
        /// </summary>
        private Club currentC;
        /// <summary>
        /// Last sub-tab id recorded by load() or load(uid). It starts empty, which is what lets the
        /// first load(uid, true) through, and save branches on it.
        /// </summary>
        private string subTabSelectedID = string.Empty;
        /// <summary>
        /// Set after the first loadClubInformation, so the Tab1 controls are filled once even when
        /// the first tab requested is another one. It is never reset, so later non-Tab1 loads skip
        /// that work.
        /// </summary>
        private bool mainTabLoaded = false;

        /// <summary>
        /// Wrappers bound to iframe elements. Each is passed to cleanGUIElement before a fresh
        /// wrapper for the same element replaces it on the next loadClubInformation or
        /// updateCurrentTeamInfo.
        /// </summary>
        HTMLTable teamRepTable = null;
        HTMLComboBox<string, string> teamInfoCurrentTeamComboBox = null;
        HTMLButton btnChangeTeamStadium = null;
        HTMLButton btnFavorite = null;
        HTMLLabel btnFavoriteIcon = null;
        HTMLButton stadiumLink = null;

        /// <summary>
        /// Team whose reputation and stadium are shown on Tab1, and the target of the team part of
        /// save. It defaults to the club's first team, is replaced when the lCurTeam combo changes,
        /// and stays null if the club has no teams.
        /// </summary>
        Team currentTeam = null;
        
        /// <summary>
        /// Staff gathered by the last loadStaffMembers. The staff contract buttons change exactly
        /// these people, so before Tab4 has been loaded the list is empty and those buttons change
        /// nothing.
        /// </summary>
        private List<Staff> staffList = new List<Staff> ();

        /// <summary>
        /// Passes everything to the base constructor and keeps the club typed as Club for local
        /// use.
        /// </summary>
        public ClubController (Club c, string id,
            WebScriptObject s, ITopBarLinks topBarLinks)
            : base (c, id, s, topBarLinks)
        {
            currentC = c;
        }

        /// <summary>
        /// With userReloaded the current sub-tab is rebuilt through load(uid, false). Otherwise
        /// only the top bar is refreshed and the page's inputs are not rewritten.
        /// </summary>
        public override void reload (bool userReloaded)
        {
            if (userReloaded)
            {
                load (subTabSelectedID, false);
            }
            else
            {
                SetClubColors ();
            }
        }

        /// <summary>
        /// Initial page set-up: refreshes the top bar, binds this.iframe to the team iframe's
        /// document and runs the page's own start-up scripts in order.
        /// </summary>
        public override void load ()
        {
            try {
				SetClubColors ();

                // The iframe is reached through a window global named from controller_HTML_ID. If
                // the result is not a DomHtmlDocument, this.iframe keeps whatever it held before.
                MonoMac.Foundation.NSObject obj = this.scriptObject.EvaluateWebScript ("window.iFrameTeam" + this.controller_HTML_ID + ".contentDocument;");
                if (obj != null && obj is DomHtmlDocument)
                {
                    this.iframe = (DomHtmlDocument)obj;
                }
                ((WebScriptObject)this.iframe).EvaluateWebScript ("LoadPage();");
                // The finances page script runs only when the club's finance data is present and
                // valid; loadClubInformation applies the same check before showing corporate
                // facilities.
                if (this.currentC.Finances != null && this.currentC.Finances.IsValid)
                {
                    ((WebScriptObject)this.iframe).EvaluateWebScript ("LoadPage_Finances();");
                }
                ((WebScriptObject)this.iframe).EvaluateWebScript ("LoadPage_HR();");
                ((WebScriptObject)this.iframe).EvaluateWebScript ("loadData();");

                // Recorded after the scripts run, so a later load(uid, true) returns right after
                // base.load instead of switching away from the first tab.
                this.subTabSelectedID = "Tab1";
            } catch (Exception e) {
                // Any failure, including a null iframe, ends set-up with a message box, and
                // subTabSelectedID then stays as it was.
                MessageBox.Show (Properties.Resources.ErrorReadClubInfo, e.Message);
            }
        }

        /// <summary>
        /// Fills the top bar with the club's name, colours and nation. When the first team has a
        /// named league it also adds a league link; otherwise the separator and second subtitle are
        /// hidden.
        /// </summary>
        private void SetClubColors ()
        {
            try {
                Club c = this.currentC;
				topLinks.SetTopBarTitle (c.Name);
                topLinks.SetTopBarClubColor (c);
	            topLinks.SetTopBarNationLink (c.Nation);
	            // Only the first team's league is consulted. An empty Teams array or a null League
	            // throws here, and the catch below then hides all top bar links.
	            if (c.Teams[0].League.Name != string.Empty)
					topLinks.SetTopBarLeagueLink (c.Teams[0].League);
				else
					topLinks.SetTopBarSeparatorAndSubTitle2_Invisible ();

                // Links are made visible only after every setter above has succeeded.
                this.topLinks.SetTopBarLinksVisible (true);
            } catch (Exception) {
                this.topLinks.SetTopBarLinksVisible (false);
            }
        }

        /// <summary>
        /// Switches to sub-tab uid. Tab1 content is filled on that tab and also on the very first
        /// call whatever the tab, so currentTeam and the Tab1 controls get set up once.
        /// </summary>
        public override void load (string uid, bool loading = false)
        {
            try {
				// base.load runs on every call, even when the early return below then skips the
				// rest.
				base.load (uid, false);

                // A loading call is ignored once a tab is already recorded. For example, after
                // load() has set Tab1, load("Tab3", true) leaves the page on Tab1.
                if (loading && !string.IsNullOrEmpty (subTabSelectedID))
                    return;

                this.subTabSelectedID = uid;

                // Example: a first call load("Tab2") fills the Tab1 info because mainTabLoaded is
                // false, then the finances; a second load("Tab2") fills only the finances.
                if (uid.Equals ("Tab1") || !mainTabLoaded) {
                    this.loadClubInformation ();
                    mainTabLoaded = true;
                }
                if (uid.Equals ("Tab2")) {
                    loadFinances ();
                } else if (uid.Equals ("Tab3")) {
                    loadTeamPlayers ();
                } else if (uid.Equals ("Tab4")) {
                    loadStaffMembers ();
                } else if (!uid.Equals ("Tab1")) {
                    NSAlert alert = new NSAlert ();
                    alert.MessageText = "(Not yet implemented) This will be used by galmeTo or external GUI programs.";
                    alert.InformativeText = uid;
                    alert.RunModal ();
                }
			} catch (Exception e) {
                MessageBox.Show (Properties.Resources.ErrorReadClubInfo, e.Message);
            }
        }

        /// <summary>
        /// Dispatches events raised by the page, comparing evt without regard to case. val carries
        /// a team memory address for team events and is not used by the staff buttons. Unknown
        /// names show a message box, and any exception is shown and written to the error log.
        /// </summary>
        public override void SubTabEvent (string evt, string val)
        {
            try {
                // The team selector sends a memory address, and the loop keeps the last team that
                // matches it. If val is not an integer nothing happens. If no team has that
                // address, team stays null and loadTeamPlayers falls back to the first team.
                if (evt.Equals ("teamTableTeamsCombo", StringComparison.OrdinalIgnoreCase)) {
                    int teamAddress = 0;
                    if (Int32.TryParse (val, out teamAddress)) {
                        Team team = null;
                        foreach (Team t in this.currentC.Teams) {
                            if (t.MemoryAddress == teamAddress) {
                                team = t;
                            }
                        }

                        loadTeamPlayers (team);
                    }
                } else if (evt.Equals ("btnHealTeam", StringComparison.OrdinalIgnoreCase)) {
                    this.btnHealTeam_Click (val);
                } else if (evt.Equals ("btnInspire", StringComparison.OrdinalIgnoreCase)) {
                    this.btnInspire_Click (val);
                } else if (evt.Equals ("btnRemoveBans", StringComparison.OrdinalIgnoreCase)) {
                    this.btnRemoveBans_Click (val);
                } else if (evt.Equals ("btnDestroyTeam", StringComparison.OrdinalIgnoreCase)) {
                    this.btnDestroyTeam_Click (val);
                } else if (evt.Equals ("btnRenew", StringComparison.OrdinalIgnoreCase)) {
                    this.btnRenew_Click (val);
                } else if (evt.Equals ("btnExpire", StringComparison.OrdinalIgnoreCase)) {
                    this.btnExpire_Click (val);
                } else if (evt.Equals ("btnRemoveOneYear", StringComparison.OrdinalIgnoreCase)) {
                    this.btnRemoveOneYear_Click (val);
                } else if (evt.Equals ("btnOneMoreYear", StringComparison.OrdinalIgnoreCase)) {
                    this.btnOneMoreYear_Click (val);
                } else if (evt.Equals ("btnRegisterUEFA", StringComparison.OrdinalIgnoreCase)) {
                    this.btnRegisterUEFA_Click (val);
                } else if (evt.Equals ("btnRemoveIntWithdrawal", StringComparison.OrdinalIgnoreCase)) {
                    this.btnRemoveIntWithdrawal_Click (val);
                } else if (evt.Equals ("btnStaffRenew", StringComparison.OrdinalIgnoreCase)) {
                    this.btnStaffRenew_Click ();
                } else if (evt.Equals ("btnStaffExpire", StringComparison.OrdinalIgnoreCase)) {
                    this.btnStaffExpire_Click ();
                } else if (evt.Equals ("btnStaffRemoveOneYear", StringComparison.OrdinalIgnoreCase)) {
                    this.btnStaffRemoveOneYear_Click ();
                } else if (evt.Equals ("btnStaffOneMoreYear", StringComparison.OrdinalIgnoreCase)) {
                    this.btnStaffOneMoreYear_Click ();
                } else {
                    MessageBox.Show (Properties.Resources.ClubController_UnknownEvent + evt + " :: " + val);
                }
            } catch (Exception e) {
                MessageBox.Show (Properties.Resources.ClubController_ClubSubTabEventCatchMsg, e.Message);
                ErrorLogger.createErrorLog (e);
            }
        }
        
        /// <summary>
        /// Writes the recorded sub-tab's edits back. On Tab1 this is the club status plus two
        /// defaultSave passes, and on Tab2 a single defaultSave pass. Other tabs only get the saved
        /// notice.
        /// </summary>
        public override void save ()
        {
           try
            {
				// The innerHTML of tabwrap is the input to every defaultSave call below.
				NSString divData = (NSString)this.iframe.EvaluateWebScript ("document.getElementById('tabwrap').innerHTML;");
                
                if (subTabSelectedID.Equals ("Tab1"))
                {
                    
                    List<string> validIds = new List<string> ();
                    validIds.Add ("lCurTeamRep");
                    validIds.Add ("lCurTeamPrevRep");
                    validIds.Add ("cSatus");
                    string unmappedContent = string.Empty;

                    // Status is taken straight from the cSatus combo. A value that does not parse
                    // as a ClubStatus leaves the club's status unchanged, and the using block
                    // disposes the combo wrapper.
                    using(HTMLComboBox<string, string> cb = new HTMLComboBox<string, string>(this.iframe, "cSatus"))
                    {
                        string status = cb.SelectedValue;
                        ClubStatus newStatus = ClubStatus.Amateur;
                        
                        if (Enum.TryParse<ClubStatus> (status, out newStatus))
                            this.currentC.Status = newStatus;
                    }
                    
					unmappedContent = string.Empty;
                    // First pass: validIds and a null object are passed. The content it reports as
                    // unmapped is kept for the second pass.
                    string errors = defaultSave ((string)divData, out unmappedContent, null, validIds);
                    
                    // The leftover content is saved onto the team shown on Tab1 with only cSatus
                    // listed, and that pass's errors are appended to the first pass's.
                    if (currentTeam != null && !string.IsNullOrEmpty(unmappedContent))
                    {
                        validIds.Clear();
                        validIds.Add("cSatus");
                        errors += defaultSave(unmappedContent, currentTeam, validIds);
                    }
                    
                    // Errors arrive as one string with one line per problem. Each line is shown as
                    // a browser alert, then the exception is thrown; the catch turns it into a
                    // message box and an error log entry, and the saved notice is skipped.
                    if (!errors.Equals (string.Empty))
                    {
                        foreach (string execute in errors.Split(new string[] { System.Environment.NewLine }, StringSplitOptions.None)) {
                           this.iframe.EvaluateWebScript ("alert(\"" + execute + "\")"); 
                        }
                        
                        throw new Exception (Properties.Resources.cbTeamErrorSaving + errors);
                    }
                }
                else if (subTabSelectedID.Equals ("Tab2"))
                {
                    // Tab2 uses the single-argument defaultSave on the whole tab, with the same
                    // error handling as Tab1.
                    string errors = base.defaultSave ((string)divData);
                    if (!errors.Equals (string.Empty))
                    {
                        foreach (string execute in errors.Split(new string[] { System.Environment.NewLine }, StringSplitOptions.None)) {
                           this.iframe.EvaluateWebScript ("alert(\"" + execute + "\")"); 
                        }
                        
                        throw new Exception (Properties.Resources.cbTeamErrorSaving + errors);
                    }
                }
                
                // Reached only when no errors were reported.
                MainWindowController.getInstance ().setSpanText ("lSaveNotice", Properties.Resources.SavedIntoFMRTEMemory);
            }
            catch (Exception e)
            {
                MessageBox.Show (Properties.Resources.ErrorTextBoxWrongData, e.Message);
                ErrorLogger.createErrorLog (e);
                return;
            }
        }

        /// <summary>
        /// Rebuilds the cSatus options from every ClubStatus value. Each option uses the enum name
        /// as its value and the capital-split form as its label, and the club's current status is
        /// then selected. save parses the same names back with Enum.TryParse.
        /// </summary>
        private void initClubStatusCombo ()
        {
            try {
                StringBuilder opt = new StringBuilder ();

                foreach (ClubStatus status in Enum.GetValues(typeof(ClubStatus))) {
                    string statusStr = StringUtilities.UpperCaseSplit (status.ToString (), " ");
                    opt.Append (string.Format ("<option value={0}>{1}</option>", status, statusStr));
                }

                this.iframe.EvaluateWebScript ("document.getElementById('cSatus').innerHTML = '" + opt.ToString () + "';" +
                     " document.getElementById('cSatus').value = " + this.currentC.Status.ToString () + ";");

            } catch (Exception e) {
                MessageBox.Show (Properties.Resources.ClubController_ErrorInitClubStatusCombo, e.Message);
            }
        }

        /// <summary>
        /// Fills Tab1: the favourite star, the status combo and the club's fields. When the club
        /// has at least one team, it also sets up the team selector with reputation and stadium for
        /// currentTeam.
        /// </summary>
        private void loadClubInformation ()
        {
            try {
                // Runs again on every Tab1 load, so old wrappers are cleaned up before new ones
                // are bound to the same elements.
                cleanGUIElement (btnFavoriteIcon);
                cleanGUIElement (btnFavorite);
                FavoritesManager favoritesManager = FavoritesManager.getInstance ();
                btnFavoriteIcon = new HTMLLabel (iframe, "btnFavoriteIcon");
                btnFavorite = new HTMLButton (iframe, "btnFavorite");
                // The star's CSS class holds the toggle state. star-off adds the club to
                // favourites and switches to star-on; any other class removes it and switches to
                // star-off.
                btnFavorite.OnButtonClicked_Changed += (A_1, A_2) => 
            {
                    if (btnFavoriteIcon.Class.Equals ("star-off", StringComparison.OrdinalIgnoreCase)) {
                        favoritesManager.AddItem (currentC.ID, HTMLPageTypes.Teams, currentC.ShortName);
                        btnFavoriteIcon.Class = "star-on";
                    } else {
                        favoritesManager.RemoveItem (currentC.ID, HTMLPageTypes.Teams);
                        btnFavoriteIcon.Class = "star-off";
                    }
                };

                // The initial state comes from the favourites manager, so the star matches a
                // favourite saved earlier.
                if (favoritesManager.HasItem (this.currentC.ID, HTMLPageTypes.Teams)) {
                    this.btnFavoriteIcon.Class = "star-on";
                } else {
                    this.btnFavoriteIcon.Class = "star-off";
                }

                initClubStatusCombo ();

                setHTMLElementValue ("txtName", currentC.Name);
                setHTMLElementValue ("txt_id", string.Empty + currentC.ID);
                setHTMLElementValue ("txt_Chairman", string.Empty + currentC.ChairmanStatus);
                setHTMLElementValue ("txt_yearFounded", string.Empty + currentC.YearFounded);
                setHTMLElementValue ("txtAvgAttend", string.Empty + currentC.AverageAttendance);
                setHTMLElementValue ("txtNation", string.Empty + currentC.Nation);
                setHTMLElementValue ("txtMaxAttend", string.Empty + currentC.MaximumAttendance);
                setHTMLElementValue ("txtMinAttend", string.Empty + currentC.MinimumAttendance);
                setHTMLElementValue ("txtTG", string.Empty + currentC.TrainingGround);
                setHTMLElementValue ("txtMorale", string.Empty + currentC.Morale);
                setHTMLElementValue ("txtYR", string.Empty + currentC.YouthRecruitment);
                setHTMLElementValue ("txtYS", string.Empty + currentC.YouthSetup);
                setHTMLElementValue ("txtYA", string.Empty + currentC.YouthAcademy);

                // Corporate facilities is filled only when finance data is valid; otherwise txtCYA
                // keeps whatever the page holds.
                if (currentC.Finances != null && currentC.Finances.IsValid) {
                    setHTMLElementValue ("txtCYA", string.Empty + currentC.Finances.CorporateFacilities);
                }

                cleanGUIElement (teamRepTable);
                cleanGUIElement (teamInfoCurrentTeamComboBox);
                this.teamRepTable = new HTMLTable (iframe, "tbTeamReputation");
                this.teamInfoCurrentTeamComboBox = new HTMLComboBox<string, string> (iframe, "lCurTeam");
                Team[] teams = currentC.Teams;
                // Team-dependent controls are set up only for a non-empty team array with a
                // non-null first entry. Otherwise the reputation table is collapsed and
                // currentTeam is left as it was.
                if (teams != null && teams.Length > 0 && teams [0] != null) {

                    cleanGUIElement (btnChangeTeamStadium);
                    btnChangeTeamStadium = new HTMLButton (iframe, "txtTeamStadium");

                    // The stadium field acts as a button that opens a stadium search. A chosen int
                    // id replaces currentTeam's stadium and refreshes the display; cancelling, or
                    // a non-int result, changes nothing.
                    btnChangeTeamStadium.OnButtonClicked_Changed += (A_1, A_2) => 
                        {
                            if (currentTeam == null)
                                return;

                            Window_SearchNamesController search = new Window_SearchNamesController ();
                            search.searchType = Window_SearchNamesController.SearchType.Stadiums;
                            search.lblTitle = AppWindows.mainFrm.getString ("Edit_Stadium");
                            search.LabelInfo = AppWindows.mainFrm.getString ("msgchangeClubTeamStadium");
                            if (search.ShowDialog ()) {
                                if (search.returnObj is int) {
                                    int stadiumID = (int)search.returnObj;
                                    this.currentTeam.Stadium = new Stadium (stadiumID);
                                    this.updateCurrentTeamInfo ();
                                }
                            }
                        };

                    teamRepTable.Visibility = Visibility.Visible;
                    // The selector is filled before currentTeam is defaulted. With currentTeam
                    // null it still selects the first team, which is assigned just below, so the
                    // combo and currentTeam agree.
                    initTeamPlayers_TeamsCombo (currentTeam, "lCurTeam");
                    if (currentTeam == null) {
                        currentTeam = teams [0];
                    }

                    updateCurrentTeamInfo ();
                        

                    // On a new selection a fresh Team is built from the selected memory address
                    // rather than taken from currentC.Teams. int.Parse relies on the option values
                    // being the addresses written by initTeamPlayers_TeamsCombo.
                    teamInfoCurrentTeamComboBox.OnSelectedItem_Changed += (sender, e) => 
                    {
                        currentTeam = new Team (int.Parse (teamInfoCurrentTeamComboBox.SelectedValue));
                        updateCurrentTeamInfo();
                    };
                } else {
                    teamRepTable.Visibility = Visibility.Collapsed;
                }
            } catch (Exception e) {
                MessageBox.Show (Properties.Resources.ErrorLoadingBasicClubInfo, e.Message);
                ErrorLogger.createErrorLog (e);
            }
        }
        
        /// <summary>
        /// Shows currentTeam's reputation, previous reputation and stadium, and expects currentTeam
        /// to be set. When a stadium exists, its icon becomes a button that opens it in a new tab;
        /// with no stadium the name is cleared and the link dropped.
        /// </summary>
        void updateCurrentTeamInfo()
        {
            setHTMLElementValue ("lCurTeamPrevRep", string.Empty + currentTeam.PreviousReputation);
            setHTMLElementValue ("lCurTeamRep", string.Empty + currentTeam.Reputation);
            if (currentTeam.Stadium != null) {
                setHTMLElementValue ("txtTeamStadium", string.Empty + currentTeam.Stadium.Name);
                cleanGUIElement (stadiumLink);
                stadiumLink = new HTMLButton (iframe, "timgStadium");

                // The handler reads currentTeam.Stadium at click time, so it follows a later
                // stadium change made through the search dialog.
                stadiumLink.OnButtonClicked_Changed += (A_1, A_2) => 
                    {
                        Stadium stadium = currentTeam.Stadium;
                        if (stadium == null)
                            return;

                        MainWindowController.getInstance().addNewStadiumTab(stadium.ID, stadium);
                    };
            } else {
                setHTMLElementValue ("txtTeamStadium", string.Empty);
                stadiumLink = null;
            }
        }

        /// <summary>
        /// Fills Tab2 from currentC.Finances without a null check; if Finances is null, the catch
        /// shows the finance loading error.
        /// </summary>
        private void loadFinances ()
        {
            try {
                setHTMLElementValue ("txtCB", string.Empty + currentC.Finances.Balance);
                setHTMLElementValue ("txtCTB", string.Empty + currentC.Finances.RemainingTransferBudget);
                setHTMLElementValue ("txtSTB", string.Empty + currentC.Finances.SeasonTransferBudget);
                setHTMLElementValue ("txtTRMA", string.Empty + currentC.Finances.TransferRevenueMadeAvailable);
                setHTMLElementValue ("txtWB", string.Empty + currentC.Finances.WageBudget);
                setHTMLElementValue ("txtWBU", string.Empty + currentC.Finances.WageBudgetUsed);
                setHTMLElementValue ("txtmaxWage", string.Empty + currentC.Finances.MaxWage);

                // {0:D} formats each embargo date with the current culture's long date pattern.
                setHTMLElementValue ("txtEmbargoStart", string.Empty + string.Format ("{0:D}", currentC.Finances.EmbargoStartDate));
                setHTMLElementValue ("txtEmbargoEnd", string.Empty + string.Format ("{0:D}", currentC.Finances.EmbargoEndDate));
                setHTMLElementValue ("txtEmbargoAppealDate", string.Empty + string.Format ("{0:D}", currentC.Finances.EmbargoAppealDate));


                // The balance currency comes from the app settings. The remaining transfer budget
                // uses the converter's current symbol, split at capitals.
                executarJS ("document.getElementById(\"balanceCurrency\").innerHTML = \"" + AppPaths.Settings.Currency.Symbol + "\";");
                executarJS ("document.getElementById(\"remTransferCurrency\").innerHTML = \"" + StringUtilities.UpperCaseSplit (CurrencyConverter.GetCurrentCurrencySymb (true), " ") + "\";");
            } catch (Exception e) {
                MessageBox.Show (Properties.Resources.ErrorLoadingFinances, e.Message);
            }
        }

        /// <summary>
        /// Builds staffList in a fixed order: Chairman, ManDirectors, each team's Manager, Coaches,
        /// Physio and Scouts, skipping null groups. It then renders the list into
        /// tableClubPersonDetails.
        /// </summary>
        private void loadStaffMembers ()
        {
            try {
                loadStaffColumns ("tableClubPersonDetails", FMRTEController.PersonColumns.teamList);
                // Cleared first, so reloading Tab4 replaces the list instead of appending
                // duplicates.
                this.staffList.Clear ();

                // Chairman
                if (this.currentC.Chairman != null) {
                    this.staffList.Add (this.currentC.Chairman);
                }

                // Man Directors
                if (this.currentC.ManDirectors != null) {
                    this.staffList.AddRange (this.currentC.ManDirectors);
                }

                // Team Managers
                foreach (Team team in this.currentC.Teams) {
                    // One manager per team that has one, in the order of currentC.Teams.
                    Staff manager = team.Manager;
                    if (manager != null) {
                        this.staffList.Add (manager);
                    }
                }

                // Coaches
                if (this.currentC.Coaches != null) {
                    this.staffList.AddRange (this.currentC.Coaches);
                }

                // Physio
                if (this.currentC.Physio != null) {
                    this.staffList.AddRange (this.currentC.Physio);
                }

                // Scouts
                if (this.currentC.Scouts != null) {
                    this.staffList.AddRange (this.currentC.Scouts);
                }

                setStaffMembers (this.staffList, "tableClubPersonDetails", FMRTEController.PersonColumns.teamList);
            } catch (Exception e) {
                MessageBox.Show (e.Message);
            }
        }

        /// <summary>
        /// Pushes every contracted staff member's expiry four years later; for example, a contract
        /// ending in one year then ends in five. Staff without a contract are skipped, and no table
        /// is reloaded.
        /// </summary>
        private void btnStaffRenew_Click ()
        {
            try {
                if (this.staffList == null)
                    return;

                foreach (Staff st in staffList) {
                    if (st.HasContract)
                        st.Contract.ContractExpiryDate = st.Contract.ContractExpiryDate.AddYears (4);
                }

                MainWindowController.getInstance ().setSpanText ("lSaveNotice", AppWindows.mainFrm.getString ("ContractUpdated", "iStaffName"));
            } catch (Exception e) {
                MessageBox.Show (Properties.Resources.ClubController_ErrorRenewing, e.Message);
                ErrorLogger.createErrorLog (e);
            }
        }

        /// <summary>
        /// Sets each contracted staff member's expiry to the game date, read fresh for each person.
        /// </summary>
        private void btnStaffExpire_Click ()
        {
            try {
                if (this.staffList == null)
                    return;

                foreach (Staff st in this.staffList) {
                    if (st.HasContract)
                        st.Contract.ContractExpiryDate = GameSession2.GetGameDate ();
                }

                MainWindowController.getInstance ().setSpanText ("lSaveNotice", AppWindows.mainFrm.getString ("ContractExpired", "iStaffName"));
            } catch (Exception e) {
                MessageBox.Show (Properties.Resources.ClubController_ErrorExpiring, e.Message);
                ErrorLogger.createErrorLog (e);
            }
        }

        /// <summary>
        /// Adds one year to each contracted staff member's expiry date.
        /// </summary>
        private void btnStaffOneMoreYear_Click ()
        {
            try {
                if (this.staffList == null)
                    return;

                foreach (Staff st in this.staffList) {
                    if (st.HasContract)
                        st.Contract.ContractExpiryDate = st.Contract.ContractExpiryDate.AddYears (1);
                }

                MainWindowController.getInstance ().setSpanText ("lSaveNotice", AppWindows.mainFrm.getString ("ContractUpdatedForNextYear", "iStaffName"));
            } catch (Exception e) {
                MessageBox.Show (Properties.Resources.ClubController_ErrorSettingOneMore, e.Message);
                ErrorLogger.createErrorLog (e);
            }
        }

        /// <summary>
        /// Brings each contracted staff member's expiry one year earlier, but only when at least a
        /// whole year remains, as traced in btnRemoveOneYear_Click.
        /// </summary>
        private void btnStaffRemoveOneYear_Click ()
        {
            try {
                if (this.staffList == null)
                    return;

                MessageBox.Show (GameSession2.GetGameDate ().Year.ToString ());

                foreach (Staff st in this.staffList) {
                    if (st.HasContract) {
                        // remaining is the gap in ticks. Read as a DateTime counted from year 1,
                        // its Year is one more than the whole years in the gap. Example: 2.5 years
                        // left gives Year 3, and 3 minus 1 is above 0, so the contract loses a
                        // year and still has 1.5 left. 0.8 years gives Year 1, so that contract is
                        // kept. Expired contracts, where remaining is 0 or less, are never moved.
                        long remaining = st.Contract.ContractExpiryDate.Ticks - GameSession2.GetGameDate ().Ticks;
                        if (remaining > 0 && new DateTime (remaining).Year - 1 > 0)
                            st.Contract.ContractExpiryDate = st.Contract.ContractExpiryDate.AddYears (-1);
                    }
                }

                MainWindowController.getInstance ().setSpanText ("lSaveNotice", AppWindows.mainFrm.getString ("ContractUpdatedForPreviousYear", "iStaffName"));
            } catch (Exception e) {
                MessageBox.Show (Properties.Resources.ClubController_ErrorRemovingOne, e.Message);
                ErrorLogger.createErrorLog (e);
            }
        }

        /// <summary>
        /// Renders a team's players into table_team and syncs the cSelectTeam combo to that team.
        /// With no team given, the club's first team is used, and an empty Teams array ends in the
        /// catch's message box.
        /// </summary>
        private void loadTeamPlayers (Team team = null)
        {
            try {
                if (team == null) {
                    team = this.currentC.Teams.First ();
                }

                if (team == null)
                    return;

                // The combo is refilled on every call, so its selection matches the team being
                // shown.
                initTeamPlayers_TeamsCombo (team);
                loadPlayerColumns ("table_team", FMRTEController.PersonColumns.teamList);
                setPlayers (team.Players, "table_team", FMRTEController.PersonColumns.teamList);
            } catch (Exception e) {
                MessageBox.Show (e.Message);
            }
        }

        /// <summary>
        /// Writes one option per club team into the given select element, with the team's memory
        /// address as the value. It then selects selectedTeam, or the first team when none is
        /// given.
        /// </summary>
        private void initTeamPlayers_TeamsCombo (Team selectedTeam, string comboID = "cSelectTeam")
        {
            try {
                string teamType;
                sbyte team_type;
                string result;

                StringBuilder opt = new StringBuilder ();

                if (selectedTeam == null) {
                    selectedTeam = currentC.Teams.First ();
                }

                foreach (Team t in currentC.Teams) {
                    team_type = t.Type;
                    teamType = string.Empty;
                    result = string.Empty;

                    // The type label is looked up by a key built from the type; for example, type
                    // 2 gives teamTypeCombo20. A result equal to the key itself counts as not
                    // found and is replaced by the teamTypeCombo0 text.
                    if ((teamType = AppWindows.mainFrm.getString ("teamTypeCombo" + team_type + "0", string.Empty + team_type)) != "teamTypeCombo" + team_type + "0") {
                    } else {
                        teamType = AppWindows.mainFrm.getString ("teamTypeCombo0");
                    }

                    // Type 0, or an empty label, shows only the club's short name.
                    if (teamType.Length > 0 && team_type != 0) {
                        result = currentC.ShortName + " (" + teamType;
                    } else {
                        result = currentC.ShortName;
                    }

                    opt.Append (string.Format ("<option value={0}>{1}</option>", t.MemoryAddress, result));
                }

                // Options are written as innerHTML and the value is set afterwards, both in one
                // script run in the iframe.
                this.iframe.EvaluateWebScript ("document.getElementById(\"" + comboID + "\").innerHTML = \"" + opt.ToString () +
                                              "\"; document.getElementById(\"" + comboID + "\").value = '" + selectedTeam.MemoryAddress + "';");

            } catch (Exception e) {
                MessageBox.Show (Properties.Resources.TeamsErrorStarting, e.Message);
            }
        }

        /// <summary>
        /// Parses a memory address and returns the first club team with that address. It returns
        /// null when the text is not an int or nothing matches, and every team button handler then
        /// returns silently.
        /// </summary>
        private Team GetTeamByAddress (string teamAddrStr)
        {
            int teamAddress = 0;
            if (Int32.TryParse (teamAddrStr, out teamAddress)) {
                foreach (Team t in this.currentC.Teams) {
                    if (t.MemoryAddress == teamAddress) {
                        return t;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Pattern shared by the action buttons below: the action is applied to each player by
        /// memory address, the team table is reloaded to show the result, then the notice is set.
        /// An exception for one player stops the loop, and players already handled keep the change.
        /// </summary>
        private void btnHealTeam_Click (string teamAddrStr)
        {
            try {
                Team t = this.GetTeamByAddress (teamAddrStr);
                if (t == null)
                    return;

                foreach (Player p in t.Players) {
                    ActionManager.ApplyTo ("40", p.MemoryAddress, DestinationType.Player);
                }

                this.loadTeamPlayers (t);

                MainWindowController.getInstance ().setSpanText ("lSaveNotice", AppWindows.mainFrm.getString ("msgRTEActionApplied", "RTE_RemoveFatigue"));
            } catch (Exception e) {
                MessageBox.Show (Properties.Resources.ClubController_ErrorAppliedMsg + Properties.Resources.RTE_RemoveFatigue, e.Message);
            }
        }

        /// <summary>
        /// Same pattern as btnHealTeam_Click, with a different action id and notice text.
        /// </summary>
        private void btnInspire_Click (string teamAddrStr)
        {
            try {
                Team t = this.GetTeamByAddress (teamAddrStr);
                if (t == null)
                    return;

                foreach (Player p in t.Players) {
                    ActionManager.ApplyTo ("20", p.MemoryAddress, DestinationType.Player);
                }

                this.loadTeamPlayers (t);

                MainWindowController.getInstance ().setSpanText ("lSaveNotice", AppWindows.mainFrm.getString ("msgRTEActionApplied", "inspirepl"));
            } catch (Exception e) {
                MessageBox.Show (Properties.Resources.ClubController_ErrorAppliedMsg + Properties.Resources.Inspire_capital, e.Message);
            }
        }

        /// <summary>
        /// Same pattern as btnHealTeam_Click, with its own action id and notice text.
        /// </summary>
        private void btnRemoveBans_Click (string teamAddrStr)
        {
            try {
                Team t = this.GetTeamByAddress (teamAddrStr);
                if (t == null)
                    return;

                foreach (Player p in t.Players) {
                    ActionManager.ApplyTo ("53", p.MemoryAddress, DestinationType.Player);
                }

                this.loadTeamPlayers (t);

				MainWindowController.getInstance ().setSpanText ("lSaveNotice", AppWindows.mainFrm.getString ("msgRTEActionApplied", "RTE_RemoveBans"));
            } catch (Exception e) {
                MessageBox.Show (Properties.Resources.ClubController_ErrorAppliedMsg + Properties.Resources.RTE_RemoveBans, e.Message);
            }
        }

        /// <summary>
        /// Same pattern as btnHealTeam_Click, with its own action id and notice text.
        /// </summary>
        private void btnDestroyTeam_Click (string teamAddrStr)
        {
            try {
                Team t = this.GetTeamByAddress (teamAddrStr);
                if (t == null)
                    return;

                foreach (Player p in t.Players) {
                    ActionManager.ApplyTo ("54", p.MemoryAddress, DestinationType.Player);
                }

                this.loadTeamPlayers (t);
				
                MainWindowController.getInstance ().setSpanText ("lSaveNotice", AppWindows.mainFrm.getString ("msgRTEActionApplied", "RTE_DestroyTeam"));
            } catch (Exception e) {
                MessageBox.Show (Properties.Resources.ClubController_ErrorAppliedMsg + Properties.Resources.RTE_DestroyTeam, e.Message);
            }
        }

        /// <summary>
        /// Adds four years to each contracted player's expiry, then reloads the team table so the
        /// new dates appear.
        /// </summary>
        private void btnRenew_Click (string teamAddrStr)
        {
            try {
                Team t = this.GetTeamByAddress (teamAddrStr);
                if (t == null)
                    return;

                foreach (Player p in t.Players) {
                    if (p.HasContract)
                        p.Contract.ContractExpiryDate = p.Contract.ContractExpiryDate.AddYears (4);
                }

                this.loadTeamPlayers (t);

                MainWindowController.getInstance ().setSpanText ("lSaveNotice", AppWindows.mainFrm.getString ("ContractUpdated", "cRenew"));
            } catch (Exception e) {
                MessageBox.Show (Properties.Resources.ClubController_ErrorColumnRenew, e.Message);
            }
        }

        /// <summary>
        /// Sets each contracted player's expiry to the game date, read fresh for each player, then
        /// reloads the table.
        /// </summary>
        private void btnExpire_Click (string teamAddrStr)
        {
            try {
                Team t = this.GetTeamByAddress (teamAddrStr);
                if (t == null)
                    return;

                foreach (Player p in t.Players) {
                    if (p.HasContract)
                        p.Contract.ContractExpiryDate = GameSession2.GetGameDate ();
                }

                this.loadTeamPlayers (t);

				MainWindowController.getInstance ().setSpanText ("lSaveNotice", AppWindows.mainFrm.getString ("ContractExpired", "cExpire"));
            } catch (Exception e) {
                MessageBox.Show (Properties.Resources.ClubController_ErrorTitle, e.Message);
            }
        }

        /// <summary>
        /// Adds one year to each contracted player's expiry, then reloads the table.
        /// </summary>
        private void btnOneMoreYear_Click (string teamAddrStr)
        {
            try {
                Team t = this.GetTeamByAddress (teamAddrStr);
                if (t == null)
                    return;

                foreach (Player p in t.Players) {
                    if (p.HasContract)
                        p.Contract.ContractExpiryDate = p.Contract.ContractExpiryDate.AddYears (1);
                }

                this.loadTeamPlayers (t);
			
				MainWindowController.getInstance ().setSpanText ("lSaveNotice", AppWindows.mainFrm.getString ("ContractUpdatedForNextYear", "cExpireOneMoreYear"));
            } catch (Exception e) {
                MessageBox.Show (Properties.Resources.ClubController_ErrorColumnOneMore, e.Message);
            }
        }

        /// <summary>
        /// Same whole-year guard as btnStaffRemoveOneYear_Click: a player loses a year only if at
        /// least a full year remains before expiry.
        /// </summary>
        private void btnRemoveOneYear_Click (string teamAddrStr)
        {
            try {
                Team t = this.GetTeamByAddress (teamAddrStr);
                if (t == null)
                    return;

                foreach (Player p in t.Players) {
                    if (p.HasContract) {
                        long remaining = p.Contract.ContractExpiryDate.Ticks - GameSession2.GetGameDate ().Ticks;
                        if (remaining > 0 && new DateTime (remaining).Year - 1 > 0)
                            p.Contract.ContractExpiryDate = p.Contract.ContractExpiryDate.AddYears (-1);
                    }
                }

                this.loadTeamPlayers (t);
			
				MainWindowController.getInstance ().setSpanText ("lSaveNotice", AppWindows.mainFrm.getString ("ContractUpdatedForPreviousYear", "cRemoveOneYear"));
            } catch (Exception e) {
                MessageBox.Show (Properties.Resources.ClubController_ErrorColumnRemOne, e.Message);
            }
        }

        /// <summary>
        /// Calls RemoveIntWithdrawal on each player. Unlike the contract and action handlers, it
        /// neither reloads the table nor sets the save notice.
        /// </summary>
        private void btnRemoveIntWithdrawal_Click (string teamAddrStr)
        {
            try {
                Team t = this.GetTeamByAddress (teamAddrStr);
                if (t == null)
                    return;

                foreach (Player p in t.Players) {
                    p.RemoveIntWithdrawal ();
                }
            } catch (Exception e) {
                MessageBox.Show (Properties.Resources.ErrorRemoveIntWithdrawalDates, e.Message);
            }
        }

        /// <summary>
        /// Calls RegisterToUEFA on each player. Like btnRemoveIntWithdrawal_Click, it does not
        /// reload the table or set the notice.
        /// </summary>
        private void btnRegisterUEFA_Click (string teamAddrStr)
        {
            try {
                Team t = this.GetTeamByAddress (teamAddrStr);
                if (t == null)
                    return;

                foreach (Player p in t.Players) {
                    p.RegisterToUEFA ();
                }
            } catch (Exception e) {
                MessageBox.Show (Properties.Resources.ErrorRegisterUEFA, e.Message);
            }
        }
    }
}
