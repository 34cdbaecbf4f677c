/*
 * Supplies JavaScript fragments and error texts that callers join by concatenation. For example,
 * getIFrameRef + "f" + iFrame_End gives document.getElementById('f').contentDocument.
 */
namespace ZalsaTia.Database
{
    /// <summary>
    /// Script fragments and messages shared by the tab controllers.
    /// </summary>
    internal static class FMRTEController_Consts
    {
        internal const string getIFrameRef = "document.getElementById('";
        internal const string iFrame_End = "').contentDocument";
        internal const string js_exec_end = "');";
        internal const string js_alert_before_return = "alert('";
        internal const string js_equal = "=";
        internal const string js_currentEquals = "','";
        /// <summary>
        /// flush_start_pre followed by an argument and js_exec_end gives flushResultsStart('arg');.
        /// </summary>
        internal const string flush_start_pre = "flushResultsStart('";
        internal const string flush_download = "flushResultsDownload();";
        internal const string flush_start_pos = "flushResultsEnd();";
        /// <summary>
        /// &amp;#39; is the HTML character reference for an apostrophe, so text that uses it in
        /// place of ' does not end a '...'-quoted script string.
        /// </summary>
        internal const string quoterepl = "&#39;";
        internal const string SaveSucessMsg = "saveSucessMsg";
        internal const string cantEdit = "This item cannot be edited";
        internal const string errorSubEvent = "Error handling the page event";
        internal const string errorSaveMsg = "Error saving the changes";
        internal const string errorComboDef = "Error loading the list";
    }
}
