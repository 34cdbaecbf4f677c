/*
 * Edits one Staff game object through an HTML page hosted in a web view, moving values between the
 * object and the page by evaluating JavaScript calls. load() sets the top bar, takes the embedded
 * iframe document from the page and asks it for a default sub tab. load(uid) records which sub tab
 * is shown and fills it, and save() reads the page's list of changed attributes and writes it back
 * according to that recorded tab. SubTabEvent routes preset buttons to handlers that only rewrite
 * form fields, so their values reach the Staff object on a later save. Swap work goes to a
 * StaffSwapController created on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using MonoMac.Foundation;
using MonoMac.WebKit;
using MonoMac.AppKit;

using FMRTE_MacOS;
using ZalsaTia.Converters;
using ZalsaTia.GameObjects;

namespace galmeTo
{

    /// <summary>
    /// State shared by the methods below is the staff object, the iframe document held by the base
    /// class, and the id of the sub tab last loaded, on which save() depends.
    /// </summary>
    internal class StaffController : FMRTEController
    {
        /// <summary>
        /// Same object as p passed to the base constructor, kept typed as Staff so the methods can
        /// read staff members such as Contract, ChairmanAttributes and RolesAttributes.
        /// </summary>
        private Staff currentS;
        /// <summary>
        /// Id of the sub tab last passed to load(uid). It is empty until then, and save() and
        /// reload(true) both branch on it, so an empty value lands in their fallback branches.
        /// </summary>
        private string subTabSelectedID = string.Empty;
        /// <summary>
        /// Decides whether save() writes the default 'Saved!' text into the save_table span; only
        /// the swap branch of save() changes it.
        /// </summary>
        private bool useDefaultSaveMessage = true;
        /// <summary>
        /// Sub tab ids compared by load(uid) and save(). The details and contract ids are the same
        /// strings that load() passes to the page's getDefaultSubTab.
        /// </summary>
        private string detailsTabID = "btnDetailsTab";
        private string contractTabID = "btnContractTab";
        /// <summary>
        /// Id of the swap sub tab, whose loading and saving are handed to the lazily created
        /// StaffSwapController.
        /// </summary>
        private string swapTabPlayerID = "btnSwapTab";
        /// <summary>
        /// Wrappers around the favourite button and its icon label. They are null until the details
        /// tab first loads, and are replaced on each later load of that tab.
        /// </summary>
        private HTMLButton btnFavorite = null;
        private HTMLLabel btnFavoriteIcon = null;
        /// <summary>
        /// Created on the first visit to the swap tab and reused afterwards. It stays null if that
        /// tab is never opened, which saveSwap checks before saving.
        /// </summary>
        private StaffSwapController swapController = null;

        /// <summary>
        /// Passes the staff to the base as the edited object and also keeps it as currentS.
        /// </summary>
        public StaffController(Staff p, string id, WebScriptObject s, ITopBarLinks topBarLinks) :base(p, id, s, topBarLinks)
        {
            this.currentS = p;
        }

        /// <summary>
        /// A user reload refills the sub tab last shown from the current staff values. Any other
        /// reload only refreshes the top bar title and links.
        /// </summary>
        public override void reload(bool userReloaded)
        {
            if (userReloaded)
            {
                load(subTabSelectedID);
            }
            else
            {
                SetStaffColors();
            }
        }

        /// <summary>
        /// Entry point when the view opens. The iframe document is taken from the page here, and
        /// load(uid) and save() then work on it.
        /// </summary>
        public override void load()
        {
            try
            {

                // The top bar is set first, so the title and links show even if reading the page
                // below fails.
                SetStaffColors();

                //Parse do HTML
                NSObject html = scriptObject.EvaluateWebScript("document.getElementById('" + controller_HTML_ID + "').contentDocument");
                // Evaluation may return null or some other object type. Only a DomHtmlDocument
                // replaces iframe; otherwise the calls below use whatever iframe already holds.
                if (html != null && html is DomHtmlDocument)
                {
                    this.iframe = (DomHtmlDocument)html;
                }

                // The details view is loaded first, then the default sub tab requests are sent.
                // For a staff with a contract, the contract tab is requested before the details
                // tab, so the details request is always the last one sent.
                this.iframe.EvaluateWebScript(("loadDetailsView();"));
                if (currentS.HasContract)
                    this.iframe.EvaluateWebScript("getDefaultSubTab('btnContractTab');");
                this.iframe.EvaluateWebScript("getDefaultSubTab('btnDetailsTab');");
            }
            catch (Exception e)
            {
                // Errors here are shown to the user but are not written to the error log.
                MessageBox.Show(e.Message, "StaffController -> load");
            }
        }

        /// <summary>
        /// Fills the shared top bar from the staff. For example, a staff shown as A, aged 45, gives
        /// a title of 'A, 45 yrs ' followed by the localized StaffController text and '...'.
        /// </summary>
        private void SetStaffColors()
        {
            try
            {
                var st = currentS;
                topLinks.SetTopBarTitle(st.DisplayedName + ", " + st.Age + " yrs " + AppWindows.mainFrm.getString("Controllers", "StaffController") + "...");

                // With a contract, the bar takes the club's link and colour. Without one, it takes
                // the nation's colour and the club link is cleared with null. The nation link is
                // set in both cases.
                if (st.HasContract)
                {
                    topLinks.SetTopBarClubLink(st.Contract.Club);
                    topLinks.SetTopBarClubColor(st.Contract.Club);
                }
                else
                {
                    topLinks.SetTopBarNationColor(st.Nation);
                    topLinks.SetTopBarClubLink(null);
                }
                topLinks.SetTopBarNationLink(st.Nation);
                topLinks.SetTopBarLinksVisible(true);
            }
            catch (Exception ex)
            {
                // Any failure hides the top bar links rather than leaving them partly set, and the
                // exception is logged.
                topLinks.SetTopBarLinksVisible(false);
                ErrorLogger.createErrorLog(ex);
            }
        }


        /// <summary>
        /// Fills one sub tab chosen by id. The base load runs first, always with loading false
        /// whatever the caller passed. The id is then stored so save() knows which tab's fields to
        /// write.
        /// </summary>
        public override void load(string uid, bool loading = false)
        {
            try
            {
                base.load(uid, false);
                subTabSelectedID = uid;
                // Ids are compared with an ordinal, case-sensitive Equals, so they must match the
                // field values exactly.
                if (uid.Equals(this.detailsTabID))
                {
                    loadStaffInformation();
                }
                else if (uid.Equals(this.contractTabID))
                {
                    loadStaffContract();
                }
                else if (uid.Equals(this.swapTabPlayerID))
                {
                    loadSwap();
                }
                else
                {
                    NSAlert al = new NSAlert();
                    al.MessageText = "TODO";
                    al.InformativeText = uid;
                    al.RunModal();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Staff -> Load(uid)");
                ErrorLogger.createErrorLog(e);
            }
        }

        /// <summary>
        /// Writes the page's changes back according to the sub tab recorded by load(uid). Each
        /// branch hands the changed-attribute text to its own writer.
        /// </summary>
        public override void save()
        {

            try
            {
                // The page keeps the changed attributes as text in the hidden element
                // attributesChanged. The NSString result is converted to a .NET string before the
                // branches use it.
                String changedAttrs = (NSString)iframe.EvaluateWebScript("document.getElementById('attributesChanged').value");
                if (subTabSelectedID.Equals(this.detailsTabID))
                {
                    // defaultSave returns an empty string on success; otherwise it returns one
                    // error per line, separated by Environment.NewLine.
                    string msg = defaultSave((string)changedAttrs, null, null, true);
                    if (!msg.Equals(String.Empty))
                    {
                        // Each error line is added to the page's own error list. The throw then
                        // carries the whole text to the catch below, which also skips the 'Saved!'
                        // message.
                        foreach (var s in msg.Split(new String[] { Environment.NewLine }, StringSplitOptions.None))
                        {
                            iframe.EvaluateWebScript("AddErrorMessage('" + s + "');");
                        }
                        throw new Exception("Error(s) saving. Check in the list bellow:\r\n\r\n" + msg);
                    }
                }
                else if (subTabSelectedID.Equals(this.contractTabID))
                {
                    // saveContract catches its own exceptions, so control always returns here and
                    // the message check below still runs.
                    saveContract((string)changedAttrs);
                }
                else if (subTabSelectedID.Equals(this.swapTabPlayerID))
                {
                    // After the swap controller saves, the default message is switched off.
                    saveSwap();
                    useDefaultSaveMessage = false;
                }
                else
                {
                    MessageBox.Show("TODO -> " + subTabSelectedID + " save tab");
                }

                // Reached only when no branch threw. The span text is set through the main window
                // controller's single instance.
                if (useDefaultSaveMessage)
                {
                    MainWindowController.getInstance().setSpanText("save_table", "Saved!");
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Save Changes Error");
                ErrorLogger.createErrorLog(e);
            }

        }

        /// <summary>
        /// Routes a preset button event from the page to its handler, matching the event name
        /// without regard to case. val is only used in the error message for an unknown event.
        /// </summary>
        public override void SubTabEvent(String evt, String val)
        {
            try
            {
                if (evt.Equals("btnLegend", StringComparison.InvariantCultureIgnoreCase))
                {
                    btnLegend_Click();
                }
                else if (evt.Equals("btnWorldClass", StringComparison.InvariantCultureIgnoreCase))
                {
                    btnWorldClass_Click();
                }
                else if (evt.Equals("btnInternational", StringComparison.InvariantCultureIgnoreCase))
                {
                    btnInternational_Click();
                }
                else if (evt.Equals("btnPro", StringComparison.InvariantCultureIgnoreCase))
                {
                    btnPro_Click();
                }
                else if (evt.Equals("btnAverage", StringComparison.InvariantCultureIgnoreCase))
                {
                    btnAverage_Click();
                }
                else if (evt.Equals("btnPoor", StringComparison.InvariantCultureIgnoreCase))
                {
                    btnPoor_Click();
                }
                else if (evt.Equals("btnVeryPoor", StringComparison.InvariantCultureIgnoreCase))
                {
                    btnVeryPoor_Click();
                }
                else if (evt.Equals("btnMinusOne", StringComparison.InvariantCultureIgnoreCase))
                {
                    btnMinusOne_Click();
                }
                else if (evt.Equals("btnPlusOne", StringComparison.InvariantCultureIgnoreCase))
                {
                    btnPlusOne_Click();
                }
                else
                {
                    MessageBox.Show("Error evt requested[" + evt + "], value[" + val + "]", "Event SubTab");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "StaffController -> SubTabEvent");
                ErrorLogger.createErrorLog(ex);
            }
        }

        /// <summary>
        /// Sends every loaded nation to the page as one string of 'name|address!' entries, sorted
        /// by name, with names HTML-encoded and the memory address as the option value. Two nations
        /// named A and B at addresses 10 and 20 give 'A|10!B|20!'.
        /// </summary>
        private void initNationCombo()
        {
            try
            {
                StringBuilder nationList = new StringBuilder();

                IList<Nation> r = DataLoader.Nations.OrderBy(c => c.Name).ToList();
                foreach (Nation c in r)
                {
                    String htmlEnc = HTMLConverter.HtmlEncode(c.Name);
                    nationList.Append(htmlEnc + "|" + c.MemoryAddress + "!");
                }

                // The staff's own nation address is passed as the selected option, so it must be
                // one of the listed addresses.
                iframe.EvaluateWebScript("setNationDropdown('" + nationList + "', '" + currentS.Nation.MemoryAddress + "');");
            }
            catch (Exception e)
            {
                // Errors are shown but not logged, and the details load that called this method
                // goes on afterwards.
                MessageBox.Show(e.Message, "Initing Nation Combo");
            }
        }

        /// <summary>
        /// Fills the details tab: the favourite toggle, the manager-only layout, the nation list,
        /// the identity and reputation fields, the attribute groups for non-managers, and the role
        /// values for everyone.
        /// </summary>
        private void loadStaffInformation()
        {
            try
            {

                // This method runs every time the details tab loads. The wrappers from the
                // previous run are passed to cleanGUIElement before new ones are bound to the same
                // element ids.
                cleanGUIElement(btnFavoriteIcon);
                cleanGUIElement(btnFavorite);

                var fm = FMRTE_Core.Managers.FavoritesManager.getInstance();

                this.btnFavoriteIcon = new HTMLLabel(this.iframe, "btnFavoriteLabel");
                this.btnFavorite = new HTMLButton(this.iframe, "btnFavorite");
                // The icon class doubles as the toggle state. 'imaIcon' means not a favourite, so
                // a click adds the staff under kind 'S' and fills the icon. Any other class
                // removes the staff and switches back to 'imaIcon'.
                this.btnFavorite.OnButtonClicked_Changed += (sender, args) =>
                {
                    if (btnFavoriteIcon.Class.Equals("imaIcon", StringComparison.InvariantCultureIgnoreCase))
                    {
                        fm.AddItem(currentS.ID, "S", currentS.DisplayedName);
                        btnFavoriteIcon.Class = "imaIconFill";
                    }
                    else
                    {
                        fm.RemoveItem(currentS.ID, "S");
                        btnFavoriteIcon.Class = "imaIcon";
                    }
                };
                // The starting class comes from the favourites manager, so the first click takes
                // the right branch of the handler above.
                if (fm.HasItem(currentS.ID, "S"))
                {
                    btnFavoriteIcon.Class = "imaIconFill";
                }
                else
                {
                    btnFavoriteIcon.Class = "imaIcon";
                }

                // A Gamer is a Staff subtype. For a Gamer, the four manager divs below are
                // collapsed, and the chairman, coaching, mental, personality, non-tactical and
                // tactical fields are left unfilled.
                bool isMgr = currentS is ZalsaTia.GameObjects.Gamer;
                if (isMgr)
                {
                    HTMLElement manFav = new HTMLElement(iframe, "managerFavNationDiv");
                    HTMLElement manDate = new HTMLElement(iframe, "managerDateJoinedDiv");
                    HTMLElement manSeason = new HTMLElement(iframe, "managerSeasonJoinedDiv");
                    HTMLElement manExp = new HTMLElement(iframe, "managerExpectationsDiv");

                    manFav.Visibility = Visibility.Collapsed;
                    manDate.Visibility = Visibility.Collapsed;
                    manSeason.Visibility = Visibility.Collapsed;
                    manExp.Visibility = Visibility.Collapsed;
                }

                //Nation Combo
                initNationCombo();

                //Details View
                setHTMLElementValue("txtFirstName", currentS.FirstName);
                setHTMLElementValue("txtSurname", currentS.LastName);
                setHTMLElementValue("txtKnownAs", currentS.Nickname);
                // Numeric values become text by concatenation with an empty string.
                setHTMLElementValue("spnUniqueNumber", String.Empty + currentS.ID);
                setHTMLElementValue("txtCurrentAbility", String.Empty + currentS.CA);
                setHTMLElementValue("txtPotentialAbility", String.Empty + currentS.PA);
                // '{0:d}' is the short date pattern of the current culture, so the text of the
                // birth date depends on the machine's settings.
                setHTMLElementValue("txtDateOfBirth", String.Empty + String.Format("{0:d}", currentS.Born));
                setHTMLElementValue("txtIntCaps", String.Empty + currentS.IntCaps);
                setHTMLElementValue("txtIntGoals", String.Empty + currentS.IntGoals);
                setHTMLElementValue("txtU21Caps", String.Empty + currentS.U21Caps);
                setHTMLElementValue("txtU21Goals", String.Empty + currentS.U21Goals);
                setHTMLElementValue("txtWorldRep", String.Empty + currentS.WorldReputation);
                setHTMLElementValue("txtCurrRep", String.Empty + currentS.CurrentReputation);
                setHTMLElementValue("txtHomeRep", String.Empty + currentS.HomeReputation);
                setHTMLElementValue("txtCityOfBirth", String.Empty + currentS.CityOfBirth);

                // This block covers only staff that are not Gamer objects, matching the skipped
                // groups described at isMgr.
                if (!isMgr)
                {
                    setHTMLElementValue("txtChmBusiness", String.Empty + currentS.ChairmanAttributes.Business);
                    setHTMLElementValue("txtChmInterference", String.Empty + currentS.ChairmanAttributes.Interference);
                    setHTMLElementValue("txtChmPatience", String.Empty + currentS.ChairmanAttributes.Patience);
                    setHTMLElementValue("txtChmResources", String.Empty + currentS.ChairmanAttributes.Resources);

                    setHTMLElementValue("txtCotAttacking", String.Empty + currentS.CoachingAttributes.Attacking);
                    setHTMLElementValue("txtCotDefending", String.Empty + currentS.CoachingAttributes.Defending);
                    setHTMLElementValue("txtCotFitness", String.Empty + currentS.CoachingAttributes.Fitness);
                    setHTMLElementValue("txtCotGoalkeepers", String.Empty + currentS.CoachingAttributes.Goalkeepers);
                    setHTMLElementValue("txtCotMental", String.Empty + currentS.CoachingAttributes.Mental);
                    setHTMLElementValue("txtCotPlayer", String.Empty + currentS.CoachingAttributes.Player);
                    setHTMLElementValue("txtCotTactical", String.Empty + currentS.CoachingAttributes.Tactical);
                    setHTMLElementValue("txtCotTechnical", String.Empty + currentS.CoachingAttributes.Technical);
                    setHTMLElementValue("txtCotManManagement", String.Empty + currentS.CoachingAttributes.ManManagement);
                    setHTMLElementValue("txtCotWorkingWithYoungsters", String.Empty + currentS.CoachingAttributes.WorkingWithYoungsters);

                    setHTMLElementValue("txtMenAdaptability", String.Empty + currentS.StaffMentalAttributes.Adaptability);
                    setHTMLElementValue("txtMenDetermination", String.Empty + currentS.StaffMentalAttributes.Determination);
                    setHTMLElementValue("txtMenJudgingPlayerAbility", String.Empty + currentS.StaffMentalAttributes.JudgingPlayerAbility);
                    setHTMLElementValue("txtMenJudgingPlayerPotential", String.Empty + currentS.StaffMentalAttributes.JudgingPlayerPotential);
                    setHTMLElementValue("txtMenLevelOfDiscipline", String.Empty + currentS.StaffMentalAttributes.LevelOfDiscipline);
                    setHTMLElementValue("txtMenMotivating", String.Empty + currentS.StaffMentalAttributes.Motivating);
                    setHTMLElementValue("txtMenPhysiotherapy", String.Empty + currentS.StaffMentalAttributes.Physiotherapy);
                    setHTMLElementValue("txtMenTacticalKnowledge", String.Empty + currentS.StaffMentalAttributes.TacticalKnowledge);

                    setHTMLElementValue("txtPersAdaptability", String.Empty + currentS.StaffPersonality.Adaptability);
                    setHTMLElementValue("txtPersAmbition", String.Empty + currentS.StaffPersonality.Ambition);
                    setHTMLElementValue("txtPersLoyalty", String.Empty + currentS.StaffPersonality.Loyalty);
                    setHTMLElementValue("txtPersPressure", String.Empty + currentS.StaffPersonality.Pressure);
                    setHTMLElementValue("txtPersProfessional", String.Empty + currentS.StaffPersonality.Professional);
                    setHTMLElementValue("txtPersSportsmanship", String.Empty + currentS.StaffPersonality.Sportsmanship);
                    setHTMLElementValue("txtPersTemperament", String.Empty + currentS.StaffPersonality.Temperament);
                    setHTMLElementValue("txtPersControversy", String.Empty + currentS.StaffPersonality.Controversy);

                    setHTMLElementValue("txtNTBuyingPlayers", String.Empty + currentS.NonTacticalAttributes.BuyingPlayers);
                    setHTMLElementValue("txtNTHardnessOfTraining", String.Empty + currentS.NonTacticalAttributes.HardnessOfTraining);
                    setHTMLElementValue("txtNTMindGames", String.Empty + currentS.NonTacticalAttributes.MindGames);
                    setHTMLElementValue("txtNTSquadRotation", String.Empty + currentS.NonTacticalAttributes.SquadRotation);

                    setHTMLElementValue("txtTacticalAttacking", String.Empty + currentS.TacticalAttributes.Attacking);
                    setHTMLElementValue("txtTacticalDepth", String.Empty + currentS.TacticalAttributes.Depth);
                    setHTMLElementValue("txtTacticalDirectness", String.Empty + currentS.TacticalAttributes.Directness);
                    setHTMLElementValue("txtTacticalFlamboyancy", String.Empty + currentS.TacticalAttributes.Flamboyancy);
                    setHTMLElementValue("txtTacticalFlexibility", String.Empty + currentS.TacticalAttributes.Flexibility);
                    setHTMLElementValue("txtTacticalFreeRoles", String.Empty + currentS.TacticalAttributes.FreeRoles);
                    setHTMLElementValue("txtTacticalMarking", String.Empty + currentS.TacticalAttributes.Marking);
                    setHTMLElementValue("txtTacticalOffSide", String.Empty + currentS.TacticalAttributes.OffSide);
                    setHTMLElementValue("txtTacticalPressing", String.Empty + currentS.TacticalAttributes.Pressing);
                    setHTMLElementValue("txtTacticalSittingBack", String.Empty + currentS.TacticalAttributes.SittingBack);
                    setHTMLElementValue("txtTacticalTempo", String.Empty + currentS.TacticalAttributes.Tempo);
                    setHTMLElementValue("txtTacticalUseOfPlaymaker", String.Empty + currentS.TacticalAttributes.UseOfPlaymaker);
                    setHTMLElementValue("txtTacticalUseOfSubstitutions", String.Empty + currentS.TacticalAttributes.UseOfSubstitutions);
                    setHTMLElementValue("txtTacticalWidth", String.Empty + currentS.TacticalAttributes.Width);
                }

                //Roles
                setHTMLElementValue("txtRoleAssistantManager", String.Empty + currentS.RolesAttributes.AssistantManager);
                // Role values are filled for every staff, Gamer objects included.
                setHTMLElementValue("txtRoleCoach", String.Empty + currentS.RolesAttributes.Coach);
                setHTMLElementValue("txtRoleFitnessCoach", String.Empty + currentS.RolesAttributes.FitnessCoach);
                setHTMLElementValue("txtRoleGoalkeepingCoach", String.Empty + currentS.RolesAttributes.GoalkeepingCoach);
                setHTMLElementValue("txtRoleManager", String.Empty + currentS.RolesAttributes.Manager);
                setHTMLElementValue("txtRolePhysio", String.Empty + currentS.RolesAttributes.Physio);
                setHTMLElementValue("txtRoleScout", String.Empty + currentS.RolesAttributes.Scout);
                setHTMLElementValue("txtRoleDirectorOfFootball", String.Empty + currentS.RolesAttributes.DirectorOfFootball);
                setHTMLElementValue("txtRoleHeadOfYouthDevelopment", String.Empty + currentS.RolesAttributes.HeadOfYouthDevelopment);
                setHTMLElementValue("txtRoleChairman", String.Empty + currentS.RolesAttributes.Chairman);

                // Once all values are set, page scripts refresh the cell images and apply the
                // currency symbol from the settings.
                executarJS("configurarCellPrintURLImage();");
                executarJS("reloadCurrencySymbol('" + AppPaths.Settings.Currency.Symbol + "');");
            }
            catch (Exception e)
            {
                // Errors are shown but not logged.
                MessageBox.Show(e.Message, "Erro carregando jogador");
            }
        }

        /// <summary>
        /// Fills the contract tab. It reads Contract and its Club directly, so it depends on the
        /// staff having a contract, which load() checks before requesting this tab. If there is
        /// none, the catch below shows and logs the exception.
        /// </summary>
        private void loadStaffContract()
        {
            try
            {
                // Asks the page to select the contract tab before its fields are filled.
                executarJS("getDefaultSubTab('btnContractTab');");

                // The club label reads 'The ' followed by the club name and ' Staff'.
                setHTMLElementValue("spnContractClub", "The " + currentS.Contract.Club.Name + " Staff");
                setHTMLElementValue("txtWagePerWeek", String.Empty + currentS.Contract.WagePerWeek);

                setHTMLElementValue("txtContractStarted", String.Empty + String.Format("{0:d}", currentS.Contract.ContractStarted));
                setHTMLElementValue("txtContractExpiryDate", String.Empty + String.Format("{0:d}", currentS.Contract.ContractExpiryDate));
                setHTMLElementValue("txtSquadNumber", String.Empty + currentS.Contract.SquadNumber);
                // The three dropdowns are filled after the dates and squad number and before the
                // happiness values.
                initContractTypeCombo();
                initTeamStatusCombo();
                initTransferStatusCombo();

                setHTMLElementValue("txtHappiness", String.Empty + currentS.Contract.Happiness);
                setHTMLElementValue("txtNumberOfUnhappinessMotives", String.Empty + currentS.Contract.NumberOfUnhappinessMotives);

                // Runs once every contract field and dropdown is set, so the page script sees the
                // filled values.
                executarJS("getMissingContractFieldOnOpen();");

                executarJS("reloadCurrencySymbol('" + AppPaths.Settings.Currency.Symbol + "');");
                // The label symbol comes from CurrencyConverter, passed through UpperCaseSplit
                // with '/'. The field symbol on the line above comes from the settings.
                executarJS("reloadCurrencySymbolInLabels('" + StringUtilities.UpperCaseSplit(CurrencyConverter.GetCurrentCurrencySymb(true), "/") + "');");
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Error");
                ErrorLogger.createErrorLog(e);
            }
        }

        /// <summary>
        /// Applies changed status dropdowns directly to the contract, then hands the changed text
        /// to defaultSave with three contract paths ignored. Errors are shown here and not rethrown
        /// or logged, so save() carries on after this returns.
        /// </summary>
        private void saveContract(string attributesChanged)
        {
            try
            {
                // Changed paths that defaultSave is told to skip: expiry date, join date and squad
                // number.
                List<string> ignoredList = new List<string>();
                ignoredList.Add("staff/contract/expirydate");
                ignoredList.Add("staff/contract/joindate");
                ignoredList.Add("staff/contract/squadnumber");

                // The raw changed text is checked for the path prefix, and the new value is pulled
                // out with the 'currentstatus/' key.
                if (attributesChanged.Contains("staff/contract/teamstatus/"))
                {
                    var newVal = GetAttributeToSaveValue(attributesChanged, "staff/contract/teamstatus/", "currentstatus/");
                    TeamStatus enumTStatus;
                    // A value that does not parse as a TeamStatus is skipped without any message,
                    // and the old status stays.
                    if (Enum.TryParse(newVal, out enumTStatus))
                    {
                        currentS.Contract.TeamStatus = enumTStatus;
                    }                    
                }

                if (attributesChanged.Contains("staff/contract/transferstatus/docurrentstatus/"))
                {
                    var newVal = GetAttributeToSaveValue(attributesChanged, "staff/contract/transferstatus/docurrentstatus/", "currentstatus/");
                    TransfStatus enumTStatus;
                    if (Enum.TryParse(newVal, out enumTStatus))
                    {
                        // TransferStatus is replaced as a whole. The new one copies the current
                        // loan status and takes the parsed transfer status.
                        ZalsaTia.GameObjects.TransferStatus t = new TransferStatus();
                        t.Loan = currentS.Contract.TransferStatus.Loan;
                        t.Transfer = enumTStatus;
                        currentS.Contract.TransferStatus = t;
                    }

                }

                if (attributesChanged.Contains("staff/contract/transferstatus/doloancurrentstatus/"))
                {
                    var newVal = GetAttributeToSaveValue(attributesChanged, "staff/contract/transferstatus/doloancurrentstatus/", "currentstatus/");
                    TransfStatus enumTStatus;
                    if (Enum.TryParse(newVal, out enumTStatus))
                    {
                        // The same is done for the loan status, copying the transfer part. This
                        // block runs after the transfer block, so when both changed it copies the
                        // transfer value just set and both edits are kept.
                        ZalsaTia.GameObjects.TransferStatus t = new TransferStatus();
                        t.Transfer = currentS.Contract.TransferStatus.Transfer;
                        t.Loan = enumTStatus;
                        currentS.Contract.TransferStatus = t;
                    }                    
                }

                // The status paths are not in the ignored list, so the full changed text, status
                // entries included, still goes to defaultSave.
                var msg = defaultSave(attributesChanged, ignoredList);
                if (!msg.Equals(String.Empty))
                {
                    foreach (var s in msg.Split(new String[] { Environment.NewLine }, StringSplitOptions.None))
                    {
                        iframe.EvaluateWebScript("AddErrorMessage('" + s + "');");
                    }
                    // The throw only carries the message to the catch below, after each error line
                    // has been added to the page.
                    throw new Exception("Erro(s) salvando.Verifique a lista abaixo:\r\n\r\n" + msg);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Erro salvando contrato");
            }

        }

        /// <summary>
        /// Lists every TeamStatus name except None (compared without case), using the name as both
        /// label and value. A name X gives 'X|X!'. The current status name is passed as the
        /// selection.
        /// </summary>
        private void initTeamStatusCombo()
        {
            try
            {
                StringBuilder enumvlues = new StringBuilder();
                foreach (string teamType in Enum.GetNames(typeof(TeamStatus)))
                {
                    if (!teamType.Equals("None", StringComparison.InvariantCultureIgnoreCase))
                    {
                        enumvlues.Append(teamType + "|" + teamType + "!");
                    }
                }
                iframe.EvaluateWebScript("setTeamStatusDropdown('" + enumvlues + "', '" + currentS.Contract.TeamStatus + "');");
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Initing Squad Status Combo");
            }
        }

        /// <summary>
        /// Splits the TransfStatus names in two. Names starting with 'doCurrentStatus' feed the
        /// transfer dropdown and every other name feeds the loan dropdown, so each name ends up in
        /// exactly one list.
        /// </summary>
        private void initTransferStatusCombo()
        {
            try
            {
                StringBuilder option_1 = new StringBuilder();
                StringBuilder option_2 = new StringBuilder();
                foreach (string s in Enum.GetNames(typeof(TransfStatus)))
                {
                    if (s.StartsWith("doCurrentStatus"))
                    {
                        option_1.Append(s + "|" + s + "!");
                    }
                    else
                    {
                        option_2.Append(s + "|" + s + "!");
                    }
                }

                // The current transfer and loan values select their entries by enum name, which
                // matches the values built above.
                ZalsaTia.GameObjects.TransferStatus ct = currentS.Contract.TransferStatus;

                iframe.EvaluateWebScript("setTransferStatusDropdown('" + option_1 + "', '" + ct.Transfer + "');");
                iframe.EvaluateWebScript("setTransferLoanStatusDropdown('" + option_2 + "', '" + ct.Loan + "');");

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Initing Transfer Status Combo");
            }
        }

        /// <summary>
        /// Builds the contract type dropdown from five fixed entries in the order shown. Each entry
        /// has a localized label and the integer value of its ContractType as the option value.
        /// </summary>
        private void initContractTypeCombo()
        {
            try
            {
                StringBuilder option_1 = new StringBuilder();

                option_1.Append(AppWindows.mainFrm.getString("Controllers", "StaffController_FirstTeam")
                    + "|" + (int)ContractType.FirstTeamRegular + "!");
                option_1.Append(AppWindows.mainFrm.getString("Controllers", "StaffController_Reserve")
                    + "|" + (int)ContractType.Reserve + "!");
                option_1.Append(AppWindows.mainFrm.getString("Controllers", "StaffController_HomeGrown")
                    + "|" + (int)ContractType.HomeGrown + "!");
                option_1.Append(AppWindows.mainFrm.getString("Controllers", "StaffController_NonDHome")
                    + "|" + (int)ContractType.NonContract + "!");
                option_1.Append(AppWindows.mainFrm.getString("Controllers", "StaffController_NonDAway")
                    + "|" + (int)ContractType.NonContractAway + "!");

                // The selection passed is the contract's ContractType written as text.
                iframe.EvaluateWebScript("setContractTypeDropdown('" + option_1 + "', '" + currentS.Contract.ContractType + "');");

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Erro iniciando combo do contrato");
            }
        }

        /// <summary>
        /// Steps the seven attribute fields and the transfer value field up by one through
        /// incAttributes, passing 20 as the last argument for the attributes and 200 for the
        /// transfer value. Only the form changes; the Staff object takes the values on the next
        /// save.
        /// </summary>
        private void btnPlusOne_Click()
        {
            bool resetAttrs = false;

            // The confirmation appears only while the user has not chosen to hide it. Its 'don't
            // show' choice is stored and the settings saved whether or not the dialog was
            // accepted. Once hidden, every preset runs without asking.
            if (!AppPaths.Settings.HidePlayerAttributeReplacementMessage)
            {
                wndShowWarning ws = new wndShowWarning();
                ws.SetText = AppWindows.mainFrm.getString("Controllers", "StaffareYouSureTxt");
                ws.SetBoolText = AppWindows.mainFrm.getString("Controllers", "CommmonWarning");
                if (ws.ShowDialog()) { resetAttrs = true; }

                AppPaths.Settings.HidePlayerAttributeReplacementMessage = ws.DontShow;
                AppPaths.Settings.Save();
                // The window is disposed right after DontShow is read, so any use of ws must come
                // before this line.
                ws.Dispose();
            }
            else { resetAttrs = true; }

            if (resetAttrs)
            {
                // Only the form fields change here; nothing is written to currentS until save()
                // runs on the details tab.
                incAttributes("txtCurrAttPac", 1, 20);
                incAttributes("txtCurrAttCre", 1, 20);
                incAttributes("txtCurrAttEmb", 1, 20);
                incAttributes("txtCurrAttTea", 1, 20);
                incAttributes("txtCurrAttVol", 1, 20);
                incAttributes("txtWorkEthic", 1, 20);
                incAttributes("txtCurHappy", 1, 20);

                incAttributes("txtTransferValue", 1, 200);
                executarJS("configurarCellPrintURLImage();");
            }
        }

        /// <summary>
        /// Mirror of btnPlusOne_Click with a step of -1 and the same last arguments.
        /// </summary>
        private void btnMinusOne_Click()
        {
            bool resetAttrs = false;

            if (!AppPaths.Settings.HidePlayerAttributeReplacementMessage)
            {
                wndShowWarning ws = new wndShowWarning();
                ws.SetText = AppWindows.mainFrm.getString("Controllers", "StaffareYouSureTxt");
                ws.SetBoolText = AppWindows.mainFrm.getString("Controllers", "CommmonWarning");
                if (ws.ShowDialog())
                    resetAttrs = true;

                AppPaths.Settings.HidePlayerAttributeReplacementMessage = ws.DontShow;
                AppPaths.Settings.Save();
                ws.Dispose();
            }
            else { resetAttrs = true; }

            if (resetAttrs)
            {
                incAttributes("txtCurrAttPac", -1, 20);
                incAttributes("txtCurrAttCre", -1, 20);
                incAttributes("txtCurrAttEmb", -1, 20);
                incAttributes("txtCurrAttTea", -1, 20);
                incAttributes("txtCurrAttVol", -1, 20);
                incAttributes("txtWorkEthic", -1, 20);
                incAttributes("txtCurHappy", -1, 20);

                incAttributes("txtTransferValue", -1, 200);
                executarJS("configurarCellPrintURLImage();");
            }
        }

        /// <summary>
        /// Preset that sets the seven attribute fields to 1, current ability to 10 and potential
        /// ability to 50, after the same confirmation as the other presets.
        /// </summary>
        private void btnVeryPoor_Click()
        {
            bool resetAttrs = false;

            if (!AppPaths.Settings.HidePlayerAttributeReplacementMessage)
            {
                wndShowWarning ws = new wndShowWarning();
                ws.SetText = AppWindows.mainFrm.getString("Controllers", "StaffareYouSureTxt");
                ws.SetBoolText = AppWindows.mainFrm.getString("Controllers", "CommmonWarning");
                if (ws.ShowDialog())
                    resetAttrs = true;

                AppPaths.Settings.HidePlayerAttributeReplacementMessage = ws.DontShow;
                AppPaths.Settings.Save();
                ws.Dispose();
            }
            else { resetAttrs = true; }

            if (resetAttrs)
            {
                int value = 1;
                setAttributes("txtCurrAttPac", value);
                setAttributes("txtCurrAttCre", value);
                setAttributes("txtCurrAttEmb", value);
                setAttributes("txtCurrAttTea", value);
                setAttributes("txtCurrAttVol", value);
                setAttributes("txtWorkEthic", value);
                setAttributes("txtCurHappy", value);

                setAttributeValue("txtCurrentAbility", 10);
                setAttributeValue("txtPotentialAbility", 50);
                executarJS("configurarCellPrintURLImage();");
            }
        }

        /// <summary>
        /// Preset with attributes at 5, current ability 50 and potential ability 100.
        /// </summary>
        private void btnPoor_Click()
        {
            bool resetAttrs = false;

            if (!AppPaths.Settings.HidePlayerAttributeReplacementMessage)
            {
                wndShowWarning ws = new wndShowWarning();
                ws.SetText = AppWindows.mainFrm.getString("Controllers", "StaffareYouSureTxt");
                ws.SetBoolText = AppWindows.mainFrm.getString("Controllers", "CommmonWarning");
                if (ws.ShowDialog())
                    resetAttrs = true;

                AppPaths.Settings.HidePlayerAttributeReplacementMessage = ws.DontShow;
                AppPaths.Settings.Save();
                ws.Dispose();
            }
            else { resetAttrs = true; }

            if (resetAttrs)
            {
                int value = 5;
                setAttributes("txtCurrAttPac", value);
                setAttributes("txtCurrAttCre", value);
                setAttributes("txtCurrAttEmb", value);
                setAttributes("txtCurrAttTea", value);
                setAttributes("txtCurrAttVol", value);
                setAttributes("txtWorkEthic", value);
                setAttributes("txtCurHappy", value);

                setAttributeValue("txtCurrentAbility", 50);
                setAttributeValue("txtPotentialAbility", 100);
                executarJS("configurarCellPrintURLImage();");
            }
        }

        /// <summary>
        /// Preset with attributes at 10, current ability 100 and potential ability 130.
        /// </summary>
        private void btnAverage_Click()
        {
            bool resetAttrs = false;

            if (!AppPaths.Settings.HidePlayerAttributeReplacementMessage)
            {
                wndShowWarning ws = new wndShowWarning();
                ws.SetText = AppWindows.mainFrm.getString("Controllers", "StaffareYouSureTxt");
                ws.SetBoolText = AppWindows.mainFrm.getString("Controllers", "CommmonWarning");
                if (ws.ShowDialog())
                    resetAttrs = true;

                AppPaths.Settings.HidePlayerAttributeReplacementMessage = ws.DontShow;
                AppPaths.Settings.Save();
                ws.Dispose();
            }
            else { resetAttrs = true; }

            if (resetAttrs)
            {
                int value = 10;
                setAttributes("txtCurrAttPac", value);
                setAttributes("txtCurrAttCre", value);
                setAttributes("txtCurrAttEmb", value);
                setAttributes("txtCurrAttTea", value);
                setAttributes("txtCurrAttVol", value);
                setAttributes("txtWorkEthic", value);
                setAttributes("txtCurHappy", value);

                setAttributeValue("txtCurrentAbility", 100);
                setAttributeValue("txtPotentialAbility", 130);
                executarJS("configurarCellPrintURLImage();");
            }
        }

        /// <summary>
        /// Preset with attributes at 12, current ability 120 and potential ability 150.
        /// </summary>
        private void btnPro_Click()
        {
            bool resetAttrs = false;

            if (!AppPaths.Settings.HidePlayerAttributeReplacementMessage)
            {
                wndShowWarning ws = new wndShowWarning();
                ws.SetText = AppWindows.mainFrm.getString("Controllers", "StaffareYouSureTxt");
                ws.SetBoolText = AppWindows.mainFrm.getString("Controllers", "CommmonWarning");
                if (ws.ShowDialog())
                    resetAttrs = true;

                AppPaths.Settings.HidePlayerAttributeReplacementMessage = ws.DontShow;
                AppPaths.Settings.Save();
                ws.Dispose();
            }
            else { resetAttrs = true; }

            if (resetAttrs)
            {
                int value = 12;
                setAttributes("txtCurrAttPac", value);
                setAttributes("txtCurrAttCre", value);
                setAttributes("txtCurrAttEmb", value);
                setAttributes("txtCurrAttTea", value);
                setAttributes("txtCurrAttVol", value);
                setAttributes("txtWorkEthic", value);
                setAttributes("txtCurHappy", value);

                setAttributeValue("txtCurrentAbility", 120);
                setAttributeValue("txtPotentialAbility", 150);
                executarJS("configurarCellPrintURLImage();");
            }
        }

        /// <summary>
        /// Preset with attributes at 14, current ability 140 and potential ability 170.
        /// </summary>
        private void btnInternational_Click()
        {
            bool resetAttrs = false;

            if (!AppPaths.Settings.HidePlayerAttributeReplacementMessage)
            {
                wndShowWarning ws = new wndShowWarning();
                ws.SetText = AppWindows.mainFrm.getString("Controllers", "StaffareYouSureTxt");
                ws.SetBoolText = AppWindows.mainFrm.getString("Controllers", "CommmonWarning");
                if (ws.ShowDialog())
                    resetAttrs = true;

                AppPaths.Settings.HidePlayerAttributeReplacementMessage = ws.DontShow;
                AppPaths.Settings.Save();
                ws.Dispose();
            }
            else { resetAttrs = true; }

            if (resetAttrs)
            {
                int value = 14;
                setAttributes("txtCurrAttPac", value);
                setAttributes("txtCurrAttCre", value);
                setAttributes("txtCurrAttEmb", value);
                setAttributes("txtCurrAttTea", value);
                setAttributes("txtCurrAttVol", value);
                setAttributes("txtWorkEthic", value);
                setAttributes("txtCurHappy", value);

                setAttributeValue("txtCurrentAbility", 140);
                setAttributeValue("txtPotentialAbility", 170);
                executarJS("configurarCellPrintURLImage();");
            }
        }

        /// <summary>
        /// Preset with attributes at 16, each of the three reputation fields at 8000, current
        /// ability 160 and potential ability 190.
        /// </summary>
        private void btnWorldClass_Click()
        {
            bool resetAttrs = false;

            if (!AppPaths.Settings.HidePlayerAttributeReplacementMessage)
            {
                wndShowWarning ws = new wndShowWarning();
                ws.SetText = AppWindows.mainFrm.getString("Controllers", "StaffareYouSureTxt");
                ws.SetBoolText = AppWindows.mainFrm.getString("Controllers", "CommmonWarning");
                if (ws.ShowDialog())
                    resetAttrs = true;

                AppPaths.Settings.HidePlayerAttributeReplacementMessage = ws.DontShow;
                AppPaths.Settings.Save();
                ws.Dispose();
            }
            else { resetAttrs = true; }

            if (resetAttrs)
            {
                int value = 16;
                setAttributes("txtCurrAttPac", value);
                setAttributes("txtCurrAttCre", value);
                setAttributes("txtCurrAttEmb", value);
                setAttributes("txtCurrAttTea", value);
                setAttributes("txtCurrAttVol", value);
                setAttributes("txtWorkEthic", value);
                setAttributes("txtCurHappy", value);

                setAttributeValue("txtReputationHome", 8000);
                setAttributeValue("txtReputationCurrent", 8000);
                setAttributeValue("txtReputationWorld", 8000);
                setAttributeValue("txtCurrentAbility", 160);
                setAttributeValue("txtPotentialAbility", 190);
                executarJS("configurarCellPrintURLImage();");
            }
        }

        /// <summary>
        /// Preset that sets the seven attributes to 20, the transfer value to 200 and potential
        /// ability to 10000, all through setAttributes. Current ability is not changed.
        /// </summary>
        private void btnLegend_Click()
        {
            bool resetAttrs = false;

            if (!AppPaths.Settings.HidePlayerAttributeReplacementMessage)
            {
                wndShowWarning ws = new wndShowWarning();
                ws.SetText = AppWindows.mainFrm.getString("Controllers", "StaffareYouSureTxt");
                ws.SetBoolText = AppWindows.mainFrm.getString("Controllers", "CommmonWarning");
                if (ws.ShowDialog())
                    resetAttrs = true;

                AppPaths.Settings.HidePlayerAttributeReplacementMessage = ws.DontShow;
                AppPaths.Settings.Save();
                ws.Dispose();
            }
            else { resetAttrs = true; }

            if (resetAttrs)
            {
                setAttributes("txtCurrAttPac", 20);
                setAttributes("txtCurrAttCre", 20);
                setAttributes("txtCurrAttEmb", 20);
                setAttributes("txtCurrAttTea", 20);
                setAttributes("txtCurrAttVol", 20);
                setAttributes("txtWorkEthic", 20);
                setAttributes("txtCurHappy", 20);

                setAttributes("txtTransferValue", 200);

                setAttributes("txtPotentialAbility", 10000);
                executarJS("configurarCellPrintURLImage();");
            }
        }

        /// <summary>
        /// Creates the swap controller on first use with the same staff, iframe, script object and
        /// top bar. It is then loaded on every visit, so its view is refilled each time.
        /// </summary>
        private void loadSwap()
        {
            try
            {
                if (swapController == null)
                {
                    this.swapController = new StaffSwapController(this.currentS, this.iframe, this.scriptObject, topLinks);
                }
                swapController.load();
            }
            catch (Exception ex)
            {
                // Errors are logged first and then shown; they are not rethrown to load(uid).
                ErrorLogger.createErrorLog(ex);
                MessageBox.Show("Error loading Trade sub tab", ex.Message);
            }
        }

        /// <summary>
        /// Does nothing if the swap tab was never loaded. Errors are logged and shown but not
        /// rethrown, so save() still switches off the default message.
        /// </summary>
        private void saveSwap()
        {
            try
            {
                if (swapController != null)
                {
                    swapController.save();
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.createErrorLog(ex);
                MessageBox.Show("Error saving Trade sub tab", ex.Message);
            }
        }
    }
}
