/*
 * Each constant's value is the same as its name, so the constant name doubles as the lookup key.
 * Changing a value breaks its lookup unless the language file entry changes with it. The constants
 * group into staff roles, squad roles, contract kinds and transfer list filters.
 */
namespace ZalsaTia.Helpers
{
    /// <summary>
    /// Keys of the English texts in the language file read by AppWindows.mainFrm.getString.
    /// </summary>
    internal static class usDict
    {
        internal const string Active = "Active";
        /// <summary>
        /// Staff role keys: Assistant_Manager through Youth_Coach, together with Unemployed.
        /// </summary>
        internal const string Assistant_Manager = "Assistant_Manager";
        internal const string Backup_Player = "Backup_Player";
        internal const string Chairman = "Chairman";
        internal const string Coach = "Coach";
        internal const string Director = "Director";
        internal const string Director_of_Football = "Director_of_Football";
        internal const string First_Team_Coach = "First_Team_Coach";
        internal const string First_Team_Fitness_Coach = "First_Team_Fitness_Coach";
        /// <summary>
        /// Squad role keys: Indispensable, First_Team_Player, Squad_Player, Backup_Player,
        /// Young_Prospect, Young_Decent and Not_Needed.
        /// </summary>
        internal const string First_Team_Player = "First_Team_Player";
        internal const string General_Manager = "General_Manager";
        internal const string Goal_Keeping_Coach = "Goal_Keeping_Coach";
        internal const string Incoming = "Incoming";
        internal const string Indispensable = "Indispensable";
        internal const string Manager = "Manager";
        internal const string Managing_Director = "Managing_Director";
        internal const string Not_Needed = "Not_Needed";
        internal const string Physio = "Physio";
        /// <summary>
        /// Transfer list filter keys; all four begin with Players_.
        /// </summary>
        internal const string Players_available_on_Free_Transfer = "Players_available_on_Free_Transfer";
        internal const string Players_available_on_Give_me_offers = "Players_available_on_Give_me_offers";
        internal const string Players_not_on_transfer_list = "Players_not_on_transfer_list";
        internal const string Players_on_transfer_list = "Players_on_transfer_list";
        internal const string Scout = "Scout";
        /// <summary>
        /// Contract kind keys, next to Trialist, Active and Incoming.
        /// </summary>
        internal const string Signed_Professional = "Signed_Professional";
        internal const string Signed_Youth_Player = "Signed_Youth_Player";
        internal const string Squad_Player = "Squad_Player";
        internal const string Trialist = "Trialist";
        internal const string Unemployed = "Unemployed";
        internal const string Young_Decent = "Young_Decent";
        internal const string Young_Prospect = "Young_Prospect";
        internal const string Youth_Coach = "Youth_Coach";
    }
}
