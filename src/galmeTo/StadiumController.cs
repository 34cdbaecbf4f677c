/*
 * Edits a single Stadium inside a web-view iframe. load() sets the top bar and binds the iframe,
 * and load(uid) remembers the chosen sub-tab. For the information view, load(uid) fills the fields
 * from currentS, with the pitch type combo built first. save() reads the page's form data, runs
 * the shared defaultSave with a list of fields to skip, and reports validation messages as page
 * alerts. It then writes the selected pitch type back to currentS. reload() either reloads the
 * current sub-tab or only refreshes the top bar, depending on who asked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZalsaTia.Common;
using ZalsaTia.Database;
using FMRTE_MacOS;
using ZalsaTia.GameObjects;
using MonoMac.AppKit;
using MonoMac.WebKit;
using MonoMac.Foundation;
using System.CodeDom.Compiler;
using ZalsaTia.Converters;

namespace galmeTo
{
    internal class StadiumController : FMRTEController
    {
        Stadium currentS;
        /// <summary>
        /// Used by loadInformation to show BuildDate; for example 5 March 2001 is written as
        /// "05/03/2001".
        /// </summary>
        public const String dateFormat = "dd/MM/yyyy";

        HTMLCheckBox pExtinct;
        HTMLCheckBox pIsCovered;
        HTMLCheckBox pHasRetractableRoof;
        HTMLCheckBox pHasUndersoilHeating;

        /// <summary>
        /// Remembers the last sub-tab passed to load(uid). reload(true) replays it and save()
        /// checks it, so save() only writes stadium fields after the information view has been
        /// loaded.
        /// </summary>
        String subTabSelectedID = String.Empty;

        public StadiumController(Stadium c, String id, WebScriptObject s, ITopBarLinks topBarLinks)
            : base(c, id, s, topBarLinks)
        {
            this.currentS = c;
        }

        /// <summary>
        /// A user-requested reload rebuilds the current sub-tab's fields from currentS. Any other
        /// reload only resets the top bar and leaves the page fields untouched.
        /// </summary>
        public override void reload(bool userReloaded)
        {
            if (userReloaded)
            {
                load(this.subTabSelectedID, false);
            }
            else
            {
                SetClubColors();
            }
        }

        public override void load()
        {
            try
            {
                SetClubColors();

                NSObject ns = scriptObject.EvaluateWebScript(FMRTEController_Consts.getIFrameRef + this.controller_HTML_ID + FMRTEController_Consts.iFrame_End);
                if (ns != null && ns is DomHtmlDocument)
                    this.iframe = (DomHtmlDocument)ns;
                // Runs unconditionally after the binding attempt; if iframe is still null the
                // exception lands in the catch below.
                iframe.EvaluateWebScript(StadiumController_Consts.defaultInfo);
            }
            catch (Exception e)
            {
                MessageBox.Show(FMRTEController_Consts.cantEdit, e.Message);
            }
        }

        /// <summary>
        /// Sets the default top bar titled with the stadium's name and hides the top-bar links. If
        /// any step throws, the links are still hidden.
        /// </summary>
        private void SetClubColors()
        {
            try
            {
                this.topLinks.SetDefaultTopBar();
                this.topLinks.SetTopBarTitle(currentS.Name);
                this.topLinks.SetTopBarLinksVisible(false);
            }
            catch (Exception) { this.topLinks.SetTopBarLinksVisible(false); }
        }

        public override void load(String uid, bool loading = false)
        {
            try
            {
                // The base class load runs before subTabSelectedID is updated and before any
                // fields are filled.
                base.load(uid, false);

                this.subTabSelectedID = uid; 

                if (uid.Equals(StadiumController_Consts.informationView))
                {
                    loadInformation();
                }
                else
                {
                    // Any sub-tab other than the information view shows a modal alert with the
                    // unknown uid and loads nothing.
                    NSAlert al = new NSAlert();
                    al.MessageText = StringResolver.ResolveString(982725487);
                    al.InformativeText = uid;
                    al.RunModal();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(FMRTEController_Consts.cantEdit, e.Message);
            }
        }

        /// <summary>
        /// Shows the event name and value in a message box and changes no stadium data.
        /// </summary>
        public override void SubTabEvent(string evt, string val)
        {
            try
            {
                MessageBox.Show("Event: " + evt + " Val: " + val);
            }
            catch (Exception e)
            {
                MessageBox.Show(FMRTEController_Consts.errorSubEvent, e.Message);
                ErrorLogger.createErrorLog(e);
            }
        }

        public override void save()
        {
            try
            {
                // The script's return value is cast to NSString, so a non-string result throws and
                // is reported by the catch below.
                NSString res = (NSString)iframe.EvaluateWebScript(StadiumController_Consts.js_RetParticipatedLink);

                // For any other sub-tab nothing is written, but the success message below is still
                // shown.
                if (subTabSelectedID.Equals(StadiumController_Consts.informationView))
                {
                    // These fields are excluded from the shared save. The pitch type is among them
                    // because it is parsed into the PitchType enum separately after validation.
                    List<String> ignore = new List<string>();
                    ignore.Add(StadiumController_Consts.Default_name);
                    ignore.Add(StadiumController_Consts.Default_city);
                    ignore.Add(StadiumController_Consts.Default_pitchsize_width);
                    ignore.Add(StadiumController_Consts.ID_SQLite_pitch_type);
                    String writerTag = String.Empty;
                    String ret = defaultSave((string)res, out writerTag, null, ignore, true);

                    // A non-empty result holds one message per line. Each line is shown as a page
                    // alert, then the throw skips the pitch type update and the success message
                    // and lands in this method's catch, which shows and logs the error.
                    if (!ret.Equals(String.Empty))
                    {
                        String[] diffs = ret.Split(new String[] { Environment.NewLine }, StringSplitOptions.None);
                        foreach (String erroritem in diffs)
                        {
                            iframe.EvaluateWebScript(FMRTEController_Consts.js_alert_before_return + erroritem + FMRTEController_Consts.js_exec_end);
                        }
                        throw new Exception(GlobalConsts.invalidFields + ret);
                    }

                    HTMLComboBox<string, string> pitch = new HTMLComboBox<string, string>(iframe, StadiumController_Consts.ID_SQLite_pitch_type);
                    PitchType pt = PitchType.Clay;
                    // currentS.PitchType is assigned only when the selected value parses as a
                    // PitchType name; otherwise the stadium keeps its old pitch type and the Clay
                    // initial value is discarded.
                    if (Enum.TryParse<PitchType>(pitch.SelectedValue, out pt))
                        currentS.PitchType = pt;
                    pitch.Dispose();                    
                }

                MainWindowController.getInstance().setSpanText(FMRTEController_Consts.SaveSucessMsg, StadiumController_Consts.SaveSucessDetails);
            }
            catch (Exception e)
            {
                MessageBox.Show(FMRTEController_Consts.errorSaveMsg, e.Message);
                ErrorLogger.createErrorLog(e);
            }
        }

        /// <summary>
        /// Builds one option per PitchType value, in enum order. The label is the member name
        /// passed through UpperCaseSplit and the value is the raw name, so save() can read it back
        /// with Enum.TryParse. The combo's current selection is then set to currentS.PitchType.
        /// </summary>
        private void initCombos()
        {
            try
            {
                StringBuilder pitchListitems = new StringBuilder();

                foreach (PitchType pt in Enum.GetValues(typeof(PitchType)))
                {
                    pitchListitems.Append(ZalsaTia.Converters.StringUtilities.UpperCaseSplit(pt.ToString()) + FMRTEController_Consts.js_equal + pt + StadiumController_Consts.outerhtmlEnd);
                }
                iframe.EvaluateWebScript(StadiumController_Consts.js_RetPitchType + pitchListitems.ToString() + FMRTEController_Consts.js_currentEquals + currentS.PitchType + FMRTEController_Consts.js_exec_end);
            }
            catch (Exception e)
            {
                MessageBox.Show(FMRTEController_Consts.errorComboDef, e.Message);
            }
        }

        private void loadInformation()
        {
            try
            {
                // The pitch combo is populated before the text fields are filled.
                initCombos();
                setHTMLElementValue(StadiumController_Consts.ID_SQLite_name, currentS.Name);
                // Prefixing with string.Empty turns each numeric or other value into its string
                // form for the page field.
                setHTMLElementValue(StadiumController_Consts.ID_SQLite_id, string.Empty + currentS.ID);
                setHTMLElementValue(StadiumController_Consts.ID_SQLite_city, string.Empty + currentS.Location);
                setHTMLElementValue(StadiumController_Consts.ID_SQLite_build_date, string.Empty + string.Format("{0:" + dateFormat + "}", currentS.BuildDate));
                setHTMLElementValue(StadiumController_Consts.ID_SQLite_capacity, string.Empty + currentS.Capacity);
                setHTMLElementValue(StadiumController_Consts.ID_SQLite_seating_capacity, string.Empty + currentS.SeatingCapacity);

                setHTMLElementValue(StadiumController_Consts.ID_SQLite_capacity_allseater, string.Empty + currentS.CapacityAllSeaterCompetitions);
                setHTMLElementValue(StadiumController_Consts.ID_SQLite_expansion_capacity, string.Empty + currentS.ExpansionCapacity);
                setHTMLElementValue(StadiumController_Consts.ID_SQLite_used_capacity, string.Empty + currentS.UsedCapacity);
                setHTMLElementValue(StadiumController_Consts.ID_SQLite_pitchsize_length, string.Empty + currentS.PitchLength);
                setHTMLElementValue(StadiumController_Consts.ID_SQLite_pitchsize_width, string.Empty + currentS.PitchWidth);
                setHTMLElementValue(StadiumController_Consts.ID_SQLite_pitchsize_max_length, string.Empty + currentS.MaxPitchLength);
                setHTMLElementValue(StadiumController_Consts.ID_SQLite_pitchsize_max_width, string.Empty + currentS.MaxPitchWidth);
                setHTMLElementValue(StadiumController_Consts.ID_SQLite_pitch_condition, string.Empty + currentS.PitchCondition);
            }
            catch (Exception e)
            {
                MessageBox.Show(StadiumController_Consts.errorInfo, e.Message);
                ErrorLogger.createErrorLog(e);
            }
        }
    }
}
