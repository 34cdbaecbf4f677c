/*
 * Binds a person's retirement record to an HTML form inside an iframe. load(bool) writes the
 * displayed name and retirement date into page elements and wraps the date element in an
 * HTMLLabel, and save reads that label's text back. A date that parses is stored on the Retire
 * record, while text that does not parse clears the person's retirement. load(bool) must run
 * before save, because save reads the label that load creates.
 */
using System;
using System.Globalization;
using MonoMac.AppKit;
using MonoMac.WebKit;
using MonoMac.ObjCRuntime;
using MonoMac.CoreFoundation;
using MonoMac.Foundation;
using ZalsaTia;
using ZalsaTia.GameObjects;
using FMRTE_MacOS;

namespace galmeTo
{
    class PersonRetireController : FMRTEController
    {
        /// <summary>
        /// Day, month, then four-digit year: 5 March 2030 shows as 05/03/2030.
        /// </summary>
        public const string dateFormat = "dd/MM/yyyy";

        Person currentP = null;
        Retire currentR = null;

        public SaveGameButtonClickListener saveGameListener =
                    new SaveGameButtonClickListener();

        HTMLLabel txtRetireDate = null;

        #region Constructors

        internal PersonRetireController(Person p,
                DomHtmlDocument parentIFrame, WebScriptObject s,
                ITopBarLinks topBarLinks)
            : base(string.Empty + p.MemoryAddress, s, topBarLinks)

        {
            try
            {
                this.iframe = parentIFrame;
                this.currentP = p;
                this.currentR = p.RetireDate;
                // currentO refers to the same Retire object as currentR, so the base class works
                // on the record this controller edits; constructor errors are logged and shown
                // rather than thrown.
                this.currentO = this.currentR;

            }
            catch (Exception ex)
            {
                ErrorLogger.createErrorLog(ex);
                FMRTE_MacOS.MessageBox.Show(galmeTo.Resources.ErrorTitle + ex.Message);
            }
        }

        internal void Dispose()
        {
            try { }
            catch (Exception ex)
            {
                ErrorLogger.createErrorLog(ex);
                FMRTE_MacOS.MessageBox.Show(galmeTo.Resources.ErrorTitle + ex.Message);
            }
        }

        #endregion

        #region Init

        public override void load()
        {

        }

        public void load(bool isPerson)
        {
            try
            {
                setHTMLElementValue("person-name", string.Empty + currentP.DisplayedName);
                setHTMLElementValue("date-datepicker",
                        string.Empty + string.Format("{0:" + dateFormat + "}", currentR.Date));

                // The previous label goes through cleanGUIElement before a new one is bound to the
                // same element, so repeated loads each start from a fresh label.
                cleanGUIElement(txtRetireDate);
                txtRetireDate = new HTMLLabel(this.iframe, "date-datepicker");

            }
            catch (Exception ex)
            {
                ErrorLogger.createErrorLog(ex);
                throw ex;
            }
        }

        #endregion

        #region Update

        public override void save()
        {
            try
            {
                DateTime date;
                // Parsing uses the en-CA culture rather than the machine's current culture.
                if (DateTime.TryParse(this.txtRetireDate.Text,
                        CultureInfo.CreateSpecificCulture("en-CA"), DateTimeStyles.None,
                        out date))
                {
                    currentR.Date = date;
                    MainWindowController.getInstance().setSpanText("span-save", "Person saved");
                }
                else
                {
                    // Any text that fails to parse, an empty field included, clears retirement:
                    // the flag is dropped, both dates become 1 January 1900 and PlayerSID becomes
                    // -1.
                    currentP.IsRetiring = false;
                    currentR.Date = new DateTime(1900, 1, 1);
                    currentR.StartDate = new DateTime(1900, 1, 1);
                    currentR.PlayerSID = -1;
                    MainWindowController.getInstance().setSpanText("span-save", "Retired date cleared");
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.createErrorLog(ex);
                throw ex;
            }
        }

        #endregion
    }
}
