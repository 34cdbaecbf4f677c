/*
 * Drives one relation-editing row inside a WebKit-hosted HTML page. It binds HTML controls whose
 * ids come from the owner object id and the relation index, fills the relation-type combo, and
 * writes the edited type, value and target object back to the Relation it was given. The
 * constructor builds the controls, load(bool) fills the combo and shows the stored target, and
 * save() copies the edits back. Choosing a type changes which fields show and what kind of target
 * is expected, and the change button opens a search dialog of that kind. detectedType and
 * ObjectAddress are the state these handlers share. Two small helper types, a DOM listener and a
 * row holder, sit alongside.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using ZalsaTia.Converters;
using ZalsaTia.GameObjects;
using FMRTE_MacOS;
using MonoMac.Foundation;
using MonoMac.Security;
using MonoMac.WebKit;

namespace galmeTo
{
    /// <summary>
    /// Edits the Relation passed in by reference, but only save() writes to it, so a controller
    /// dropped without save() leaves the relation unchanged.
    /// </summary>
    class RelationController : FMRTEController
    {
        /// <summary>
        /// Kind of the current target, set by showObjectTypeName or by a type change. It picks the
        /// search dialog mode and decides whether changing the type clears the chosen target.
        /// </summary>
        private RelationObjectType detectedType;

        /// <summary>
        /// These wrappers point at elements that already exist in the iframe, found by the ids
        /// built in initUI.
        /// </summary>
        private HTMLLabel txtObjectName;
        private HTMLLabel lblObject;
        private HTMLButton btnChangeObject;
        private HTMLLabel lblValue;
        private HTMLTextInput txtValue;
        /// <summary>
        /// Items pair a RelationType key with its display text, and SelectedValue gives the key.
        /// </summary>
        private HTMLComboBox<RelationType, string> cmbType;

        Relation relation = null;
        /// <summary>
        /// Address of the target chosen or loaded for this row. -1 means no target is pending, and
        /// save() then leaves the relation's stored address as it was.
        /// </summary>
        int ObjectAddress = -1;
        /// <summary>
        /// Together with ObjectID, this makes element ids and script arguments distinct for each
        /// relation row.
        /// </summary>
        int RelationIndex = 0;
        int ObjectID = 0;
        /// <summary>
        /// Records which list of types fillCombo last offered.
        /// </summary>
        private bool isPerson;
        
        /// <summary>
        /// Listener that forwards a DOM event to the main window's save-game handler.
        /// </summary>
        public SaveGameButtonClickListener saveGameListener = new SaveGameButtonClickListener();

        /// <summary>
        /// The base receives the relation's memory address as text. Any exception during setup is
        /// logged and shown in a message box, which can leave the controller only partly built.
        /// </summary>
        internal RelationController(Relation r, int relationIndex, int objectId, DomHtmlDocument parentIFrame,
            WebScriptObject s,ITopBarLinks topBarLinks)
            : base("" + r.MemoryAddress,s, topBarLinks)
        {
            try
            {
                iframe = parentIFrame;
                this.relation = r;
                RelationIndex = relationIndex;
                ObjectID = objectId;
                // Runs page script that finds the row around an element whose id contains
                // objectId, then assigns RelationIndex to that row's background colour style.
                executarJS("var rowToDeselect = findParentRow(searchCleanXPath(\"//*[contains(@id,'"+ objectId +
                           "')]\")); rowToDeselect.style.backgroundColor = '"+RelationIndex+"';");
                // Controls are bound only after iframe is set, because each control wrapper is
                // built against it.
                initUI();
                

            }
            catch (Exception ex)
            {
                ErrorLogger.createErrorLog(ex);
                MessageBox.Show("Error while initializing window component: " + ex.Message);
            }
        }

        /// <summary>
        /// Disposes the six control wrappers. Any exception, for example from a control that initUI
        /// never assigned, is logged and shown instead of being thrown.
        /// </summary>
        internal void Dispose()
        {
            try
            {
                txtObjectName.Dispose();
                lblObject.Dispose();
                btnChangeObject.Dispose();
                lblValue.Dispose();
                txtValue.Dispose();
                cmbType.Dispose();
            }
            catch (Exception ex)
            {
                ErrorLogger.createErrorLog(ex);
                MessageBox.Show("Error while initializing window component: " + ex.Message);
            }
        }

        /// <summary>
        /// Replaces the held control wrappers with new ones bound to this row's elements, and hooks
        /// the combo and button events. A failure is logged and shown, and any controls after the
        /// failing step stay unbound.
        /// </summary>
        private void initUI()
        {
            try
            {
                // Each currently held control goes through cleanGUIElement before a new wrapper
                // replaces it.
                cleanGUIElement(cmbType);
                cleanGUIElement(lblObject);
                cleanGUIElement(txtObjectName);
                cleanGUIElement(lblValue);
                cleanGUIElement(txtValue);
                cleanGUIElement(btnChangeObject);

                // Ids follow prefix + ObjectID + "ID" + RelationIndex, so ObjectID 42 with index 3
                // gives "relRel42ID3". The "ID" separator keeps ObjectID 1 with index 23
                // ("relRel1ID23") apart from 12 with 3 ("relRel12ID3").
                string idCmbType = "relRel" + ObjectID + "ID" + RelationIndex;
                string idLblObject = "relLbl" + ObjectID + "ID" + RelationIndex;
                string idTxtObjectName = "relTxt" + ObjectID + "ID" + RelationIndex;
                string idTxtObjectValue = "relTxtValue" + ObjectID + "ID" + RelationIndex;
                string idLblObjectValue = "relLblValue" + ObjectID + "ID" + RelationIndex;
                string idBtnChangeObject = "relBtnChange" + ObjectID + "ID" + RelationIndex;
                

                cmbType = new HTMLComboBox<RelationType, string>(iframe, idCmbType);
                // Every selection change runs cmbType_SelectionChanged, which shows or hides
                // fields and may clear the chosen target.
                cmbType.OnSelectedItem_Changed += new EventHandler(cmbType_SelectionChanged);

                lblObject = new HTMLLabel(iframe, idLblObject);
                txtObjectName = new HTMLLabel(iframe, idTxtObjectName);

                lblValue = new HTMLLabel(iframe, idLblObjectValue);
                txtValue = new HTMLTextInput(iframe, idTxtObjectValue);

                btnChangeObject = new HTMLButton(iframe, idBtnChangeObject);
                // Clicking the change button opens the search dialog set up for detectedType.
                btnChangeObject.OnButtonClicked_Changed += new EventHandler(btnChangeObject_Click);
            }
            catch (Exception ex)
            {
                ErrorLogger.createErrorLog(ex);
                MessageBox.Show("Error while initializing window component: " + ex.Message);
            }
        }

        /// <summary>
        /// Sets up a search dialog matching the expected target kind, then stores the object the
        /// user picks in ObjectAddress and shows its name. If the dialog is cancelled or returns a
        /// non-int, nothing changes.
        /// </summary>
        private void btnChangeObject_Click(object sender, EventArgs e)
        {
            try
            {
                Window_SearchNamesController srch = new Window_SearchNamesController();

                if (detectedType == RelationObjectType.Person)
                {
                    srch.searchType = Window_SearchNamesController.SearchType.Persons;
                    srch.lblTitle = AppWindows.mainFrm.getString("win_search_persons_title");
                    srch.LabelInfo = AppWindows.mainFrm.getString("win_search_persons_info");
                }
                else if (detectedType == RelationObjectType.Country)
                {
                    srch.searchType = Window_SearchNamesController.SearchType.Nations;
                    srch.lblTitle = AppWindows.mainFrm.getString("win_search_countries_title");
                    srch.LabelInfo = AppWindows.mainFrm.getString("win_search_countries_info");
                }
                else if (detectedType == RelationObjectType.Team)
                {
                    srch.searchType = Window_SearchNamesController.SearchType.Teams;
                    srch.lblTitle = AppWindows.mainFrm.getString("win_search_teams_title");
                    srch.LabelInfo = AppWindows.mainFrm.getString("win_search_teams_info");
                }
                else if (detectedType == RelationObjectType.Club)
                {
                    // Club uses the clubs search, while ClubV2 below uses the teams search with
                    // the same team texts. Other, or any kind not listed, keeps the dialog's
                    // default search type.
                    srch.searchType = Window_SearchNamesController.SearchType.Clubs;
                    srch.lblTitle = AppWindows.mainFrm.getString("win_search_teams_title");
                    srch.LabelInfo = AppWindows.mainFrm.getString("win_search_teams_info");
                }
                else if (detectedType == RelationObjectType.ClubV2)
                {
                    srch.searchType = Window_SearchNamesController.SearchType.Teams;
                    srch.lblTitle = AppWindows.mainFrm.getString("win_search_teams_title");
                    srch.LabelInfo = AppWindows.mainFrm.getString("win_search_teams_info");
                }

                // Only an accepted dialog whose result is an int goes on to change the target.
                if (srch.ShowDialog())
                {
                    if (srch.returnObj is int)
                    {
                        // For people, the returned address is matched against player records
                        // first, then staff records, by their record MemoryAddress.
                        if (detectedType == RelationObjectType.Person)
                        {
                            Player p = null;
                            Staff s = null;

                            if ((p = DataLoader.Players.Find(delegate(Player p1) { return p1.MemoryAddress == (int) srch.returnObj; })) !=
                                null)
                            {
                                txtObjectName.Text = p.DisplayedName;
                                // Stores PersonMemoryAddress rather than the returned record
                                // address, because showObjectTypeName identifies people by
                                // PersonMemoryAddress. If neither list matches, the target stays
                                // as it was.
                                ObjectAddress = p.PersonMemoryAddress;
                                lblObject.Content = AppWindows.mainFrm.getString("lbl_relation_name_person");
                            }
                            else if ((s = DataLoader.Staff.Find(delegate(Staff p1) { return p1.MemoryAddress == (int) srch.returnObj; })) !=
                                     null)
                            {
                                txtObjectName.Text = s.DisplayedName;
                                ObjectAddress = s.PersonMemoryAddress;
                                lblObject.Content = AppWindows.mainFrm.getString("lbl_relation_name_staff_member");
                            }
                        }
                        else
                        {
                            // Non-person results are stored as returned and then classified again,
                            // which also updates detectedType. A team picked for a ClubV2 type
                            // becomes Team here, and the selection handler accepts Team for
                            // ClubV2.
                            ObjectAddress = (int) srch.returnObj;
                            showObjectTypeName(ObjectAddress);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.createErrorLog(ex);
                MessageBox.Show("Error while changing relation based object: " + ex.Message);
            }
        }

        /// <summary>
        /// Maps the chosen RelationType to the target kind it needs, shows or hides the value and
        /// target fields, and presets the value for types where it is hidden. It then clears the
        /// target when the new kind does not fit the current one.
        /// </summary>
        private void cmbType_SelectionChanged(object sender, EventArgs e)
        {
            RelationType selectedRelType = cmbType.SelectedValue;

            KeyValuePair<RelationType, string> selectedRelation = new KeyValuePair<RelationType, string>(selectedRelType, string.Empty);

            // Defaults to Person, so any type missing from the switch is treated as needing a
            // person target.
            RelationObjectType currentObjectType = RelationObjectType.Person;

            // Target controls start visible, and only InternationalWithdrawal hides them again
            // below.
            txtObjectName.Visibility = Visibility.Visible;
            lblObject.Visibility = Visibility.Visible;
            btnChangeObject.Visibility = Visibility.Visible;
            
           


            switch (selectedRelation.Key)
            {
                case RelationType.LikesClub:
                case RelationType.DeslikesClub:
                case RelationType.RivalClub:
                    currentObjectType = RelationObjectType.Club;
                    txtValue.Visibility = Visibility.Visible;
                    lblValue.Visibility = Visibility.Visible;
                    break;
                case RelationType.LikesPerson:
                case RelationType.DeslikesPerson:
                    currentObjectType = RelationObjectType.Person;
                    txtValue.Visibility = Visibility.Visible;
                    lblValue.Visibility = Visibility.Visible;                  
                    break;
                case RelationType.OtherNationality:
                    currentObjectType = RelationObjectType.Country;
                    // Types whose value field is hidden get a preset in txtValue, because save()
                    // parses that text into the stored byte. The presets here are 0, 127 or 255,
                    // all within byte range.
                    txtValue.Visibility = Visibility.Hidden;
                    lblValue.Visibility = Visibility.Hidden;
                    txtValue.Text = "0";
                    break;
                case RelationType.LikesCountry_15_21:
                    currentObjectType = RelationObjectType.Country;
                    txtValue.Visibility = Visibility.Hidden;
                    lblValue.Visibility = Visibility.Hidden;
                    txtValue.Text = "127";
                    break;
                case RelationType.LikesCountry_0_21:
                    currentObjectType = RelationObjectType.Country;
                    txtValue.Visibility = Visibility.Hidden;
                    lblValue.Visibility = Visibility.Hidden;
                    txtValue.Text = "255";
                    break;
                case RelationType.FormedAtClub_15_21:
                    currentObjectType = RelationObjectType.ClubV2;
                    txtValue.Visibility = Visibility.Hidden;
                    lblValue.Visibility = Visibility.Hidden;
                    txtValue.Text = "127";
                    break;
                case RelationType.FormedAtClub_0_21:
                    currentObjectType = RelationObjectType.ClubV2;
                    txtValue.Visibility = Visibility.Hidden;
                    lblValue.Visibility = Visibility.Hidden;
                    txtValue.Text = "255";
                    break;
                case RelationType.LibertadoresRegistration:
                    currentObjectType = RelationObjectType.ClubV2;
                    txtValue.Visibility = Visibility.Hidden;
                    lblValue.Visibility = Visibility.Hidden;
                    txtValue.Text = "0";
                    break;
                case RelationType.UEFARegistration:
                    currentObjectType = RelationObjectType.ClubV2;
                    txtValue.Visibility = Visibility.Hidden;
                    lblValue.Visibility = Visibility.Hidden;
                    txtValue.Text = "0";
                    break;
                case RelationType.SquadRegistration:
                    currentObjectType = RelationObjectType.ClubV2;
                    txtValue.Visibility = Visibility.Hidden;
                    lblValue.Visibility = Visibility.Hidden;
                    txtValue.Text = "0";
                    break;
                case RelationType.LeagueRegistration:
                    currentObjectType = RelationObjectType.ClubV2;
                    txtValue.Visibility = Visibility.Visible;
                    lblValue.Visibility = Visibility.Visible;
                    // Only LeagueRegistration relabels the value field. The other visible-value
                    // types keep whatever label text was already shown.
                    lblValue.Content = "Games";
                    break;
                case RelationType.GamesPlayed:
                    currentObjectType = RelationObjectType.Club;
                    txtValue.Visibility = Visibility.Visible;
                    lblValue.Visibility = Visibility.Visible;
                    break;
                case RelationType.PlayedUEFAGame:
                    currentObjectType = RelationObjectType.ClubV2;
                    // PlayedUEFAGame hides the value but sets no preset, so save() stores whatever
                    // text txtValue already held.
                    txtValue.Visibility = Visibility.Hidden;
                    lblValue.Visibility = Visibility.Hidden;
                   
                    break;
                case RelationType.InternationalWithdrawal:
                    // This type needs no target or value, so every target and value control is
                    // hidden.
                    currentObjectType = RelationObjectType.Other;
                    btnChangeObject.Visibility = Visibility.Hidden;
                    txtObjectName.Visibility = Visibility.Hidden;
                    lblObject.Visibility = Visibility.Hidden;
                    txtValue.Visibility = Visibility.Hidden;
                    lblValue.Visibility = Visibility.Hidden;
                    break;
            }


            // A ClubV2 type accepts a target already found as Team or ClubV2, so switching between
            // club-registration types keeps it. Any other mismatch, for example LikesClub (Club)
            // while detectedType is Team, adopts the new kind, clears the shown name and sets
            // ObjectAddress to -1. save() then keeps the relation's old address until a new target
            // is picked.
            if (currentObjectType == RelationObjectType.ClubV2 &&
                (detectedType == RelationObjectType.Team || detectedType == RelationObjectType.ClubV2))
            {
                //do nothing
            }
            else if (currentObjectType != detectedType)
            {
                detectedType = currentObjectType;
                ObjectAddress = -1;
                txtObjectName.Text = string.Empty;                
            }
        }

        /// <summary>
        /// Left empty, because loading needs to know whether the owner is a person; callers use
        /// load(bool) instead.
        /// </summary>
        public override void load()
        {
            
        }

        /// <summary>
        /// Fills the combo for the owner kind, shows the stored target, then copies the stored
        /// value and type into the controls.
        /// </summary>
        public void load(bool isPerson)
        {

            fillCombo(isPerson);
            // Runs before the combo type is set, so detectedType already reflects the stored
            // target. If assigning SelectedValue triggers the selection handler, a matching type
            // keeps ObjectAddress, while a mismatching one resets it to -1 and may replace the
            // value text with a preset.
            showObjectTypeName(relation.ObjectAddress);
            ObjectAddress = relation.ObjectAddress;
            txtValue.Text = string.Empty + this.relation.Value;
            cmbType.SelectedValue = this.relation.Type;
            
        }

        /// <summary>
        /// Copies the edited type, value and target into the relation. Exceptions are logged and
        /// shown rather than thrown, so a failure part-way can leave the relation partly updated.
        /// </summary>
        public override void save()
        {
            try
            {
                byte relationValue = 0;

                // TryParse fails on empty text, non-digits, negatives or numbers above 255 (for
                // example "300"). In that case the relation keeps its existing value.
                if (!byte.TryParse(txtValue.Text, out relationValue))
                {
                    relationValue = this.relation.Value;
                }

                this.relation.Type = cmbType.SelectedValue;
                this.relation.Value = relationValue;


                // -1 means no target was chosen after the last reset, so the stored address is
                // left alone.
                if(ObjectAddress > -1)
                    this.relation.ObjectAddress = ObjectAddress;
            }
            catch (Exception ex)
            {
                ErrorLogger.createErrorLog(ex);
                MessageBox.Show("Error while saving relation: " + ex.Message,"Save Error");
            }
        }

        

        /// <summary>
        /// Classifies an address by searching the loaded lists in a fixed order: players, teams,
        /// clubs, nations, staff, cities. The first match sets the shown name, the label and,
        /// except for cities, detectedType. With no match, the label comes from the relation's own
        /// ObjectType and the name shows the unknown text.
        /// </summary>
        private void showObjectTypeName(int add)
        {
            Player p = null;
            Staff st = null;

            // Players and staff are matched by PersonMemoryAddress, while teams, clubs, nations
            // and cities are matched by their record MemoryAddress.
            if ((p = DataLoader.Players.Find(delegate(Player p1)
                                 { return p1.PersonMemoryAddress == add; })) != null)
            {
                txtObjectName.Text = p.DisplayedName;
                detectedType = RelationObjectType.Person;
                lblObject.Content = AppWindows.mainFrm.getString("lbl_relation_name_person");
            }
            else if (DataLoader.Teams.Find(delegate(Team t1) { return t1.MemoryAddress == add; }) != null)
            {
                // The list entry only confirms that the address exists. The name is read from a
                // Team object built from that address.
                Team t = new Team(add);

                // The short name is preferred, and the full name is used when the short name is
                // empty. The club branch below follows the same rule.
                if (t.Club.ShortName.Length > 0)
                {
                    txtObjectName.Text = t.Club.ShortName;
                }
                else
                {
                    txtObjectName.Text = t.Club.Name;
                }

                detectedType = RelationObjectType.Team;
                lblObject.Content = AppWindows.mainFrm.getString("lbl_relation_name_club");
            }
            else if (DataLoader.Clubs.Find(delegate(Club t1) { return t1.MemoryAddress == add; }) != null)
            {
                Club t = new Club(add);
                if (t.ShortName.Length > 0)
                {
                    txtObjectName.Text = t.ShortName;
                }
                else
                {
                    txtObjectName.Text = t.Name;
                }

                detectedType = RelationObjectType.Club;
                lblObject.Content = AppWindows.mainFrm.getString("lbl_relation_name_club");
            }
            else if (DataLoader.Nations.Find(delegate(Nation t1) { return t1.MemoryAddress == add; }) != null)
            {
                Nation n = new Nation(add);
                txtObjectName.Text = n.Name;
                detectedType = RelationObjectType.Country;
                lblObject.Content = AppWindows.mainFrm.getString("lbl_relation_name_country");
            }
            else if ((st = DataLoader.Staff.Find(delegate(Staff p1)
                                         { return p1.PersonMemoryAddress == add; })) != null)
            {
                txtObjectName.Text = st.DisplayedName;
                detectedType = RelationObjectType.Person;
                lblObject.Content = AppWindows.mainFrm.getString("lbl_relation_name_staff_member");
            }
            else if (DataLoader.Cities.Find(delegate(City c) { return c.MemoryAddress == add; }) != null)
            {
                // A city match sets only the name and label and leaves detectedType at its
                // previous value.
                City c = new City(add);
                txtObjectName.Text = c.Name;
                lblObject.Content = AppWindows.mainFrm.getString("lbl_relation_name_staff_member");
            }
            else
            {
                // Without a match, detectedType is not changed, and the label falls back to the
                // kind recorded on the relation itself.
                switch (relation.ObjectType)
                {
                    case RelationObjectType.Club:
                        lblObject.Content = AppWindows.mainFrm.getString("lbl_relation_name_club");
                        break;
                    case RelationObjectType.Country:
                        lblObject.Content = AppWindows.mainFrm.getString("lbl_relation_name_country");
                        break;
                    case RelationObjectType.ClubV2:
                        lblObject.Content = AppWindows.mainFrm.getString("lbl_relation_name_club");
                        break;
                    case RelationObjectType.Person:
                        lblObject.Content = AppWindows.mainFrm.getString("lbl_relation_name_staff_member");
                        break;
                    case RelationObjectType.Team:
                        lblObject.Content = AppWindows.mainFrm.getString("lbl_relation_name_club");
                        break;
                    case RelationObjectType.Other:
                        lblObject.Content = AppWindows.mainFrm.getString("lbl_relation_name_other", "N/A");
                        break;
                    default:
                        lblObject.Content = AppWindows.mainFrm.getString("lbl_relation_name_unknown");
                        break;
                }
                txtObjectName.Text = AppWindows.mainFrm.getString("lbl_relation_name_unknown");
            }
        }


        /// <summary>
        /// Rebuilds the combo items for the owner kind and then sends the same list to the page
        /// script, so the HTML select offers matching choices.
        /// </summary>
        private void fillCombo(bool isPerson)
        {
            try
            {
                this.isPerson = isPerson;
                cmbType.Items.Clear();
               
                // Person owners get sixteen types, covering club, person and country feelings,
                // formation clubs, registrations, game stats and tournament withdrawal.
                if (isPerson)
                {
                    cmbType.Items.Add(new KeyValuePair<RelationType, string>(RelationType.LikesClub, AppWindows.mainFrm.getString("lbl_relation_type_person_likes_club")));
                    cmbType.Items.Add(new KeyValuePair<RelationType, string>(RelationType.DeslikesClub, AppWindows.mainFrm.getString("lbl_relation_type_person_deslikes_club")));
                    cmbType.Items.Add(new KeyValuePair<RelationType, string>(RelationType.LikesPerson, AppWindows.mainFrm.getString("lbl_relation_type_person_likes_person")));
                    cmbType.Items.Add(new KeyValuePair<RelationType, string>(RelationType.DeslikesPerson, AppWindows.mainFrm.getString("lbl_relation_type_person_deslikes_person")));
                    cmbType.Items.Add(new KeyValuePair<RelationType, string>(RelationType.LikesCountry_0_21, AppWindows.mainFrm.getString("lbl_relation_type_person_loves_country") + ", 0-21"));
                    
                    cmbType.Items.Add(new KeyValuePair<RelationType, string>(RelationType.LikesCountry_15_21, AppWindows.mainFrm.getString("lbl_relation_type_person_loves_country") + ", 15-21"));
                    cmbType.Items.Add(new KeyValuePair<RelationType, string>(RelationType.OtherNationality, AppWindows.mainFrm.getString("lbl_relation_type_person_other_nationality")));


                    cmbType.Items.Add(new KeyValuePair<RelationType, string>(RelationType.FormedAtClub_0_21, AppWindows.mainFrm.getString("lbl_relation_type_loves_beginning_club") + ", 0-21"));
                    cmbType.Items.Add(new KeyValuePair<RelationType, string>(RelationType.FormedAtClub_15_21, AppWindows.mainFrm.getString("lbl_relation_type_loves_beginning_club") + ", 15-21"));
                    
                    cmbType.Items.Add(new KeyValuePair<RelationType, string>(RelationType.UEFARegistration, AppWindows.mainFrm.getString("lbl_relation_type_person_regist_UEFA_comp_not_eligible")));
                    cmbType.Items.Add(new KeyValuePair<RelationType, string>(RelationType.LibertadoresRegistration, AppWindows.mainFrm.getString("lbl_relation_type_person_regist_libe_comp", ", not eligible")));
                    cmbType.Items.Add(new KeyValuePair<RelationType, string>(RelationType.LeagueRegistration, AppWindows.mainFrm.getString("lbl_relation_type_person_regist_league_stats")));
                    cmbType.Items.Add(new KeyValuePair<RelationType, string>(RelationType.SquadRegistration, AppWindows.mainFrm.getString("lbl_relation_type_person_add_club_unkown")));
                    cmbType.Items.Add(new KeyValuePair<RelationType, string>(RelationType.PlayedUEFAGame, AppWindows.mainFrm.getString("lbl_relation_type_person_added_UEFA_game_stats", " (only younger youth)")));
                    cmbType.Items.Add(new KeyValuePair<RelationType, string>(RelationType.GamesPlayed, AppWindows.mainFrm.getString("lbl_relation_type_person_dom_league_stats", " (only youth)")));
                    cmbType.Items.Add(new KeyValuePair<RelationType, string>(RelationType.InternationalWithdrawal, AppWindows.mainFrm.getString("lbl_relation_type_person_intern_tourn_withdrawal", "")));
                }
                else
                {
                    // Non-person owners get only three types: rival club, likes person and
                    // dislikes person.
                    cmbType.Items.Add(new KeyValuePair<RelationType, string>(RelationType.RivalClub, AppWindows.mainFrm.getString("lbl_relation_type_club_rival_club")));
                    cmbType.Items.Add(new KeyValuePair<RelationType, string>(RelationType.LikesPerson, AppWindows.mainFrm.getString("lbl_relation_type_person_likes_person")));
                    cmbType.Items.Add(new KeyValuePair<RelationType, string>(RelationType.DeslikesPerson, AppWindows.mainFrm.getString("lbl_relation_type_person_deslikes_person")));
                   
                }

                if (cmbType.Items.Count > 0)
                {
                    // Builds an object-literal body where each item adds "label: EnumName,", with
                    // the label passed through UpperCaseSplit and the key written by its enum
                    // name. The last entry leaves a trailing comma inside the braces.
                    StringBuilder reltypesJson = new StringBuilder();
                    foreach (var item in cmbType.Items)
                    {
                        if (item is KeyValuePair<RelationType, string>)
                        {
                            KeyValuePair<RelationType, string> kvp = (KeyValuePair<RelationType, string>)item;
                            reltypesJson.Append(kvp.Value.UpperCaseSplit(" ") + ": " + kvp.Key + ",");
                        }
                    }
                    // ObjectID and RelationIndex are passed along so the page script can find this
                    // row's select element.
                    this.executarJS("enableSelectRelation(" + ObjectID + ", "+RelationIndex+", {"+reltypesJson +"});");
                }
                else
                {
                    MessageBox.Show(
                        "No supported relationship types available, this player do not seem to have any reliantionships");
                }
                
            }
            catch (Exception ex)
            {
                // Errors here are shown first and logged afterwards, the reverse of the order used
                // in the other handlers.
                MessageBox.Show(ex.Message, "Error Launching Window");
                ErrorLogger.createErrorLog(ex);
            }
        }
    }

    /// <summary>
    /// DOM listener that asks the main window singleton to reload the screen whenever the event
    /// fires.
    /// </summary>
    public class ReloadScreenButtonClickListener : DomEventListener
    {
        public ReloadScreenButtonClickListener()
        {
        }

        public override void HandleEvent(DomEvent evt)
        {
            MainWindowController.getInstance().btnReloadScreen_Click();
        }
    }

    /// <summary>
    /// Pairs a piece of row HTML with a numeric id. Both can be changed after construction.
    /// </summary>
    public class RowInfo
    {
        public RowInfo(string html, int uid)
        {
            this.HTML = html;
            this.UID = uid;
        }

        public string HTML { get; set; }

        public int UID { get; set; }
    }
}
