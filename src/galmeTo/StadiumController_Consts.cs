/*
 * Holds the stadium page's script snippets, element ids and messages as constants that are fixed
 * at compile time.
 */
namespace ZalsaTia.Database
{
    /// <summary>
    /// Element ids of the stadium page are "x" + the Stadium property they show; the page lists
    /// the changed ones as "id=value,..." in attributesChanged, the form defaultSave reads.
    /// </summary>
    internal static class StadiumController_Consts
    {
        internal const string informationView = "stadiumInformationTab";
        /// <summary>
        /// Joined at compile time, this gives getDefaultSubTab('stadiumInformationTab');, so
        /// renaming informationView changes the script too.
        /// </summary>
        internal const string defaultInfo = "getDefaultSubTab('" + informationView + "');";
        /// <summary>
        /// This is a script expression, not a call; evaluating it on the page returns the
        /// attributesChanged text.
        /// </summary>
        internal const string js_RetParticipatedLink = "document.getElementById('attributesChanged').value";
        internal const string js_RetPitchType = "setPitchTypes('";
        internal const string outerhtmlEnd = ";";
        /// <summary>
        /// The constant names and their ids differ in wording, for example ID_SQLite_city is
        /// xLocation and ID_SQLite_capacity_allseater is xCapacityAllSeaterCompetitions, so look
        /// ids up by value.
        /// </summary>
        internal const string ID_SQLite_name = "xName";
        internal const string ID_SQLite_id = "xID";
        internal const string ID_SQLite_city = "xLocation";
        internal const string ID_SQLite_build_date = "xBuildDate";
        internal const string ID_SQLite_capacity = "xCapacity";
        internal const string ID_SQLite_seating_capacity = "xSeatingCapacity";
        internal const string ID_SQLite_capacity_allseater = "xCapacityAllSeaterCompetitions";
        internal const string ID_SQLite_expansion_capacity = "xExpansionCapacity";
        internal const string ID_SQLite_used_capacity = "xUsedCapacity";
        internal const string ID_SQLite_pitchsize_length = "xPitchLength";
        internal const string ID_SQLite_pitchsize_width = "xPitchWidth";
        internal const string ID_SQLite_pitchsize_max_length = "xMaxPitchLength";
        internal const string ID_SQLite_pitchsize_max_width = "xMaxPitchWidth";
        internal const string ID_SQLite_pitch_condition = "xPitchCondition";
        internal const string ID_SQLite_pitch_type = "xPitchType";
        /// <summary>
        /// These aliases copy the ids above, so changing ID_SQLite_name, ID_SQLite_city or
        /// ID_SQLite_pitchsize_width changes the matching Default_ constant too.
        /// </summary>
        internal const string Default_name = ID_SQLite_name;
        internal const string Default_city = ID_SQLite_city;
        internal const string Default_pitchsize_width = ID_SQLite_pitchsize_width;
        internal const string SaveSucessDetails = "Stadium saved.";
        internal const string errorInfo = "Error loading the stadium information";
    }
}
