/*
 * Wraps one NSAlert with Ok and Cancel buttons and a suppression checkbox for a warning that the
 * user can opt out of. The constructor builds the alert and keeps references to its buttons; the
 * write-only Set properties then change texts, each skipping its work if construction failed and
 * left a reference null. Callers set texts, call ShowDialog, read DontShow afterwards to learn
 * whether the checkbox was ticked, and finally call Dispose.
 */
using System;

using MonoMac.AppKit;

namespace FMRTE_MacOS
{
    class wndShowWarning
    {
        NSAlert alert = null;
        string Message = string.Empty;
        NSButton CheckBox = null;
        NSButton OkButton = null;
        NSButton CancelButton = null;

        internal wndShowWarning()
        {
            try
            {
                if (alert == null)
                {
                    alert = new NSAlert();
                }

                alert.MessageText = "galmeTo";

                // Ok is added first, so it is the default button and its press returns 1000 from
                // RunModal.
                OkButton = alert.AddButton("Ok");
                CancelButton = alert.AddButton("Cancel");

                alert.ShowsSuppressionButton = true;
                // CheckBox points at the alert's own suppression button, so SetBoolText replaces
                // the title set on the next line.
                CheckBox = alert.SuppressionButton;
                alert.SuppressionButton.Title = "Don't show this alert in future.";
            }
            catch (Exception exp)
            {
                // Logged instead of thrown; fields not yet assigned stay null and the guarded
                // setters and ShowDialog tolerate that.
                ErrorLogger.createErrorLog(exp);
            }
        }

        internal string SetText
        {
            set
            {
                if (alert != null)
                {
                    alert.InformativeText = value;
                }
            }
        }

        internal string SetBoolText
        {
            set
            {
                if (CheckBox != null)
                {
                    CheckBox.Title = value;
                }
            }
        }

        internal string SetOkButtonText
        {
            set
            {
                if (OkButton != null)
                {
                    OkButton.Title = value;
                }
            }
        }

        internal string SetCancelButtonText
        {
            set
            {
                if (CancelButton != null)
                {
                    CancelButton.Title = value;
                }
            }
        }

        internal string SetTitle
        {
            set
            {
                if (alert != null)
                {

                    alert.MessageText = value;
                }
            }
        }

        internal bool DontShow
        {
            get
            {

                if (alert == null)
                    return false;

                // Meaningful after ShowDialog returns; the checkbox state is kept whichever button
                // closed the alert.
                if (alert.SuppressionButton.State == NSCellStateValue.On)
                    return true;

                return false;
            }
        }

        internal bool ShowDialog()
        {
            try
            {
                if (alert == null)
                    return false;

                // 1000 is the first-button code, so only Ok yields true; Cancel and any exception
                // yield false.
                if (alert.RunModal() == 1000)
                    return true;

                return false;
            }
            catch (Exception exp)
            {
                ErrorLogger.createErrorLog(exp);
                return false;
            }
        }

        internal void Dispose()
        {
            if (alert != null)
                alert.Dispose();
        }
    }
}
