/*
 * Supplies search result table ids and the pieces of a setSearchResults call. For example,
 * js_return_table + "tablePlayerSearchResults" + js_return_data + data + js_return_type + type
 * starts setSearchResults('tablePlayerSearchResults','data','type'.
 */
namespace ZalsaTia.Database
{
    internal static class SearchController_Consts
    {
        internal const string tablePlayerSearchResults = "tablePlayerSearchResults";
        internal const string tableClubSearchResults = "tableClubSearchResults";
        internal const string tableStaffSearchResults = "tableStaffSearchResults";
        internal const string tableStadiumSearchResults = "tableStadiumSearchResults";
        internal const string js_return_table = "setSearchResults('";
        internal const string js_return_data = "','";
        internal const string js_return_type = "','";
        /// <summary>
        /// &amp;quot; is the HTML character reference for a double quote.
        /// </summary>
        internal const string doublequoterepl = "&quot;";
        internal const string cant_search = "The search could not be completed";
        internal const string search_return1 = "Search error: ";
    }
}
