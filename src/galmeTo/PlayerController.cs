/*
 * Drives the player editor page: it fills an HTML iframe inside a WebKit view with one Player's
 * data, enables the sub-tabs that apply to that player, and writes edits back when the user saves.
 * load() sets the iframe document that the sub-tab loaders, button handlers and save() then script
 * against. load(uid) records the chosen sub-tab in subTabSelectedID, and save() branches on that
 * same field, so the tab loaded last is the one saved. Positions, relations, national team swap,
 * rating and retirement are handed to child controllers that are built on first use and kept in
 * fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MonoMac.Foundation;
using MonoMac.WebKit;
using MonoMac.AppKit;
using FMRTE_MacOS;
using ZalsaTia.Converters;
using System.Globalization;
using ZalsaTia.GameObjects;
using ZalsaTia;
using FMRTE_Core.Managers;
using System.Xml;
using System.IO;
using ZalsaTia.Freezer;
using System.Reflection;
using AppWindows;

namespace galmeTo
{
    /// <summary>
    /// Holds one Player for its whole life. Every loader, save path and button handler reads and
    /// writes through currentP. Page events arrive either as HTMLButton click handlers wired during
    /// loading, or as named events routed through SubTabEvent.
    /// </summary>
    class PlayerController : FMRTEController
    {
        /// <summary>
        /// The same player object is also passed to the base class. Handlers such as the name
        /// pickers and btnMakeWonderKid_Click assign its properties directly, so those changes
        /// reach the player before save() is ever called.
        /// </summary>
        private Player currentP;
        /// <summary>
        /// Starts empty and is set to playerInformationTab by load() and to the requested id by
        /// load(uid). save() picks its branch from this value, and load(uid, true) stops early once
        /// it is non-empty.
        /// </summary>
        private string subTabSelectedID = string.Empty;
        /// <summary>
        /// Becomes true after the information tab has been filled once. As a result, the first load
        /// of any sub-tab also fills the information tab, and later loads of other tabs skip it.
        /// </summary>
        private bool mainTabLoaded = false;
        private HTMLTable trainingPosTable = null;
        /// <summary>
        /// Created on the first visit to the positions tab and reused afterwards. save() only
        /// forwards to it when it exists, so saving the positions tab before it was ever loaded
        /// writes nothing.
        /// </summary>
        private PlayerPositionsController playerPosController = null;
        /// <summary>
        /// Wrappers for the four change buttons on the information tab. initChangeButtons cleans
        /// the previous wrappers and creates new ones, each with a single click handler, on every
        /// information load.
        /// </summary>
        private HTMLButton btnChangeObjectFirstName = null;
        private HTMLButton btnChangeObjectLastName = null;
        private HTMLButton btnChangeObjectNickName = null;
        private HTMLButton btnChangeObjectCity = null;
        /// <summary>
        /// Favourite toggle button and its icon label. Their wrappers are rebuilt on each
        /// information load, and the icon's CSS class doubles as the current favourite state.
        /// </summary>
        private HTMLButton btnFavorite = null;
        private HTMLLabel btnFavoriteIcon = null;
        private HTMLButton btnSwapChangePlayer;
        /// <summary>
        /// City chosen in the city picker. It is kept here rather than written at once, and it is
        /// assigned to CityOfBirth only when the information tab saves without field errors.
        /// loadPlayerInformation resets it to null, so a pick is dropped if that tab reloads before
        /// a save.
        /// </summary>
        private City changedCity = null;
        /// <summary>
        /// One controller per relation, appended by loadPlayerRelations; saveRelations calls save
        /// on every entry in this list. The list is created on the first relations load.
        /// </summary>
        private List<RelationController> relationsControllers = null;
        private PlayerNationalTeamSwap nationalTeamSwapController = null;
        /// <summary>
        /// Swap partner chosen in btnSwapChangePlayer_Clicked. saveSwap refuses to run while this
        /// is null.
        /// </summary>
        private Player otherP = null;
        /// <summary>
        /// Set to true by saveSwap after the swap steps finish. While it is true, later saves of
        /// the swap tab on this controller do nothing, so the exchange cannot be repeated by saving
        /// twice.
        /// </summary>
        private bool swapped = false;
        /// <summary>
        /// A single controller serves both the general and the personal rating tabs;
        /// loadPlayerRating passes a flag that chooses which view it loads.
        /// </summary>
        private PlayerRatingController generalRatingController = null;
        private PersonRetireController personRetireController = null;

        public PlayerController(Player p, string id, WebScriptObject s, ITopBarLinks topBarLinks) :  base(p, id, s, topBarLinks)
        {
            // The base constructor receives the same player, script object and top bar; this field
            // keeps the player under its concrete Player type.
            currentP = p;
            
        }

        /// <summary>
        /// Reloads the information of this object
        /// </summary>
        /// <param name="userReloaded">defines if the reloading is made by the user or not. If not, some aspects of the controller will not be reloaded because the editor is staying in the same editting tab</param>
        public override void reload(bool userReloaded)
        {
            // When the user reloads, load(string) runs for the current sub-tab. Overload
            // resolution picks load(uid, loading) with loading false, so the tab is refilled from
            // the player. Any other reload only refreshes the top bar title, links and colours.
            if (userReloaded)
            {
                this.load(subTabSelectedID);
            }
            else
            {
                //reload the first tab's colors
                SetPlayerColors();
            }
        }

        /// <summary>
        /// Loads the controller's view html to the updator web view
        /// </summary>
        public override void load()
        {
            // Any failure below is shown in a message box and logged. In that case
            // subTabSelectedID keeps whatever value it had before.
            try
            {
                //load the Row's colors
                SetPlayerColors();
                
                // Reads the document inside the iframe whose id is controller_HTML_ID. When the
                // result is null or not a DomHtmlDocument, iframe keeps its earlier value, and the
                // calls below run against that value.
                NSObject val = scriptObject.EvaluateWebScript("document.getElementById('" + controller_HTML_ID + "').contentWindow.document");
                if (val != null && val is DomHtmlDocument)
                {
                    iframe = (DomHtmlDocument)val;
                }
                //Load the the information
                iframe.EvaluateWebScript("changeTab(0);");
                if (currentP.HasContract)
                    iframe.EvaluateWebScript("enableDiv('playerContractTab');");
                iframe.EvaluateWebScript("enableDiv('playerPositionTab');");
                if (currentP.NationalTeam != null)
                    iframe.EvaluateWebScript("enableDiv('playerSwapTab');");

                if (currentP.IsRetiring && currentP.RetireDate != null)
                    iframe.EvaluateWebScript("enableDiv('playerRetireTab');");

                iframe.EvaluateWebScript("enableDiv('generalRatingTab');");

                //loading the prefered moves
                iframe.EvaluateWebScript("enableDiv('preferedMovesTab');");

                if (currentP.Relations.Count > 0)
                    iframe.EvaluateWebScript("enableDiv('playerRelationsTab');");

                // These disable calls run after the enableDiv for generalRatingTab above, so both
                // rating tabs end up disabled once load() finishes.
                iframe.EvaluateWebScript("disableDiv('generalRatingTab');");
                iframe.EvaluateWebScript("disableDiv('personalRatingTab');");

                // Marks the information tab as selected, so a save made right after opening goes
                // through the information branch of save().
                subTabSelectedID = "playerInformationTab";
            }
            catch (Exception ex)
            {
                MessageBox.Show("an error ocurred when initing the playercontroller: ", ex.Message);
                ErrorLogger.createErrorLog(ex);
                return;
            }
        }

        /// <summary>
        /// Sets the top bar title and picks the club or nation colours it shows. For example,
        /// Number 9 and Age 25 give "9 - " + DisplayedName + "（25y player）", where "player" is the
        /// getString fallback. A number of 0 or less drops the "9 - " prefix. Any exception hides
        /// the top bar links instead of showing an error.
        /// </summary>
        private void SetPlayerColors()
        {
            try
            {
                // This local copy of the field shadows currentP for the rest of the method.
                Player currentP = this.currentP;
                int Number = currentP.Number;
                if (Number > 0)
                {
                    topLinks.SetTopBarTitle(string.Concat(Number, " - ", currentP.DisplayedName, "（", currentP.Age, "y ", mainFrm.getString("galmeTo_LOCALIZABLE_getPlayer0", "player"), "）"));
                }
                else
                {
                    topLinks.SetTopBarTitle(string.Concat(currentP.DisplayedName, "（", currentP.Age, "y ", mainFrm.getString("galmeTo_LOCALIZABLE_getPlayer0", "player"), "）"));
                }

                // A loan contract takes priority over the main contract for the club link and
                // colour. With neither contract, the nation colour is used and the club link is
                // cleared. The nation link is set in every case.
                if (currentP.HasLoanContract)
                {
                    topLinks.SetTopBarClubLink(currentP.LoanContract.Club);
                    topLinks.SetTopBarClubColor(currentP.LoanContract.Club);
                }
                else if (currentP.HasContract)
                {
                    topLinks.SetTopBarClubLink(currentP.Contract.Club);
                    topLinks.SetTopBarClubColor(currentP.Contract.Club);
                }
                else
                {
                    topLinks.SetTopBarNationColor(currentP.Nation);
                    topLinks.SetTopBarClubLink(null);
                }
                topLinks.SetTopBarNationLink(currentP.Nation);

                this.topLinks.SetTopBarLinksVisible(true);
            }
            catch
            {
                this.topLinks.SetTopBarLinksVisible(false);
            }
        }

        /// <summary>
        /// Selects and fills one sub-tab. base.load always receives loading as false, whatever the
        /// caller passed in.
        /// </summary>
        public override void load(string uid, bool loading = false)
        {
            try
            {
                base.load(uid, false);
                //if uid is empty the subtab in editor was loaded by default
                if (loading == true && !string.IsNullOrEmpty(subTabSelectedID))
                    return;
                this.subTabSelectedID = uid;

                //Information tab
                if (uid.Equals("playerInformationTab") || !mainTabLoaded)
                {
                    loadPlayerInformation();
                    mainTabLoaded = true;
                }
                //Positions tab
                if (uid.Equals("playerPositionTab"))
                    this.loadPlayerPositions();
                    //Contract tab
                else if (uid.Equals("playerContractTab"))
                    loadPlayerContract();
                    //Relations tab
                else if (uid.Equals("playerRelationsTab"))
                    loadPlayerRelations();
                    //Prefered Moves tab
                else if (uid.Equals("preferedMovesTab"))
                    loadPreferedMoves();
                    //Swap tab
                else if (uid.Equals("playerSwapTab"))
                    loadSwap();
                //national team swap tab
                else if (uid.Equals("nationalTeamSwapTab"))
                    loadNationalTeamSwap();
                    //General rating tab
                else if (uid.Equals("generalRatingTab"))
                    loadPlayerRating(true);
                    //Personal rating tab
                else if (uid.Equals("personalRatingTab"))
                    loadPlayerRating(false);
                //Retire tab
                else if (uid.Equals("playerRetireTab"))
                    loadPlayerRetire();
                    //Unknown subtab
                else
                {
                    // Reaching the final else with playerInformationTab is normal, because that
                    // tab was already filled above. Any other id that matches no branch raises a
                    // modal alert showing that id.
                    if (!uid.Equals("playerInformationTab"))
                    {
                        NSAlert message = new NSAlert();
                        message.MessageText = "Unknown subtab";
                        message.InformativeText = uid;
                        message.RunModal();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("an error ocurred when loading the playercontroller: ", ex.Message);
                ErrorLogger.createErrorLog(ex);
                return;
            }
        }


        /// <summary>
        /// Writes the edits of the selected sub-tab back to the player. The player is taken out of
        /// the freezer before any value is written and put back in the finally block. That block
        /// also runs on the early return of the rating tabs and on errors, and it clears the cached
        /// _Rating so the rating is computed again from the new values.
        /// </summary>
        public override void save()
        {
            // Left true only for tabs whose save should put "object saved!" in the footer. The
            // positions, swap, national team swap and retire branches clear it, and saveSwap
            // writes its own footer text.
            bool refreshPPMButton = true;

            //save the data to the memory
            Freezer freezer = Freezer.GetInstance();

            bool wasFrozen = false;
            try
            {
                if (freezer.Contains(currentP))
                {
                    freezer.RemPlayer(currentP);
                    wasFrozen = true;
                }

                // One script call collects the page's attribute string. The branches below each
                // receive or parse that same string, and the cast relies on NSString's conversion
                // to a .NET string.
                NSString info = ((NSString)((WebScriptObject)iframe).EvaluateWebScript("getAllAttributes();"));

                if (subTabSelectedID.Equals("playerInformationTab"))
                {
                    //save
                    string wrong_fields = base.defaultSave((string)info);
                    //check if there was any error pop it to the user
                    if (wrong_fields != string.Empty)
                    {
                        // Each listed id gets a removeClassFromElement call with the class error.
                        // The exception thrown afterwards is shown by the catch below, and it
                        // skips both the city assignment and the footer message.
                        string[] wrongFields = wrong_fields.Split(new string[] { System.Environment.NewLine }, StringSplitOptions.None);
                        foreach (string wrongField in wrongFields)
                        {
                            ((WebScriptObject)iframe).EvaluateWebScript(string.Concat("removeClassFromElement('", wrongField, "','error');"));
                        }

                        throw new Exception("There was an error with some attributes, the program couldn't update them! " + wrong_fields);
                    }

                    // The picked city is applied only after the other information fields were
                    // written without errors.
                    if (changedCity != null)
                    {
                        currentP.CityOfBirth = changedCity;
                    }
                }
                else if (subTabSelectedID.Equals("playerPositionTab"))
                {
                    refreshPPMButton = false;
                    if (playerPosController != null)
                    {
                        playerPosController.save((string)info);
                    }
                }
                else if (subTabSelectedID.Equals("playerContractTab"))
                {
                    saveContract((string)info);
                }
                else if (subTabSelectedID.Equals("playerRelationsTab"))
                {
                    saveRelations();
                }
                else if (subTabSelectedID.Equals("preferedMovesTab"))
                {
                    savePreferedMoves();
                }
                else if (subTabSelectedID.Equals("playerSwapTab"))
                {
                    saveSwap();
                    refreshPPMButton = false;
                }
                else if (subTabSelectedID.Equals("nationalTeamSwapTab"))
                {
                    saveNationalTeamSwap();
                    refreshPPMButton = false;
                }
                else if (subTabSelectedID.Equals("playerRetireTab"))
                {
                    refreshPPMButton = false;
                    if (personRetireController != null)
                    {
                        personRetireController.save();
                    }
                }
                else if (subTabSelectedID.Equals("generalRatingTab") || subTabSelectedID.Equals("personalRatingTab"))
                {
                    // controllers load / save theyr own info
                    return;
                }
                else
                {
                    MessageBox.Show("Unknown subtab to save: " + subTabSelectedID + " Don't know how to save this!");
                }
                if (refreshPPMButton)
                    //change the ppm button value
                    ((MainWindowController)MainWindowController.getInstance()).setSpanText("footer_message", "object saved!");
            }
            catch (Exception ex)
            {
                // Errors are shown but not rethrown or logged, so the caller of save() cannot tell
                // a failed save from a successful one.
                MessageBox.Show("an error ocurred during the save: ", ex.Message);
            }
            finally
            {
                // Runs after every branch, including the early return and errors. A player that
                // was frozen before the save is added back here.
                if (currentP != null)
                {
                    //reset the rating values
                    currentP._Rating = null;
                    if (wasFrozen)
                    {
                        freezer.AddPlayer(currentP);
                    }
                }
            }
        }

        /// <summary>
        /// List of possible subtab events
        /// </summary>
        /// <param name="evt"></param>
        /// <param name="val"></param>
        public override void SubTabEvent(string evt, string val)
        {
            // Maps a page event name, compared case-insensitively, to its handler. For example,
            // both "MakeLegend" and "makelegend" reach btnLegend_Click. val is read only for the
            // unknown-event message, and exceptions escaping a handler are shown by the catch
            // below.
            try
            {
                if (evt.Equals("registeruefa", StringComparison.OrdinalIgnoreCase))
                    this.btnRegisterUEFA_Click();
                else if (evt.Equals("removeintwithdrawal", StringComparison.OrdinalIgnoreCase))
                    this.btnRemoveIntWithdrawal_Click(); 
                else if (evt.Equals("makecountrygrown", StringComparison.OrdinalIgnoreCase))
                    this.btnFormedAtCountry_Click();
                else if (evt.Equals("makehomegrown", StringComparison.OrdinalIgnoreCase))
                    this.btnFormedAtClub_Click();
                else if (evt.Equals("makelegend", StringComparison.OrdinalIgnoreCase))
                    this.btnLegend_Click();
                else if (evt.Equals("makeworldclass", StringComparison.OrdinalIgnoreCase))
                    this.btnWorldClass_Click();
                else if (evt.Equals("makeinternational", StringComparison.OrdinalIgnoreCase))
                    this.btnInternational_Click();
                else if (evt.Equals("makepro", StringComparison.OrdinalIgnoreCase))
                    this.btnPro_Click();
                else if (evt.Equals("makeaverage", StringComparison.OrdinalIgnoreCase))
                    this.btnAverage_Click();
                else if (evt.Equals("makepoor", StringComparison.OrdinalIgnoreCase))
                    this.btnPoor_Click();
                else if (evt.Equals("makeverypoor", StringComparison.OrdinalIgnoreCase))
                    this.btnVeryPoor_Click();
                else if (evt.Equals("attributeminusone", StringComparison.OrdinalIgnoreCase))
                    this.btnMinusOne_Click();
                else if (evt.Equals("attributeplusone", StringComparison.OrdinalIgnoreCase))
                    this.btnPlusOne_Click();
                else if (evt.Equals("makewonderkid", StringComparison.OrdinalIgnoreCase))
                    this.btnMakeWonderKid_Click();
                else if (evt.Equals("btnimport", StringComparison.OrdinalIgnoreCase))
                    this.btnImport_Click();
                else if (evt.Equals("btnexport", StringComparison.OrdinalIgnoreCase))
                    this.btnExport_Click();
                else if (evt.Equals("btnfreeze", StringComparison.OrdinalIgnoreCase))
                    this.btnFreeze_Click();
                else if (evt.Equals("btnselectallppms", StringComparison.OrdinalIgnoreCase))
                    this.btnSelectAllPreferedMoves_Click();
                else if (evt.Equals("btnclearppms", StringComparison.OrdinalIgnoreCase))
                    this.btnClearPreferedMoves_Click();
                else
                    MessageBox.Show("Event Unknown - " + evt + " value - " + val);
            }
            catch (Exception ex)
            {
                MessageBox.Show("an error ocurred during the SubTabEvent event: ", ex.Message);
            }
        }

        /// <summary>
        /// Sends the nation list, sorted by Name, to the page's initNationCombo, together with the
        /// player's current nation MemoryAddress as the value to select. Each appended piece is an
        /// HTML-encoded name, a closing option tag, and an opening option tag whose value is that
        /// nation's MemoryAddress. The fragment therefore starts with plain text and ends with an
        /// open tag.
        /// </summary>
        private void initNationCombo()
        {
            try
            {
                StringBuilder str = new StringBuilder();
                List<Nation> nationalities = ((List<Nation>)DataLoader.Nations.OrderBy<Nation, string>(c => c.Name).ToList<Nation>());
                string nationEncoded;
                foreach (Nation n in nationalities)
                {
                    nationEncoded = HTMLConverter.HtmlEncode(n.Name);
                    str.Append(nationEncoded + "</option><option value=" + n.MemoryAddress + ">");
                }
                ((WebScriptObject)iframe).EvaluateWebScript(string.Concat("initNationCombo('", str.ToString(), "','" , this.currentP.Nation.MemoryAddress , "');"));
            }
            catch (Exception ex)
            {
                MessageBox.Show("initNationCombo: ", ex.Message);
                ErrorLogger.createErrorLog(ex);
            }
        }

        private void loadPlayerPositions()
        {
            try
            {
                // The positions controller is built once and reused; load() runs on it on every
                // visit to the tab.
                if (playerPosController == null)
                {
                    playerPosController = new PlayerPositionsController(currentP, iframe, scriptObject, topLinks);
                }
                playerPosController.load();
            }
            catch (Exception ex)
            {
                MessageBox.Show("an error ocurred loading the postions controller: ", ex.Message);
                ErrorLogger.createErrorLog(ex);
                return;
            }
        }

        /// <summary>
        /// Loads all the Player data
        /// </summary>
        private void loadPlayerInformation()
        {
            // Rebuilds the information tab from the player in this order: favourite button, nation
            // combo, change buttons, text fields, attributes, ratings, status checkboxes,
            // goalkeeper tab and freeze label. It runs again after the wonderkid generator and
            // after an XML import, so the page matches the changed player. Any exception stops the
            // remaining steps, and the fields already set keep their values.
            try
            {
                //clean objects
                cleanGUIElement(btnFavoriteIcon);
                cleanGUIElement(btnFavorite);

                //manage favorites
                FavoritesManager favManager = FavoritesManager.getInstance();
                btnFavoriteIcon = new HTMLLabel(iframe, "btnFavoriteIcon");
                btnFavorite = new HTMLButton(iframe, "btnFavorite");
                // The icon class serves as the state. favoriteRemove means the player is not in
                // the favourites store, so a click adds it under type "P" with its DisplayedName
                // and switches to favoriteAdd. A click in the other state removes it and switches
                // back.
                btnFavorite.OnButtonClicked_Changed += (sender, args) =>
                {
                    if (btnFavoriteIcon.Class.Equals("favoriteRemove", StringComparison.OrdinalIgnoreCase))
                    {
                        favManager.AddItem(currentP.ID, "P", currentP.DisplayedName);
                        btnFavoriteIcon.Class = "favoriteAdd";
                    }
                    else
                    {
                        favManager.RemoveItem(currentP.ID, "P");
                        btnFavoriteIcon.Class = "favoriteRemove";
                    }
                };
                // The starting class comes from the favourites store, so the first click does the
                // right action for the stored state.
                if (favManager.HasItem(currentP.ID, "P"))
                {
                    btnFavoriteIcon.Class = "favoriteAdd";
                }
                else
                {
                    btnFavoriteIcon.Class = "favoriteRemove";
                }

                initNationCombo();
                initChangeButtons();
                // Drops any city picked before this reload, so a later save keeps the player's
                // current CityOfBirth unless a new pick is made.
                changedCity = null;

                //player basic info
                setHTMLElementValue("playerFirstName", currentP.FirstName);
                setHTMLElementValue("playerLastName", currentP.LastName);
                setHTMLElementValue("playerNickname", currentP.Nickname);
                // string.Concat(string.Empty, value) converts each value through ToString, and a
                // null value becomes an empty string.
                setHTMLElementValue("playerAddress", string.Concat(string.Empty, this.currentP.ID));
                setHTMLElementValue("playerCA", string.Concat(string.Empty, this.currentP.CA));
                setHTMLElementValue("playerPA", string.Concat(string.Empty, this.currentP.PA));
                setHTMLElementValue("playerValue", string.Concat(string.Empty, this.currentP.Value));
                setHTMLElementValue("playerAskValue", string.Concat(string.Empty, this.currentP.AskValue));
                // "{0:d}" formats the birth date as a short date in the current culture, so the
                // text the page receives depends on the machine's locale settings.
                setHTMLElementValue("playerBirthDate", string.Concat(string.Empty, (string.Format("{0:d}", this.currentP.Born))));
                setHTMLElementValue("playerFitness", string.Concat(string.Empty, this.currentP.Fitness));
                setHTMLElementValue("playerCondition", string.Concat(string.Empty, this.currentP.Condition));
                setHTMLElementValue("playerJadeness", string.Concat(string.Empty, this.currentP.Jadeness));
                setHTMLElementValue("playerIntCaps", string.Concat(string.Empty, this.currentP.IntCaps));
                setHTMLElementValue("playerIntGoals", string.Concat(string.Empty, this.currentP.IntGoals));
                setHTMLElementValue("playerU21Caps", string.Concat(string.Empty, this.currentP.U21Caps));
                setHTMLElementValue("playerU21Goals", string.Concat(string.Empty, this.currentP.U21Goals));
                setHTMLElementValue("playerHeight", string.Concat(string.Empty, this.currentP.Height));
                setHTMLElementValue("playerWeight", string.Concat(string.Empty, this.currentP.Weight));
                setHTMLElementValue("playerMorale", string.Concat(string.Empty, this.currentP.Morale));
                setHTMLElementValue("playerWorldRep", string.Concat(string.Empty, this.currentP.WorldReputation));
                setHTMLElementValue("playerIntRep", string.Concat(string.Empty, this.currentP.CurrentReputation));
                setHTMLElementValue("playerHomeRep", string.Concat(string.Empty, this.currentP.HomeReputation));
                setHTMLElementValue("playerBornCity", string.Concat(string.Empty, this.currentP.CityOfBirth));
                setHTMLElementValue("playerIntRetDate", string.Concat(string.Empty, this.currentP.InternationalRetirementDateAddress));
                setHTMLElementValue("playerHairColour", string.Empty + StringUtilities.UpperCaseSplit(this.currentP.HairColour.ToString(), " "));
                setHTMLElementValue("daysInCountry", string.Concat(string.Empty, this.currentP.DaysInCountry));

                //technical attributes
                setHTMLElementValue("playerCorners", string.Concat(string.Empty, this.currentP.TechnicalAttributes.Corners));
                setHTMLElementValue("playerCrossing", string.Concat(string.Empty, this.currentP.TechnicalAttributes.Crossing));
                setHTMLElementValue("playerDribbling", string.Concat(string.Empty, this.currentP.TechnicalAttributes.Dribbling));
                setHTMLElementValue("playerFinishing", string.Concat(string.Empty, this.currentP.TechnicalAttributes.Finishing));
                setHTMLElementValue("playerFirstTouch", string.Concat(string.Empty, this.currentP.TechnicalAttributes.FirstTouch));
                setHTMLElementValue("playerFreeKicks", string.Concat(string.Empty, this.currentP.TechnicalAttributes.Freekicks));
                setHTMLElementValue("playerHead", string.Concat(string.Empty, this.currentP.TechnicalAttributes.Heading));
                setHTMLElementValue("playerLongShots", string.Concat(string.Empty, this.currentP.TechnicalAttributes.LongShots));
                setHTMLElementValue("playerLongThrows", string.Concat(string.Empty, this.currentP.TechnicalAttributes.Longthrows));
                setHTMLElementValue("playerMarking", string.Concat(string.Empty, this.currentP.TechnicalAttributes.Marking));
                setHTMLElementValue("playerPassing", string.Concat(string.Empty, this.currentP.TechnicalAttributes.Passing));
                setHTMLElementValue("playerPanelties", string.Concat(string.Empty, this.currentP.TechnicalAttributes.PenaltyTaking));
                setHTMLElementValue("playerTackling", string.Concat(string.Empty, this.currentP.TechnicalAttributes.Tackling));
                setHTMLElementValue("playerTechnique", string.Concat(string.Empty, this.currentP.TechnicalAttributes.Technique));
                //mental attributes
                setHTMLElementValue("playerAggression", string.Concat(string.Empty, this.currentP.MentalAttributes.Aggression));
                setHTMLElementValue("playerAnticipation", string.Concat(string.Empty, this.currentP.MentalAttributes.Anticipation));
                setHTMLElementValue("playerBravery", string.Concat(string.Empty, this.currentP.MentalAttributes.Bravery));
                setHTMLElementValue("playerComposure", string.Concat(string.Empty, this.currentP.MentalAttributes.Composure));
                setHTMLElementValue("playerConcentration", string.Concat(string.Empty, this.currentP.MentalAttributes.Concentration));
                setHTMLElementValue("playerCreativity", string.Concat(string.Empty, this.currentP.MentalAttributes.Creativity));
                setHTMLElementValue("playerDecisions", string.Concat(string.Empty, this.currentP.MentalAttributes.Decisions));
                setHTMLElementValue("playerDetermination", string.Concat(string.Empty, this.currentP.MentalAttributes.Determination));
                setHTMLElementValue("playerFlair", string.Concat(string.Empty, this.currentP.MentalAttributes.Flair));
                setHTMLElementValue("playerInfluence", string.Concat(string.Empty, this.currentP.MentalAttributes.Influence));
                setHTMLElementValue("playerOffTheBall", string.Concat(string.Empty, this.currentP.MentalAttributes.OffTheBall));
                setHTMLElementValue("playerPositioning", string.Concat(string.Empty, this.currentP.MentalAttributes.Positioning));
                setHTMLElementValue("playerTeamwork", string.Concat(string.Empty, this.currentP.MentalAttributes.Teamwork));
                setHTMLElementValue("playerWorkrate", string.Concat(string.Empty, this.currentP.MentalAttributes.Workrate));
                //physical attributes
                setHTMLElementValue("playerAcceleration", string.Concat(string.Empty, this.currentP.PhysicalAttributes.Acceleration));
                setHTMLElementValue("playerAgility", string.Concat(string.Empty, this.currentP.PhysicalAttributes.Agility));
                setHTMLElementValue("playerBalance", string.Concat(string.Empty, this.currentP.PhysicalAttributes.Balance));
                setHTMLElementValue("playerJumping", string.Concat(string.Empty, this.currentP.PhysicalAttributes.Jumping));
                setHTMLElementValue("playerLeftFoot", string.Concat(string.Empty, this.currentP.PhysicalAttributes.LeftFoot));
                setHTMLElementValue("playerNaturalFitness", string.Concat(string.Empty, this.currentP.PhysicalAttributes.NaturalFitness));
                setHTMLElementValue("playerPace", string.Concat(string.Empty, this.currentP.PhysicalAttributes.Pace));
                setHTMLElementValue("playerRightFoot", string.Concat(string.Empty, this.currentP.PhysicalAttributes.RightFoot));
                setHTMLElementValue("playerStamina", string.Concat(string.Empty, this.currentP.PhysicalAttributes.Stamina));
                setHTMLElementValue("playerStrength", string.Concat(string.Empty, this.currentP.PhysicalAttributes.Strength));
                //hidden attributes
                setHTMLElementValue("playerConsistency", string.Concat(string.Empty, this.currentP.HiddenAttributes.Consistency));
                setHTMLElementValue("playerDirtiness", string.Concat(string.Empty, this.currentP.HiddenAttributes.Dirtiness));
                setHTMLElementValue("playerImportantMatches", string.Concat(string.Empty, this.currentP.HiddenAttributes.ImportantMatches));
                setHTMLElementValue("playerInjuryProness", string.Concat(string.Empty, this.currentP.HiddenAttributes.InjuryProness));
                setHTMLElementValue("playerVersatility", string.Concat(string.Empty, this.currentP.HiddenAttributes.Versatility));
                //personality attributes
                setHTMLElementValue("playerAdaptability", string.Concat(string.Empty, this.currentP.PersonalityAttributes.Adaptability));
                setHTMLElementValue("playerAmbition", string.Concat(string.Empty, this.currentP.PersonalityAttributes.Ambition));
                setHTMLElementValue("playerLoyalty", string.Concat(string.Empty, this.currentP.PersonalityAttributes.Loyalty));
                setHTMLElementValue("playerPressure", string.Concat(string.Empty, this.currentP.PersonalityAttributes.Pressure));
                setHTMLElementValue("playerProfessional", string.Concat(string.Empty, this.currentP.PersonalityAttributes.Professional));
                setHTMLElementValue("playerSportsmanship", string.Concat(string.Empty, this.currentP.PersonalityAttributes.Sportsmanship));
                setHTMLElementValue("playerTemperament", string.Concat(string.Empty, this.currentP.PersonalityAttributes.Temperament));
                setHTMLElementValue("playerControversy", string.Concat(string.Empty, this.currentP.PersonalityAttributes.Controversy));
                //goalkeeper attributes
                setHTMLElementValue("playerAerialAbility", string.Concat(string.Empty, this.currentP.GoalKeeperAttributes.AerialAbility));
                setHTMLElementValue("playerCommandOfArea", string.Concat(string.Empty, this.currentP.GoalKeeperAttributes.CommandOfArea));
                setHTMLElementValue("playerCommunication", string.Concat(string.Empty, this.currentP.GoalKeeperAttributes.Communication));
                setHTMLElementValue("playerEccentricity", string.Concat(string.Empty, this.currentP.GoalKeeperAttributes.Eccentricity));
                setHTMLElementValue("playerHandling", string.Concat(string.Empty, this.currentP.GoalKeeperAttributes.Handling));
                setHTMLElementValue("playerKicking", string.Concat(string.Empty, this.currentP.GoalKeeperAttributes.Kicking));
                setHTMLElementValue("playerOneOnOnes", string.Concat(string.Empty, this.currentP.GoalKeeperAttributes.OneOnOnes));
                setHTMLElementValue("playerReflexes", string.Concat(string.Empty, this.currentP.GoalKeeperAttributes.Reflexes));
                setHTMLElementValue("playerRushingOut", string.Concat(string.Empty, this.currentP.GoalKeeperAttributes.RushingOut));
                setHTMLElementValue("playerTendencyToPunch", string.Concat(string.Empty, this.currentP.GoalKeeperAttributes.TendencyToPunch));
                setHTMLElementValue("playerThrowing", string.Concat(string.Empty, this.currentP.GoalKeeperAttributes.Throwing));

                //player rating
                setHTMLElementValue("playerActualRating", string.Format("{0:#.##}", currentP.PlayerRating.ActualRating));
                setHTMLElementValue("playerPotencialRating", string.Format("{0:#.##}", currentP.PlayerRating.PotentialRating));

                // The checkbox look is driven by CSS classes. An injured player only loses
                // checkBoxUnchecked; otherwise checkBoxUnchecked is added and checkBoxChecked is
                // removed. The suspended box below follows the same pattern using IsBanned.
                if (currentP.IsInjured)
                    executarJS("removeClass('injuryChk', 'checkBoxUnchecked');");
                else
                {
                    executarJS("addClass('injuryChk', 'checkBoxUnchecked');");
                    executarJS("removeClass('injuryChk', 'checkBoxChecked');");
                }

                if (currentP.IsBanned)
                    executarJS("removeClass('suspendedChk', 'checkBoxUnchecked');");
                else
                {
                    executarJS("addClass('suspendedChk', 'checkBoxUnchecked');");
                    executarJS("removeClass('suspendedChk', 'checkBoxChecked');");
                }

                // Sliders are rebuilt only after all values have been written. The currency symbol
                // comes from the application settings.
                executarJS("loadSliders();");
                executarJS("updateSymbols('" + AppPaths.Settings.Currency.Symbol + "');");

                // A Goalkeeper position value above 15 disables GKAttributesTab, and any value up
                // to 15 enables it. For example, 20 disables the tab and 15 enables it.
                if (currentP.Positions.Goalkeeper > 15)
                    executarJS("disableDiv('GKAttributesTab');");
                else
                    executarJS("enableDiv('GKAttributesTab');");

                // The freeze button label follows freezer membership and uses the same two
                // localized strings as btnFreeze_Click.
                if (Freezer.GetInstance().Contains(this.currentP))
                {
                    setHTMLElementValue("btnFreeze", AppWindows.mainFrm.getString("0 - galmeTo_LOCALIZABLE_unfreeze_attrs", "Unfreeze attributes"));
                }
                else
                {
                    setHTMLElementValue("btnFreeze", AppWindows.mainFrm.getString("1 - galmeTo_LOCALIZABLE_freeze_attrs", "Freeze attributes"));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("an error ocurred during the Load process: ", ex.Message);
                ErrorLogger.createErrorLog(ex);
            }
        }

        /// <summary>
        /// Called from loadPlayerInformation. Each button opens a search dialog through its click
        /// handler.
        /// </summary>
        private void initChangeButtons()
        {
            cleanGUIElement(btnChangeObjectFirstName);
            cleanGUIElement(btnChangeObjectLastName);
            cleanGUIElement(btnChangeObjectNickName);
            cleanGUIElement(btnChangeObjectCity);

            btnChangeObjectFirstName = new HTMLButton(iframe, "btnChangePlayerFirstName");
            btnChangeObjectFirstName.OnButtonClicked_Changed += btnChangeObjectFirstName_Clicked;
            btnChangeObjectLastName = new HTMLButton(iframe, "btnChangePlayerLastName");
            btnChangeObjectLastName.OnButtonClicked_Changed += btnChangeObjectLastName_Clicked;
            btnChangeObjectNickName = new HTMLButton(iframe, "btnChangePlayerNickname");
            btnChangeObjectNickName.OnButtonClicked_Changed += btnChangeObjectNickName_Clicked;
            btnChangeObjectCity = new HTMLButton(iframe, "btnChangeBornCity");
            btnChangeObjectCity.OnButtonClicked_Changed += btnChangeObjectCity_Clicked;
        }

        /// <summary>
        /// Opens the name search dialog. Only when the dialog returns true and returnObj is an
        /// Int32 is that number stored as FirstNameAddress, after which the field is refreshed from
        /// the player's FirstName. The change is applied to the player right away, not on save.
        /// </summary>
        private void btnChangeObjectFirstName_Clicked(object sender, EventArgs e)
        {
            try
            {
                Window_SearchNamesController srch = new Window_SearchNamesController();
                srch.searchType = Window_SearchNamesController.SearchType.PlayerFirstName;
                srch.lblTitle = AppWindows.mainFrm.getString("galmeTo_LC_searchnames_changefirstname");
                srch.LabelInfo = AppWindows.mainFrm.getString("galmeTo_LC_searchnames_label_info");
                if (srch.ShowDialog())
                    if (srch.returnObj is Int32)
                    {
                        currentP.FirstNameAddress = (Int32)srch.returnObj;
                        setHTMLElementValue("playerFirstName", currentP.FirstName);
                    }
            }
            catch (Exception ex)
            {
                MessageBox.Show("btnChangeObjectFirstName_Clicked: ", ex.Message);
            }
        }
        /// <summary>
        /// Uses the same dialog flow as the first-name handler with the PlayerSecondName search
        /// type, then refreshes playerLastName from LastName.
        /// </summary>
        private void btnChangeObjectLastName_Clicked(object sender, EventArgs e)
        {
            try
            {
                Window_SearchNamesController srch = new Window_SearchNamesController();
                srch.searchType = Window_SearchNamesController.SearchType.PlayerSecondName;
                srch.lblTitle = AppWindows.mainFrm.getString("galmeTo_LC_searchnames_changefirstname");
                srch.LabelInfo = AppWindows.mainFrm.getString("galmeTo_LC_searchnames_label_info");
                if (srch.ShowDialog())
                    if (srch.returnObj is Int32)
                    {
                        currentP.FirstNameAddress = (Int32)srch.returnObj;
                        setHTMLElementValue("playerLastName", currentP.LastName);
                    }
            }
            catch (Exception ex)
            {
                MessageBox.Show("btnChangeObjectLastName_Clicked: ", ex.Message);
            }
        }
        /// <summary>
        /// Uses the same dialog flow with the PlayerCommonName search type, then refreshes
        /// playerNickname from Nickname.
        /// </summary>
        private void btnChangeObjectNickName_Clicked(object sender, EventArgs e)
        {
            try
            {
                Window_SearchNamesController srch = new Window_SearchNamesController();
                srch.searchType = Window_SearchNamesController.SearchType.PlayerCommonName;
                srch.lblTitle = AppWindows.mainFrm.getString("galmeTo_LC_searchnames_changefirstname");
                srch.LabelInfo = AppWindows.mainFrm.getString("galmeTo_LC_searchnames_label_info");
                if (srch.ShowDialog())
                    if (srch.returnObj is Int32)
                    {
                        currentP.FirstNameAddress = (Int32)srch.returnObj;
                        setHTMLElementValue("playerNickname", currentP.Nickname);
                    }
            }
            catch (Exception ex)
            {
                MessageBox.Show("btnChangeObjectLastName_Clicked: ", ex.Message);
            }
        }
        /// <summary>
        /// Unlike the name handlers, the picked city is only kept in changedCity and shown in
        /// playerBornCity. CityOfBirth changes when the information tab is saved.
        /// </summary>
        private void btnChangeObjectCity_Clicked(object sender, EventArgs e)
        {
            try
            {
                Window_SearchNamesController srch = new Window_SearchNamesController();
                srch.searchType = Window_SearchNamesController.SearchType.Cities;
                srch.lblTitle = AppWindows.mainFrm.getString("galmeTo_LC_searchnames_changecity");
                srch.LabelInfo = AppWindows.mainFrm.getString("");
                if (srch.ShowDialog())
                    if (srch.returnObj is Int32)
                    {
                        changedCity = new City((Int32)srch.returnObj);
                        setHTMLElementValue("playerBornCity", changedCity.Name);
                    }
            }
            catch (Exception ex)
            {
                MessageBox.Show("btnChangeObjectCity_Clicked: ", ex.Message);
            }
        }
        /// <summary>
        /// These single-call handlers act on the player at once. A failure is shown in a message
        /// box but not logged.
        /// </summary>
        private void btnRemoveIntWithdrawal_Click()
        {
            try
            {
                currentP.RemoveIntWithdrawal();
            }
            catch (Exception ex)
            {
                MessageBox.Show("an error ocurred at button Remove Int withdrawal: " , ex.Message);
            }
        }
        private void btnRegisterUEFA_Click()
        {
            try
            {
                currentP.RegisterToUEFA();
            }
            catch (Exception ex)
            {
                MessageBox.Show("an error ocurred at button Register to UEFA: ", ex.Message);
            }
        }
        private void btnFormedAtClub_Click()
        {
            try
            {
                currentP.MakeHomeGrown();
            }
            catch (Exception ex)
            {
                MessageBox.Show("an error ocurred at button Make Homegrown Player: ", ex.Message);
            }
        }
        private void btnFormedAtCountry_Click()
        {
            try
            {
                currentP.MakeCountryGrown();
            }
            catch (Exception ex)
            {
                MessageBox.Show("an error ocurred at button Make Country Grown Player: ", ex.Message);
            }
        }

        /// <summary>
        /// The warning dialog appears only while HidePlayerAttributeReplacementMessage is false.
        /// The dialog's checkbox state is saved to that setting whatever the answer, so ticking it
        /// and then cancelling still suppresses the dialog later. From then on, this button and all
        /// the preset buttons below apply their change without asking.
        /// </summary>
        private void btnMakeWonderKid_Click()
        {
            bool changeAttr = false;
            if (!AppPaths.Settings.HidePlayerAttributeReplacementMessage)
            {
                wndShowWarning showWarning = new wndShowWarning();
                showWarning.SetText = AppWindows.mainFrm.getString("galmeTo_MC_thisoperatationwillreplaceplayerattributes", "This operation will replace the player attributes!\nThis change affects player's max and min ability.\nDo you want to continue?");
                showWarning.SetBoolText = AppWindows.mainFrm.getString("galmeTo_MC_Dontdisplaythismessageagain", "Don't display this message again");
                if (showWarning.ShowDialog())
                {
                    changeAttr = true;
                }
                AppPaths.Settings.HidePlayerAttributeReplacementMessage = showWarning.DontShow;
                AppPaths.Settings.Save();
                showWarning.Dispose();
            }
            else
            {
                changeAttr = true;
            }
            if (changeAttr)
            {
                // The generator changes the player itself. The cached rating is cleared and the
                // whole information tab is reloaded so the new values and ratings appear.
                WonderKidGenerator.GeneratePlayerAttributes(this.currentP);
                this.currentP._Rating = null;
                this.loadPlayerInformation();
            }
        }
        /// <summary>
        /// Uses the same warning flow, then steps each of the seven goalkeeper sliders by +1
        /// through incAttributes. The punch slider is passed 200 as its third argument, and the
        /// other six are passed 20.
        /// </summary>
        private void btnPlusOne_Click()
        {
            bool changeAttr = false;
            if (!AppPaths.Settings.HidePlayerAttributeReplacementMessage)
            {
                wndShowWarning showWarning = new wndShowWarning();
                showWarning.SetText = AppWindows.mainFrm.getString("galmeTo_MC_thisoperatationwillreplaceplayerattributes", "This operation will replace the player attributes!\nThis change affects player's max and min ability.\nDo you want to continue?");
                showWarning.SetBoolText = AppWindows.mainFrm.getString("galmeTo_MC_Dontdisplaythismessageagain", "Don't display this message again");
                if (showWarning.ShowDialog())
                {
                    changeAttr = true;
                }
                AppPaths.Settings.HidePlayerAttributeReplacementMessage = showWarning.DontShow;
                AppPaths.Settings.Save();
                showWarning.Dispose();
            }
            else
            {
                changeAttr = true;
            }
            if (changeAttr)
            {
                this.incAttributes("sliderKeeping", 1, 20);
                this.incAttributes("sliderHandling", 1, 20);
                this.incAttributes("sliderReflexes", 1, 20);
                this.incAttributes("sliderAerial", 1, 20);
                this.incAttributes("sliderCommunication", 1, 20);
                this.incAttributes("sliderRushingOut", 1, 20);
                this.incAttributes("sliderTendencyToPunch", 1, 200);
                this.executarJS("loadSliders();");
            }
        }

        /// <summary>
        /// Mirror of the +1 button: the same seven sliders and the same third arguments, with a
        /// step of -1.
        /// </summary>
        private void btnMinusOne_Click()
        {
            bool changeAttr = false;
            if (!AppPaths.Settings.HidePlayerAttributeReplacementMessage)
            {
                wndShowWarning showWarning = new wndShowWarning();
                showWarning.SetText = AppWindows.mainFrm.getString("galmeTo_MC_thisoperatationwillreplaceplayerattributes", "This operation will replace the player attributes!\nThis change affects player's max and min ability.\nDo you want to continue?");
                showWarning.SetBoolText = AppWindows.mainFrm.getString("galmeTo_MC_Dontdisplaythismessageagain", "Don't display this message again");
                if (showWarning.ShowDialog())
                {
                    changeAttr = true;
                }
                AppPaths.Settings.HidePlayerAttributeReplacementMessage = showWarning.DontShow;
                AppPaths.Settings.Save();
                showWarning.Dispose();
            }
            else
            {
                changeAttr = true;
            }
            if (changeAttr)
            {
                this.incAttributes("sliderKeeping", -1, 20);
                this.incAttributes("sliderHandling", -1, 20);
                this.incAttributes("sliderReflexes", -1, 20);
                this.incAttributes("sliderAerial", -1, 20);
                this.incAttributes("sliderCommunication", -1, 20);
                this.incAttributes("sliderRushingOut", -1, 20);
                this.incAttributes("sliderTendencyToPunch", -1, 200);
                this.executarJS("loadSliders();");
            }
        }

        /// <summary>
        /// Preset ladder shared by the buttons below. Each sets the six goalkeeper sliders to one
        /// value, for example 1 here, 5 for poor, 10 average, 12 pro, 14 international, 16 world
        /// class and 20 legend. Each sbyte value is widened to int for the calls.
        /// </summary>
        private void btnVeryPoor_Click()
        {
            bool changeAttr = false;
            if (!AppPaths.Settings.HidePlayerAttributeReplacementMessage)
            {
                wndShowWarning showWarning = new wndShowWarning();
                showWarning.SetText = AppWindows.mainFrm.getString("galmeTo_MC_thisoperatationwillreplaceplayerattributes", "This operation will replace the player attributes!\nThis change affects player's max and min ability.\nDo you want to continue?");
                showWarning.SetBoolText = AppWindows.mainFrm.getString("galmeTo_MC_Dontdisplaythismessageagain", "Don't display this message again");
                if (showWarning.ShowDialog())
                {
                    changeAttr = true;
                }
                AppPaths.Settings.HidePlayerAttributeReplacementMessage = showWarning.DontShow;
                AppPaths.Settings.Save();
                showWarning.Dispose();
            }
            else
            {
                changeAttr = true;
            }
            if (changeAttr)
            {
                sbyte val = 1;
                this.setAttributes("sliderKeeping", (int)val);
                this.setAttributes("sliderHandling", (int)val);
                this.setAttributes("sliderReflexes", (int)val);
                this.setAttributes("sliderAerial", (int)val);
                this.setAttributes("sliderCommunication", (int)val);
                this.setAttributes("sliderRushingOut", (int)val);
                // Very poor sets CA to 10 and PA to 50. Poor uses 50 and 100, and average uses 100
                // and 130.
                this.setAttributeValue("playerCA", 10);
                this.setAttributeValue("playerPA", 50);
                this.executarJS("loadSliders();");
            }
        }

        private void btnPoor_Click()
        {
            bool changeAttr = false;
            if (!AppPaths.Settings.HidePlayerAttributeReplacementMessage)
            {
                wndShowWarning showWarning = new wndShowWarning();
                showWarning.SetText = AppWindows.mainFrm.getString("galmeTo_MC_thisoperatationwillreplaceplayerattributes", "This operation will replace the player attributes!\nThis change affects player's max and min ability.\nDo you want to continue?");
                showWarning.SetBoolText = AppWindows.mainFrm.getString("galmeTo_MC_Dontdisplaythismessageagain", "Don't display this message again");
                if (showWarning.ShowDialog())
                {
                    changeAttr = true;
                }
                AppPaths.Settings.HidePlayerAttributeReplacementMessage = showWarning.DontShow;
                AppPaths.Settings.Save();
                showWarning.Dispose();
            }
            else
            {
                changeAttr = true;
            }
            if (changeAttr)
            {
                sbyte val = 5;
                this.setAttributes("sliderKeeping", (int)val);
                this.setAttributes("sliderHandling", (int)val);
                this.setAttributes("sliderReflexes", (int)val);
                this.setAttributes("sliderAerial", (int)val);
                this.setAttributes("sliderCommunication", (int)val);
                this.setAttributes("sliderRushingOut", (int)val);
                this.setAttributeValue("playerCA", 50);
                this.setAttributeValue("playerPA", 100);
                this.executarJS("loadSliders();");
            }
        }

        private void btnAverage_Click()
        {
            bool changeAttr = false;
            if (!AppPaths.Settings.HidePlayerAttributeReplacementMessage)
            {
                wndShowWarning showWarning = new wndShowWarning();
                showWarning.SetText = AppWindows.mainFrm.getString("galmeTo_MC_thisoperatationwillreplaceplayerattributes", "This operation will replace the player attributes!\nThis change affects player's max and min ability.\nDo you want to continue?");
                showWarning.SetBoolText = AppWindows.mainFrm.getString("galmeTo_MC_Dontdisplaythismessageagain", "Don't display this message again");
                if (showWarning.ShowDialog())
                {
                    changeAttr = true;
                }
                AppPaths.Settings.HidePlayerAttributeReplacementMessage = showWarning.DontShow;
                AppPaths.Settings.Save();
                showWarning.Dispose();
            }
            else
            {
                changeAttr = true;
            }
            if (changeAttr)
            {
                sbyte val = 10;
                this.setAttributes("sliderKeeping", (int)val);
                this.setAttributes("sliderHandling", (int)val);
                this.setAttributes("sliderReflexes", (int)val);
                this.setAttributes("sliderAerial", (int)val);
                this.setAttributes("sliderCommunication", (int)val);
                this.setAttributes("sliderRushingOut", (int)val);
                // From the average preset upward, dirtiness, injury proneness, controversy and
                // temperament are also set. Here all four are 4; pro keeps 4 but sets temperament
                // to 1.
                this.setAttributeValue("playerDirtiness", 4);
                this.setAttributeValue("playerInjuryProness", 4);
                this.setAttributeValue("playerControversy", 4);
                this.setAttributeValue("playerTemperament", 4);
                this.setAttributeValue("playerCA", 100);
                this.setAttributeValue("playerPA", 130);
                this.executarJS("loadSliders();");
            }
        }
        private void btnPro_Click()
        {
            bool changeAttr = false;
            if (!AppPaths.Settings.HidePlayerAttributeReplacementMessage)
            {
                wndShowWarning showWarning = new wndShowWarning();
                showWarning.SetText = AppWindows.mainFrm.getString("galmeTo_MC_thisoperatationwillreplaceplayerattributes", "This operation will replace the player attributes!\nThis change affects player's max and min ability.\nDo you want to continue?");
                showWarning.SetBoolText = AppWindows.mainFrm.getString("galmeTo_MC_Dontdisplaythismessageagain", "Don't display this message again");
                if (showWarning.ShowDialog())
                {
                    changeAttr = true;
                }
                AppPaths.Settings.HidePlayerAttributeReplacementMessage = showWarning.DontShow;
                AppPaths.Settings.Save();
                showWarning.Dispose();
            }
            else
            {
                changeAttr = true;
            }
            if (changeAttr)
            {
                sbyte val = 12;
                this.setAttributes("sliderKeeping", (int)val);
                this.setAttributes("sliderHandling", (int)val);
                this.setAttributes("sliderReflexes", (int)val);
                this.setAttributes("sliderAerial", (int)val);
                this.setAttributes("sliderCommunication", (int)val);
                this.setAttributes("sliderRushingOut", (int)val);
                this.setAttributeValue("playerDirtiness", 4);
                this.setAttributeValue("playerInjuryProness", 4);
                this.setAttributeValue("playerControversy", 4);
                this.setAttributeValue("playerTemperament", 1);
                // Pro uses CA 120 and PA 150, international uses 140 and 170, and world class uses
                // 160 and 190. Each step adds 20 to both values.
                this.setAttributeValue("playerCA", 120);
                this.setAttributeValue("playerPA", 150);
                this.executarJS("loadSliders();");
            }
        }

        private void btnInternational_Click()
        {
            bool changeAttr = false;
            if (!AppPaths.Settings.HidePlayerAttributeReplacementMessage)
            {
                wndShowWarning showWarning = new wndShowWarning();
                showWarning.SetText = AppWindows.mainFrm.getString("galmeTo_MC_thisoperatationwillreplaceplayerattributes", "This operation will replace the player attributes!\nThis change affects player's max and min ability.\nDo you want to continue?");
                showWarning.SetBoolText = AppWindows.mainFrm.getString("galmeTo_MC_Dontdisplaythismessageagain", "Don't display this message again");
                if (showWarning.ShowDialog())
                {
                    changeAttr = true;
                }
                AppPaths.Settings.HidePlayerAttributeReplacementMessage = showWarning.DontShow;
                AppPaths.Settings.Save();
                showWarning.Dispose();
            }
            else
            {
                changeAttr = true;
            }
            if (changeAttr)
            {
                sbyte val = 14;
                this.setAttributes("sliderKeeping", (int)val);
                this.setAttributes("sliderHandling", (int)val);
                this.setAttributes("sliderReflexes", (int)val);
                this.setAttributes("sliderAerial", (int)val);
                this.setAttributes("sliderCommunication", (int)val);
                this.setAttributes("sliderRushingOut", (int)val);
                this.setAttributeValue("playerDirtiness", 3);
                this.setAttributeValue("playerInjuryProness", 3);
                this.setAttributeValue("playerControversy", 3);
                this.setAttributeValue("playerTemperament", 3);
                this.setAttributeValue("playerCA", 140);
                this.setAttributeValue("playerPA", 170);
                this.executarJS("loadSliders();");
            }
        }

        private void btnWorldClass_Click()
        {
            bool changeAttr = false;
            if (!AppPaths.Settings.HidePlayerAttributeReplacementMessage)
            {
                wndShowWarning showWarning = new wndShowWarning();
                showWarning.SetText = AppWindows.mainFrm.getString("galmeTo_MC_thisoperatationwillreplaceplayerattributes", "This operation will replace the player attributes!\nThis change affects player's max and min ability.\nDo you want to continue?");
                showWarning.SetBoolText = AppWindows.mainFrm.getString("galmeTo_MC_Dontdisplaythismessageagain", "Don't display this message again");
                if (showWarning.ShowDialog())
                {
                    changeAttr = true;
                }
                AppPaths.Settings.HidePlayerAttributeReplacementMessage = showWarning.DontShow;
                AppPaths.Settings.Save();
                showWarning.Dispose();
            }
            else
            {
                changeAttr = true;
            }
            if (changeAttr)
            {
                sbyte val = 16;
                this.setAttributes("sliderKeeping", (int)val);
                this.setAttributes("sliderHandling", (int)val);
                this.setAttributes("sliderReflexes", (int)val);
                this.setAttributes("sliderAerial", (int)val);
                this.setAttributes("sliderCommunication", (int)val);
                this.setAttributes("sliderRushingOut", (int)val);
                this.setAttributeValue("playerDirtiness", 2);
                this.setAttributeValue("playerInjuryProness", 2);
                this.setAttributeValue("playerControversy", 2);
                this.setAttributeValue("playerTemperament", 2);
                // World class is the only preset that writes the three reputation fields, setting
                // each one to 8000.
                this.setAttributeValue("playerIntRep", 8000);
                this.setAttributeValue("playerWorldRep", 8000);
                this.setAttributeValue("playerHomeRep", 8000);
                this.setAttributeValue("playerCA", 160);
                this.setAttributeValue("playerPA", 190);
                this.executarJS("loadSliders();");
            }
        }

        private void btnLegend_Click()
        {
            bool changeAttr = false;
            if (!AppPaths.Settings.HidePlayerAttributeReplacementMessage)
            {
                wndShowWarning showWarning = new wndShowWarning();
                showWarning.SetText = AppWindows.mainFrm.getString("galmeTo_MC_thisoperatationwillreplaceplayerattributes", "This operation will replace the player attributes!\nThis change affects player's max and min ability.\nDo you want to continue?");
                showWarning.SetBoolText = AppWindows.mainFrm.getString("galmeTo_MC_Dontdisplaythismessageagain", "Don't display this message again");
                if (showWarning.ShowDialog())
                {
                    changeAttr = true;
                }
                AppPaths.Settings.HidePlayerAttributeReplacementMessage = showWarning.DontShow;
                AppPaths.Settings.Save();
                showWarning.Dispose();
            }
            else
            {
                changeAttr = true;
            }
            if (changeAttr)
            {
                sbyte val = 20;
                this.setAttributes("sliderKeeping", (int)val);
                this.setAttributes("sliderHandling", (int)val);
                this.setAttributes("sliderReflexes", (int)val);
                this.setAttributes("sliderAerial", (int)val);
                this.setAttributes("sliderCommunication", (int)val);
                this.setAttributes("sliderRushingOut", (int)val);
                // Legend also sets the punch slider to 200 and sends playerPA 10000 through
                // setAttributes, where the other presets use setAttributeValue for CA and PA. It
                // sets three hidden values to 1 and leaves CA and temperament unchanged.
                this.setAttributes("sliderTendencyToPunch", 200);
                this.setAttributes("playerPA", 10000);
                this.setAttributeValue("playerDirtiness", 1);
                this.setAttributeValue("playerInjuryProness", 1);
                this.setAttributeValue("playerControversy", 1);
                this.executarJS("loadSliders();");
            }
        }
        /// <summary>
        /// Shows an open panel limited to .xml files. Prompt is the panel's confirm button title,
        /// here set to text describing the expected file-name pattern. Only an OK answer imports
        /// the file and reloads the information tab.
        /// </summary>
        private void btnImport_Click()
        {
            NSOpenPanel panel = new NSOpenPanel();
            panel.ReleasedWhenClosed = true;

            // Set options for our target directory
            panel.Prompt = "Surname - FirstName#MemID (e.g. Doe - John#154930).xml";
            panel.AllowedFileTypes = new string[] { "xml" };

            int answer = panel.RunModal();

            if (answer == (int)NSPanelButtonType.Ok)
            {
                string fname = panel.Url.Path;

                loadXMLFile(fname, this.currentP);
                loadPlayerInformation();
            }

        }

        /// <summary>
        /// Calls loadXMLFileAux to iterate the xml file recursive.
        /// </summary>
        private void loadXMLFile(string fname, Player p)
        {
            // XmlResolver is set to null so Load does not resolve external resources such as DTDs.
            // Each child of the root element is walked recursively. Any exception shows the error
            // box and is logged, and any values already applied before the failure remain on the
            // player.
            try
            {
                XmlDocument xml = new XmlDocument();
                xml.XmlResolver = null;
                xml.Load(fname);
                XmlElement root = xml.DocumentElement;
                foreach (XmlNode n in root.ChildNodes)
                {
                    loadXMLFileAux(n);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("galmeTo_LOCALIZABLE_obj_xmlnotsupported", "galmeTo_LOCALIZABLE_errloadingxmlfile", MessageBoxButton.OK, MessageBoxImage.Error);
                ErrorLogger.createErrorLog(ex);
            }
        }
        /// <summary>
        /// Recursive function, that iterates all the nodes from the XML document.
        /// IT compares the node and the attribute name to the player XML structure, if both match it sets it value.
        /// After reach the end of the XML file it will update the object accordingly.
        /// </summary>
        /// <param name="elem">The XML node object</param>
        private void loadXMLFileAux(XmlNode elem)
        {
            // For every attribute on a node, only the attribute's value is used; its name is
            // ignored. The target is chosen from the node's own name and its parent's name, and
            // the node's children are handled after its attributes. For example, a Flair node with
            // value 15 under mentalAttributes sets MentalAttributes.Flair to 15, but only if the
            // lookups described below succeed.
            if (elem.Attributes != null)
            {
                foreach (XmlAttribute a in elem.Attributes)
                {
                    //if the node does not have parent it will just ignored
                    if (elem.ParentNode != null)
                    {
                        //get the reference to the property
                        PropertyInfo p = currentP.GetType().GetProperty(elem.ParentNode.Name);
                        //var for store the property sttributes
                        object oi = null;

                        //check if the node refer to a stats (_goalKeeperAttributes, _technicalAttributes, _mentalAttributes, _physicalAttributes, _hiddenAttributes, _personality)
                        if (elem.ParentNode.Name.Equals("goalKeeperAttributes", StringComparison.OrdinalIgnoreCase)) //_goalKeeperAttributes
                        {
                            oi = currentP.GoalKeeperAttributes;
                        }
                        else if (elem.ParentNode.Name.Equals("technicalAttributes", StringComparison.OrdinalIgnoreCase)) //_technicalAttributes
                        {
                            oi = currentP.TechnicalAttributes;
                        }
                        else if (elem.ParentNode.Name.Equals("mentalAttributes", StringComparison.OrdinalIgnoreCase)) //mentalAttributes
                        {
                            oi = currentP.MentalAttributes;
                        }
                        else if (elem.ParentNode.Name.Equals("physicalAttributes", StringComparison.OrdinalIgnoreCase)) //physicalAttributes
                        {
                            oi = currentP.PhysicalAttributes;
                        }
                        else if (elem.ParentNode.Name.Equals("hiddenAttributes", StringComparison.OrdinalIgnoreCase)) //hiddenAttributes
                        {
                            oi = currentP.HiddenAttributes;
                        }
                        else if (elem.ParentNode.Name.Equals("peronalityAttributes", StringComparison.OrdinalIgnoreCase)) //_personalityAttributes
                        {
                            oi = currentP.PersonalityAttributes;
                        }
                        //check if the node refer a player property
                        else if (elem.ParentNode.Name.Equals("player", StringComparison.OrdinalIgnoreCase)) //player
                        {
                            //nation property
                            if (elem.Name.Equals("nation", StringComparison.OrdinalIgnoreCase))
                            {
                                int val;
                                if (int.TryParse(a.Value, out val))
                                {
                                    // Looks up the nation whose ID matches the parsed number. When
                                    // no nation matches, Find returns null, and that null is
                                    // assigned to Nation.
                                    currentP.Nation = DataLoader.Nations.Find(n => n.ID == val);
                                }
                            }
                            //born property
                            else if (elem.Name.Equals("born", StringComparison.OrdinalIgnoreCase))
                            {
                                DateTime val;
                                //21/01/1987 00:00:00
                                if (DateTime.TryParseExact(a.Value, "dd/MM/yyyy HH:mm:ss", null, DateTimeStyles.None, out val))
                                {
                                    currentP.Born = val;
                                }
                            }
                            //intCaps property
                            else if (elem.Name.Equals("intCaps", StringComparison.OrdinalIgnoreCase)) //intCaps
                            {
                                byte val;
                                // Values that do not fit the target type are skipped silently. For
                                // example, "300" fails byte.TryParse and leaves IntCaps as it was;
                                // the short fields accept -32768 to 32767.
                                if (byte.TryParse(a.Value, out val))
                                {
                                    currentP.IntCaps = val;
                                }
                            }
                            //intGoals property
                            else if (elem.Name.Equals("intGoals", StringComparison.OrdinalIgnoreCase)) //intGoals
                            {
                                byte val;
                                if (byte.TryParse(a.Value, out val))
                                {
                                    currentP.IntGoals = val;
                                }
                            }
                            //U21Caps property
                            else if (elem.Name.Equals("U21Caps", StringComparison.OrdinalIgnoreCase)) //U21Caps
                            {
                                byte val;
                                if (byte.TryParse(a.Value, out val))
                                {
                                    currentP.U21Caps = val;
                                }
                            }
                            //U21Goals property
                            else if (elem.Name.Equals("U21Goals", StringComparison.OrdinalIgnoreCase)) //U21Goals
                            {
                                byte val;
                                if (byte.TryParse(a.Value, out val))
                                {
                                    currentP.U21Goals = val;
                                }
                            }
                            //worldRep property
                            else if (elem.Name.Equals("worldRep", StringComparison.OrdinalIgnoreCase)) //worldRep
                            {
                                short val;
                                if (short.TryParse(a.Value, out val))
                                {
                                    currentP.WorldReputation = val;
                                }
                            }
                            //homeRep property
                            else if (elem.Name.Equals("homeRep", StringComparison.OrdinalIgnoreCase)) //homeRep
                            {
                                short val;
                                if (short.TryParse(a.Value, out val))
                                {
                                    currentP.HomeReputation = val;
                                }
                            }
                            //intRep property
                            else if (elem.Name.Equals("intRep", StringComparison.OrdinalIgnoreCase)) //intRep
                            {
                                short val;
                                if (short.TryParse(a.Value, out val))
                                {
                                    currentP.CurrentReputation = val;
                                }
                            }
                            //CA property
                            else if (elem.Name.Equals("CA", StringComparison.OrdinalIgnoreCase)) //CA
                            {
                                short val;
                                if (short.TryParse(a.Value, out val))
                                {
                                    currentP.CA = val;
                                }
                            }
                            //PA property
                            else if (elem.Name.Equals("PA", StringComparison.OrdinalIgnoreCase)) //PA
                            {
                                short val;
                                if (short.TryParse(a.Value, out val))
                                {
                                    currentP.PA = val;
                                }
                            }
                            //height
                            else if (elem.Name.Equals("height", StringComparison.OrdinalIgnoreCase)) //height
                            {
                                byte val;
                                if (byte.TryParse(a.Value, out val))
                                {
                                    currentP.Height = val;
                                }
                            }
                            //weight
                            else if (elem.Name.Equals("weight", StringComparison.OrdinalIgnoreCase)) //weight
                            {
                                byte val;
                                if (byte.TryParse(a.Value, out val))
                                {
                                    currentP.Weight = val;
                                }
                            }
                        }
                        //get sbyte value
                        sbyte sb;
                        //update the value 
                        if (p != null && oi != null && sbyte.TryParse(a.Value, out sb))
                        {
                            p.PropertyType.GetProperty(elem.Name).SetValue(oi, sb, null);
                        }
                    }
                }
            }
            // Recursion is depth first, so nested groups such as the attribute blocks inside the
            // player node are reached at any depth.
            if (elem.HasChildNodes)
            {
                //iterate the different stats also, to update the player object.
                foreach (XmlNode i in elem.ChildNodes)
                {
                    loadXMLFileAux(i);
                }
            }
        }
        private void btnExport_Click()
        {
            try
            {
                // Prompt sets the save button title to text describing a file-name pattern, and
                // the file type is limited to xml.
                NSSavePanel panel = new NSSavePanel();
                panel.ReleasedWhenClosed = true;

                // Set options for our target directory
                panel.Prompt = "name#yyyy.MM.dd.HH.mm.ss.xml";
                panel.AllowedFileTypes = new string[] { "xml" };

                int answer = panel.RunModal();

                if (answer == (int)NSPanelButtonType.Ok)
                {
                    string fname = panel.Url.Path;
                    Exception err = null;
                    // ExportToXML reports problems through the out parameter err. The catch below
                    // covers only exceptions thrown by the panel or by the call itself.
                    currentP.ExportToXML(fname, out err);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("There was an error during the export process.", "XML", MessageBoxButton.OK, MessageBoxImage.Error);
                ErrorLogger.createErrorLog(ex);
            }
        }

        /// <summary>
        /// On btnFreeze the player is added to or removed from the freezer and the button text is updated
        /// Event: SubTabEvent btnFreeze
        /// </summary>
        private void btnFreeze_Click()
        {
            // Toggles freezer membership and flips the button label to match. On any error the
            // label is reset to "Freeze attributes" whatever the freezer now holds, and the error
            // is only logged.
            try
            {
                Freezer freezer = Freezer.GetInstance();
                if (!freezer.Contains(this.currentP))
                {
                    freezer.AddPlayer(this.currentP);
                    setHTMLElementValue("btnFreeze", AppWindows.mainFrm.getString("0 - galmeTo_LOCALIZABLE_unfreeze_attrs", "Unfreeze attributes"));
                }
                else
                {
                    freezer.RemPlayer(this.currentP);
                    setHTMLElementValue("btnFreeze", AppWindows.mainFrm.getString("1 - galmeTo_LOCALIZABLE_freeze_attrs", "Freeze attributes"));
                }
            }
            catch (Exception ex)
            {
                setHTMLElementValue("btnFreeze", AppWindows.mainFrm.getString("1 - galmeTo_LOCALIZABLE_freeze_attrs", "Freeze attributes"));
                ErrorLogger.createErrorLog(ex);
            }
        }

        /// <summary>
        /// loads the information about the contract
        /// </summary>
        private void loadPlayerContract()
        {
            // Loan details are filled only for a loaned player, after a message box warns that
            // edits change the loaned contract values, and onLoanPanel is shown or hidden to
            // match. The main contract block below runs in both cases and dereferences Contract
            // and its Club. load() enables this tab only when HasContract is true.
            try
            {
                //check loan contract
                if (this.currentP.HasLoanContract)
                {
                    MessageBox.Show("This player is on loan! Editing the player Club and Contract Information will change the contract value loaned.");
                    setHTMLElementValue("loanContractClubTitle", "Club: " + this.currentP.LoanContract.Club.Name + "");
                    setHTMLElementValue("loanContractWagePerWeek", string.Concat(string.Empty, this.currentP.LoanContract.WagePerWeek));
                    setHTMLElementValue("loanContractStartDate", string.Concat(string.Empty, (string.Format("{0:d}", this.currentP.LoanContract.ContractStarted))));
                    setHTMLElementValue("loanContractEndDate", string.Concat(string.Empty, (string.Format("{0:d}", this.currentP.LoanContract.ContractExpiryDate))));

                    //this is hear because i want to change the first club name values onlf when a player is on loan.
                    if (this.currentP.HasContract && this.currentP.Contract.Club != null)
                    {
                        setHTMLElementValue("contractStayingAtClubName", string.Concat(string.Empty, this.currentP.Contract.Club.Name));
                    }
                    setHTMLElementValue("loanContractAgreedPrice", string.Concat(string.Empty, this.currentP.LoanContract.AgreedPrice));
                    executarJS("enableDiv('onLoanPanel')");
                }
                else
                {
                    executarJS("disableDiv('onLoanPanel')");
                }
                setHTMLElementValue("contractClubTitle", "Club: " + this.currentP.Contract.Club.Name + "");
                setHTMLElementValue("contractWagePerWeek", string.Concat(string.Empty, this.currentP.Value));
                setHTMLElementValue("contractAskValue", string.Concat(string.Empty, this.currentP.AskValue));
                setHTMLElementValue("contractWagePerWeek", string.Concat(string.Empty, this.currentP.Contract.WagePerWeek));
                setHTMLElementValue("contractStartDate", string.Concat(string.Empty, (string.Format("{0:d}", this.currentP.Contract.ContractStarted))));
                setHTMLElementValue("contractEndDate", string.Concat(string.Empty, (string.Format("{0:d}", this.currentP.Contract.ContractExpiryDate))));
                setHTMLElementValue("contractJoinDate", string.Concat(string.Empty, (string.Format("{0:d}", this.currentP.JoinedClubDate))));
                setHTMLElementValue("contractSquadNumber", string.Concat(string.Empty, this.currentP.Contract.SquadNumber));
                // The three combos are filled after the text fields and before the sliders are
                // rebuilt. updateSymbols runs twice: first with the settings currency symbol, then
                // with the converter's symbol passed through UpperCaseSplit.
                initContractTypeCombo();
                initTeamStatusCombo();
                initTransferStatusCombo();
                setHTMLElementValue("contractSquadNumber", string.Concat(string.Empty, this.currentP.Contract.Happiness));
                setHTMLElementValue("contractSquadNumber", string.Concat(string.Empty, this.currentP.Contract.NumberOfUnhappinessMotives));
                executarJS("loadSliders();");
                executarJS("updateSymbols('" + AppPaths.Settings.Currency.Symbol + "');");
                executarJS("updateSymbols('" + ZalsaTia.Converters.StringUtilities.UpperCaseSplit(CurrencyConverter.GetCurrentCurrencySymb(true), "_") + "');");
            }
            catch (Exception ex)
            {
                MessageBox.Show("an error ocurred during the Load Contract process: ", ex.Message);
            }

        }

        /// <summary>
        /// The three status combos are parsed from the attribute string and written first; the
        /// remaining fields go through defaultSave together with the list of three ids. Contains is
        /// a plain substring test on the whole string, so a status is handled whenever its id text
        /// appears anywhere in it.
        /// </summary>
        private void saveContract(String attributesChanged)
        {
            try
            {
                List<String> attrs = new List<string>();
                attrs.Add("contractSquadNumber");
                attrs.Add("contractHappiness");
                attrs.Add("contractUnhappinessMotives");
                //let's check if the value was mofified before change the struct. (Struct reference is readOneLy)

                //TransferStatus
                if (attributesChanged.Contains("contractTransferStatus"))
                {
                    // The status is rebuilt and assigned as a whole value, copying the current
                    // Loan part, so changing the transfer status keeps the loan status. The loan
                    // branch below does the reverse and copies Transfer.
                    String contractTransferStatus = GetAttributeToSaveValue(attributesChanged, "contractTransferStatus", ";#$@#");
                    TransfStatus tTransferStatus;
                    // Enum.TryParse accepts a member name, matched case-sensitively, or a numeric
                    // string. Text that parses as neither leaves the contract's status unchanged.
                    if (Enum.TryParse<TransfStatus>(contractTransferStatus, out tTransferStatus))
                    {
                        TransferStatus tStatus = new TransferStatus();
                        tStatus.Loan = currentP.Contract.TransferStatus.Loan;
                        tStatus.Transfer = tTransferStatus;
                        currentP.Contract.TransferStatus = tStatus;
                    }
                }
                //Loan Status
                if (attributesChanged.Contains("contractLoanStatus"))
                {
                    String contractTransferStatus = GetAttributeToSaveValue(attributesChanged, "contractLoanStatus", ";#$@#");
                    TransfStatus tTransferStatus;
                    if (Enum.TryParse<TransfStatus>(contractTransferStatus, out tTransferStatus))
                    {
                        TransferStatus tStatus = new TransferStatus();
                        tStatus.Transfer = currentP.Contract.TransferStatus.Transfer;
                        tStatus.Loan = tTransferStatus;
                        currentP.Contract.TransferStatus = tStatus;
                    }
                }
                //TeamStatus
                if (attributesChanged.Contains("contractTeamStatus"))
                {
                    String contractTeamStatus = GetAttributeToSaveValue(attributesChanged, "contractTeamStatus", ";#$@#");
                    TeamStatus tTeamStatus;
                    if (Enum.TryParse<TeamStatus>(contractTeamStatus, out tTeamStatus))
                    {
                        currentP.Contract.TeamStatus = tTeamStatus;
                    }
                }
                

                // Field errors are handled as on the information tab. Here, though, the thrown
                // exception is caught inside this method, so save() carries on afterwards.
                String wrong_fields = defaultSave(attributesChanged, attrs);

                if (wrong_fields != string.Empty)
                {
                    string[] wrongFields = wrong_fields.Split(new string[] { System.Environment.NewLine }, StringSplitOptions.None);
                    foreach (string wrongField in wrongFields)
                    {
                        ((WebScriptObject)iframe).EvaluateWebScript(string.Concat("removeClassFromElement('", wrongField, "','error');"));
                    }
                    throw new Exception("There was an error with some attributes, the program couldn't update them! " + wrong_fields);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show("an error ocurred during the save contract process: ", ex.Message);
                ErrorLogger.createErrorLog(ex);
            }
        }

        /// <summary>
        /// Offers every TeamStatus name except NotSet, labelled through UpperCaseSplit and valued
        /// by the raw name. The current status name is sent as the value to select.
        /// </summary>
        private void initTeamStatusCombo()
        {
            try
            {
                StringBuilder stb = new StringBuilder();
                foreach (String v in Enum.GetNames(typeof(TeamStatus)))
                {
                    if (!v.Equals("NotSet", StringComparison.OrdinalIgnoreCase))//NotSet
                        stb.Append(StringUtilities.UpperCaseSplit(v, " ") + "</option><option value=" + v + ">");
                }
                ((WebScriptObject)iframe).EvaluateWebScript(string.Concat(
                            "initTeamStatusCombo('",
                            stb.ToString(),
                            "','" + this.currentP.Contract.TeamStatus.ToString() + "');"));
            }
            catch (Exception ex)
            {
                MessageBox.Show("initTeamStatusCombo: ", ex.Message);
            }
        }
        /// <summary>
        /// Enum names starting with TransferDesignation go to the transfer combo, and all other
        /// names go to the loan combo. Each combo is preselected from the matching part of the
        /// contract's current TransferStatus.
        /// </summary>
        private void initTransferStatusCombo()
        {
            try
            {
                StringBuilder stb = new StringBuilder();
                StringBuilder stl = new StringBuilder();
                string tmpStr;
                foreach (String v in Enum.GetNames(typeof(TransfStatus)))
                {
                    tmpStr = StringUtilities.UpperCaseSplit(v, " ");
                    if (v.StartsWith("TransferDesignation"))
                        stb.Append(tmpStr + "</option><option value=" + v + ">");
                    else
                        stl.Append(tmpStr + "</option><option value=" + v + ">");
                }
                TransferStatus tst = this.currentP.Contract.TransferStatus;
                ((WebScriptObject)iframe).EvaluateWebScript(string.Concat(
                            "initTransferStatusCombo('",
                            stb.ToString(),
                            "','" + tst.Transfer.ToString() + "');"));
                ((WebScriptObject)iframe).EvaluateWebScript(string.Concat(
                            "initLoanStatusCombo('",
                            stl.ToString(),
                            "','" + tst.Loan.ToString() + "');"));
            }
            catch (Exception ex)
            {
                MessageBox.Show("initTransferStatusCombo: ", ex.Message);
            }
        }

        /// <summary>
        /// Builds five fixed options with the numeric values 6, 3, 0, 1 and 2, in that order,
        /// labelled through getString with the given fallbacks. The contract's ContractType is sent
        /// as the value to select.
        /// </summary>
        private void initContractTypeCombo()
        {
            try
            {
                StringBuilder str = new StringBuilder();
                //Amateurs?
                str.Append(mainFrm.getString("galmeTo_LOCALIZABLE_noncontracted", "Amateurs") + "</option><option value=" + "6" + ">");
                //StatementofIntent?
                str.Append(mainFrm.getString("galmeTo_LOCALIZABLE_statementofintent", "Amateurs") + "</option><option value=" + "3" + ">");
                //Professional?
                str.Append(mainFrm.getString("galmeTo_LOCALIZABLE_professional", "Professional") + "</option><option value=" + "0" + ">");
                //PartTime?
                str.Append(mainFrm.getString("galmeTo_LOCALIZABLE_parttime", "PartTime") + "</option><option value=" + "1" + ">");
                //Youth?
                str.Append(mainFrm.getString("galmeTo_LOCALIZABLE_youth", "Youth") + "</option><option value=" + "2" + ">");

                ((WebScriptObject)iframe).EvaluateWebScript(string.Concat(
                            "initContractTypeCombo('",
                            str.ToString(),
                            "','" + this.currentP.Contract.ContractType + "');"));
            }
            catch (Exception ex)
            {
                MessageBox.Show("initContractTypeCombo: ", ex.Message);
            }
        }

        /// <summary>
        /// load the player relations
        /// </summary>
        private void loadPlayerRelations()
        {
            // Does nothing when the player has no relations. Otherwise it disposes the existing
            // controllers, tells the page the player ID and the relation count, then creates one
            // controller per relation numbered from 1, appends it to the list and loads it.
            try
            {
                List<Relation> relations = this.currentP.Relations;
                if (relations != null && relations.Count > 0)
                {
                    int i;
                    int pID = currentP.ID;

                    //clean the old instances
                    if (relationsControllers == null)
                        relationsControllers = new List<RelationController>();
                    else
                    {
                        foreach (RelationController rctrl in relationsControllers)
                        {
                            rctrl.Dispose();
                        }
                    }
                    //clean the html elements
                    executarJS("disableDiv('relationsControllerTabs');");
                    executarJS("setTotalRelations('" + pID + "', " + relations.Count + ");");

                    RelationController rc;
                    for (i = 0; i < relations.Count; i++)
                    {
                        Relation r = relations[i];
                        rc = new RelationController(r, i + 1, pID, iframe, scriptObject, topLinks);
                        relationsControllers.Add(rc);
                        rc.load(true);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("an error ocurred during the loadPlayerRelations():", ex.Message);
                ErrorLogger.createErrorLog(ex);
            }
        }

        /// <summary>
        /// Save the information about the relations. 
        /// Iterates all the RelationControllers and call the save method
        /// </summary>
        private void saveRelations()
        {
            // Saves each controller in list order. Because the loop sits inside one try, an
            // exception in one controller stops the remaining ones, and the error is shown and
            // logged.
            try
            {
                if (relationsControllers == null)
                    return;
                foreach (RelationController rc in relationsControllers)
                {
                    rc.save();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("an error ocurred during the saveRelations():", ex.Message);
                ErrorLogger.createErrorLog(ex);
            }
        }

        private void loadNationalTeamSwap()
        {
            try
            {
                // Built once, on the first visit to the tab, then reused; load() and save() are
                // delegated to it.
                if (nationalTeamSwapController == null)
                {
                    nationalTeamSwapController = new PlayerNationalTeamSwap(currentP, iframe, scriptObject, topLinks);
                }
                nationalTeamSwapController.load();
            }
            catch (Exception ex)
            {
                ErrorLogger.createErrorLog(ex);
                MessageBox.Show("loadNationalTeamSwap(): ", ex.Message);
            }
        }

        private void saveNationalTeamSwap()
        {
            try
            {
                if (nationalTeamSwapController != null)
                {
                    nationalTeamSwapController.save();
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.createErrorLog(ex);
                MessageBox.Show("saveNationalTeamSwap(): ", ex.Message);
            }
        }

        /// <summary>
        /// Fills the left side of the swap tab and wires the partner button only when the player
        /// has a contract. Without one, the previous button wrapper is still cleaned, but no new
        /// one is created.
        /// </summary>
        private void loadSwap()
        {
            try
            {
                cleanGUIElement(btnSwapChangePlayer);

                if (currentP.HasContract)
                {
                    setHTMLElementValue("playerSwapPlayerName1", currentP.DisplayedName);
                    setHTMLElementValue("playerSwapClubName1", currentP.Contract.Club.Name);
                    btnSwapChangePlayer = new HTMLButton(iframe, "btnSwapChangePlayer");
                    btnSwapChangePlayer.OnButtonClicked_Changed += btnSwapChangePlayer_Clicked;
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.createErrorLog(ex);
                MessageBox.Show("loadSwap(): ", ex.Message);
            }
        }
        /// <summary>
        /// Clears the partner fields before the lookup, so a pick that matches no player in
        /// DataLoader.Players by MemoryAddress leaves them blank. The club name is shown only for a
        /// partner that has a contract.
        /// </summary>
        private void btnSwapChangePlayer_Clicked(object sender, EventArgs e)
        {
            try
            {
                Window_SearchNamesController srch = new Window_SearchNamesController();
                srch.searchType = Window_SearchNamesController.SearchType.Players;
                srch.lblTitle = AppWindows.mainFrm.getString("galmeTo_LC_searchnames_changefirstname");
                srch.LabelInfo = AppWindows.mainFrm.getString("galmeTo_LC_searchnames_label_info");
                if (srch.ShowDialog())
                    if (srch.returnObj is Int32)
                    {
                        setHTMLElementValue("playerSwapPlayerName2", string.Empty);
                        setHTMLElementValue("playerSwapClubName2", string.Empty);
                        otherP = DataLoader.Players.Find(p => p.MemoryAddress == ((Int32)srch.returnObj));
                        if (otherP != null)
                        {
                            setHTMLElementValue("playerSwapPlayerName2", otherP.DisplayedName);
                            if (otherP.HasContract)
                            {
                                setHTMLElementValue("playerSwapClubName2", otherP.Contract.Club.Name);
                            }
                        }
                        
                    }
            }
            catch (Exception ex)
            {
                ErrorLogger.createErrorLog(ex);
                MessageBox.Show("btnSwapChangePlayer_Clicked(): " + ex.Message);
            }
        }

        /// <summary>
        /// Exchanges the two players' TeamAddress values first. Then, for each of four contracts
        /// (both players' main and loan contracts), it finds the team inside that club which holds
        /// the player and swaps the two players there; a FindPlayerTeam result of zero or less
        /// skips that team. All these lookups run before the SwapContracts call.
        /// </summary>
        private void saveSwap()
        {
            try
            {
                if (otherP == null)
                {
                    // Shown when no partner was picked; nothing is changed and swapped stays
                    // false.
                    MessageBox.Show("Player " + currentP.DisplayedName + " doesn't have a club or an club to swap Club!", "Swap");
                    return;
                }
                if (!swapped)
                {
                    int teamPID, otherTeamPID;
                    int leftPTeamAddress, rightPTeamAddress;
                    //set the right team address
                    rightPTeamAddress = otherP.TeamAddress;
                    leftPTeamAddress = currentP.TeamAddress;

                    otherP.TeamAddress = leftPTeamAddress;
                    currentP.TeamAddress = rightPTeamAddress;

                    if (currentP.HasContract)
                    {
                        teamPID = currentP.Contract.Club.FindPlayerTeam(currentP);
                        if (teamPID > 0)
                        {
                            Team t = new Team(teamPID);
                            t.SwapPlayer(currentP, otherP);
                        }
                    }

                    if (otherP.HasContract)
                    {
                        otherTeamPID = otherP.Contract.Club.FindPlayerTeam(otherP);
                        if (otherTeamPID > 0)
                        {
                            Team t2 = new Team(otherTeamPID);
                            t2.SwapPlayer(otherP, currentP);
                        }
                    }

                    if (currentP.HasLoanContract)
                    {
                        teamPID = currentP.LoanContract.Club.FindPlayerTeam(currentP);
                        if (teamPID > 0)
                        {
                            Team t = new Team(teamPID);
                            t.SwapPlayer(currentP, otherP);
                        }
                    }

                    if (otherP.HasLoanContract)
                    {
                        otherTeamPID = otherP.LoanContract.Club.FindPlayerTeam(otherP);
                        if (otherTeamPID > 0)
                        {
                            Team t2 = new Team(otherTeamPID);
                            t2.SwapPlayer(otherP, currentP);
                        }
                    }


                    currentP.SwapContracts(otherP);
                    // Set only after all swap steps have completed without an exception. The
                    // footer message says the swap is not saved yet.
                    swapped = true;
                    ((MainWindowController)MainWindowController.getInstance()).setSpanText("footer_message", "Contracts swapped! Not saved!");
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.createErrorLog(ex);
                MessageBox.Show("saveSwap(): ", ex.Message);
            }
        }

        /// <summary>
        /// Loads the prefered move to the editor
        /// </summary>
        private void loadPreferedMoves()
        {
            // Clears the container, then adds checkboxes 1 to 48 and 51 to 53. Each id is the
            // player ID followed by "_ppm_ckbPPM" and the move number, so ID 1234 and move 7 give
            // "1234_ppm_ckbPPM7". Labels come from getString, with the number itself as the
            // fallback. setPPMValue then ticks the boxes from PreferedMoves.
            try
            {
                int i, j;
                string ppmContainerID = "preferedMovesContainer";
                string ppmValue = String.Concat(currentP.ID, "_ppm_ckbPPM");
                executarJS(string.Concat("resetPPMS('", ppmContainerID, "');"));
                //reset the move values

                //the first 48 ppm's area enabled in FM2013: id="_ppm_ckbPPM+number", 51, 52, 53, 54
                //this is for the first 48
                for (i = 1; i <= 48; i++)
                {
                    string translatedPpm = AppWindows.mainFrm.getString("E_PPM" + i + "_", i.ToString());
                    executarJS(string.Concat("addPPM('", ppmContainerID, "','", ppmValue, i, "','", translatedPpm, "');"));
                }
                //and this is for the 51, 52, 53, 54
                for (j = 51; j <= 53; j++)//we didn't coded 54 , because is the same as 52
                {
                    string translatedPpm = AppWindows.mainFrm.getString("E_PPM" + j, j.ToString());
                    executarJS(string.Concat("addPPM('", ppmContainerID, "','", ppmValue, j, "','", translatedPpm, "');"));
                }
                setPPMValue(currentP.PreferedMoves);
            }
            catch (Exception ex)
            {
                ErrorLogger.createErrorLog(ex);
                MessageBox.Show("loadPreferedMoves():" + ex.Message);
            }
        }
        /// <summary>
        /// Save the ppm's to the selected object
        /// </summary>
        private void savePreferedMoves()
        {
            try
            {
                // The bit mask built from the checkboxes currently on the page replaces the stored
                // value as a whole.
                currentP.PreferedMoves = getPPMsCksValue(); 
            }
            catch (Exception ex)
            {
                ErrorLogger.createErrorLog(ex);
                MessageBox.Show("savePreferedMoves(): ", ex.Message);
            }
        }

        /// <summary>
        /// Tries ids with suffixes 0 to 63. Any failure for one id is swallowed and the loop moves
        /// on, and each wrapper that was created is disposed in finally. The clear handler below
        /// does the same with Checked set to false.
        /// </summary>
        private void btnSelectAllPreferedMoves_Click()
        {
            try
            {
                string ppmValue = String.Concat(currentP.ID, "_ppm_ckbPPM");
                for (int i = 0; i < 64; i++)
                {
                    HTMLCheckBox tmpCK = null;
                    try
                    {
                        tmpCK = new HTMLCheckBox(iframe, string.Concat(ppmValue, i));
                        tmpCK.Checked = true;
                    }
                    catch
                    {
                        //do nothing, just jump into the next cycle.
                    }
                    finally
                    {
                        if (tmpCK != null)
                            tmpCK.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("btnSelectAllPreferedMoves_Click: ", ex.Message);
                ErrorLogger.createErrorLog(ex);
            }
        }
        private void btnClearPreferedMoves_Click()
        {
            try
            {
                string ppmValue = String.Concat(currentP.ID, "_ppm_ckbPPM");
                for (int i = 0; i < 64; i++)
                {
                    HTMLCheckBox tmpCK = null;
                    try
                    {
                        tmpCK = new HTMLCheckBox(iframe, string.Concat(ppmValue, i));
                        tmpCK.Checked = false;
                    }
                    catch
                    {
                        //do nothing, just jump into the next cycle.
                    }
                    finally
                    {
                        if (tmpCK != null)
                            tmpCK.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("btnClearPreferedMoves_Click: ", ex.Message);
                ErrorLogger.createErrorLog(ex);
            }
        }

        /// <summary>
        /// checks which PPM's is checked and constructs the value to save in that object
        /// </summary>
        /// <returns>returns the value of all the checked PPM's</returns>
        public long getPPMsCksValue()
        {
            // Reads checkbox n into flag n-1 of a 64-entry array, packs the flags into 8 bytes and
            // reads them back as one long. For example, if only checkboxes 1 and 3 are ticked,
            // flags 0 and 2 are set, the first byte is 5, and the result is 5 on a little-endian
            // machine. For i = 0 the index is -1; that throws inside the try and is passed over,
            // so flag 63 is never set.
            int i;
            bool[] ppms = new bool[64];
            for (int j = 0; j < ppms.Length; j++)
                ppms[j] = false;
            HTMLCheckBox val;
            string ppmValue = String.Concat(currentP.ID, "_ppm_ckbPPM");
            int intValue;
            for (i = 0; i < 64; i++)
            {
                val = null;
                try
                {
                    val = new HTMLCheckBox(iframe, string.Concat(ppmValue, i));
                    intValue = i;
                    ppms[intValue - 1] = val.Checked;
                }
                catch
                {
                    //dont do anything, it wasn't intended to exist anyway
                }
                finally
                {
                    if (val != null)
                        val.Dispose();

                }
            }
            BitArray ppm = new BitArray(ppms);
            long ppmsLong = System.BitConverter.ToInt64(BitArrayToByteArray(ppm), 0);
            return ppmsLong;

        }
        /// <summary>
        /// converts a bitarray type to a byte[] type
        /// </summary>
        /// <param name="bits"></param>
        /// <returns></returns>
        private byte[] BitArrayToByteArray(BitArray bits)
        {
            // numBytes rounds up: 64 bits give 8 bytes, and 10 bits would give 2. Bit i adds 2 to
            // the power (i mod 8) to byte i/8, so bits 0 and 2 make byte 0 equal to 5. A byte is
            // stored only after its eighth bit is processed, which always happens for the 64 flags
            // that getPPMsCksValue passes in.
            int i;
            int numBytes = bits.Length / 8;
            if (bits.Length % 8 > 0)
                numBytes++;

            byte[] bytes = new byte[numBytes];
            byte byteVal = 0;
            byte bitVal = 1;
            int byteIndex = 0;
            for (i = 0; i < bits.Length; i++)
            {
                if (bits[i])
                    byteVal += bitVal;
                if (((i + 1) % 8) == 0)
                {
                    bytes[byteIndex] = byteVal;
                    byteIndex++;
                    byteVal = 0;
                    bitVal = 1;
                }
                else
                    bitVal *= 2;
            }
            return bytes;
        }
        /// <summary>
        /// sets the checkbox options value, from a known value
        /// </summary>
        /// <param name="val">the given value to set all the checkboxs options</param>
        public void setPPMValue(long val)
        {
            // The reverse of getPPMsCksValue. GetBytes followed by BitArray puts bit k of the long
            // at index k on a little-endian machine, and checkbox i reads index i-1. For example,
            // a value of 5 checks boxes 1 and 3 and sends unchecked for every other box from 1 to
            // 53.
            try
            {
                int i;
                byte[] longBytes = BitConverter.GetBytes(val);
                BitArray ppm = new BitArray(longBytes);
                string ppmValue = String.Concat(currentP.ID, "_ppm_ckbPPM");
                for (i = 1; i <= 53; i++)//the 54 is equal to 52
                {
                    int intI = i;
                    String str = String.Concat(ppmValue, i);
                    String jsvalue = "unchecked";
                    if (ppm[intI - 1]) jsvalue = "checked";
                    executarJS(String.Concat("updateCheckBox('" + str + "', '" + jsvalue + "');"));
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.createErrorLog(ex);
                MessageBox.Show("setPPMValue: ", ex.Message);
            }
        }

        private void loadPlayerRating(bool isGeneralRating)
        {
            try
            {
                // One controller is created on first use and reused. The flag passed to loadRating
                // selects the general view when true and the personal view when false.
                if (generalRatingController == null)
                {
                    generalRatingController = new PlayerRatingController(currentP, iframe, scriptObject, topLinks);
                }
                generalRatingController.loadRating(isGeneralRating);
            }
            catch (Exception ex)
            {
                MessageBox.Show("loadPlayerRating(): ", ex.Message);
                ErrorLogger.createErrorLog(ex);
            }
        }

        private void loadPlayerRetire()
        {
            try
            {
                // Created on the first visit to the retire tab and reused. save() forwards to it
                // only after it exists.
                if (personRetireController == null)
                {
                    personRetireController = new PersonRetireController(currentP, iframe, scriptObject, topLinks);
                }
                personRetireController.load(true);
            }
            catch (Exception ex)
            {
                MessageBox.Show("loadPlayerRetire(): ", ex.Message);
                ErrorLogger.createErrorLog(ex);
            }
        }

    }
}
