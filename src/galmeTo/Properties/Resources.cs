/*
 * Keeps the club page message texts as constants, so their values are compiled into every use.
 * Some are prefixes ending in a space for appending detail: ClubController_ErrorAppliedMsg,
 * ClubController_UnknownEvent and cbTeamErrorSaving. Code in the galmeTo namespace that writes
 * plain Resources gets galmeTo.Resources, not this class, so it must qualify the name as
 * Properties.Resources.
 */
namespace galmeTo.Properties
{
    /// <summary>
    /// Texts of the club page messages.
    /// </summary>
    internal static class Resources
    {
        internal const string ClubController_ClubSubTabEventCatchMsg = "Error handling the club page event";
        internal const string ClubController_ErrorAppliedMsg = "Error applying ";
        internal const string ClubController_ErrorColumnOneMore = "Error adding one more year to the player contracts";
        internal const string ClubController_ErrorColumnRemOne = "Error removing one year from the player contracts";
        internal const string ClubController_ErrorColumnRenew = "Error renewing the player contracts";
        /// <summary>
        /// The staff-contract texts are ClubController_ErrorExpiring, ClubController_ErrorRenewing,
        /// ClubController_ErrorRemovingOne and ClubController_ErrorSettingOneMore. The
        /// player-contract ones are the ErrorColumn constants plus ClubController_ErrorTitle, which
        /// holds the player expiry message.
        /// </summary>
        internal const string ClubController_ErrorExpiring = "Error expiring the staff contracts";
        internal const string ClubController_ErrorInitClubStatusCombo = "Error loading the club status list";
        internal const string ClubController_ErrorRemovingOne = "Error removing one year from the staff contracts";
        internal const string ClubController_ErrorRenewing = "Error renewing the staff contracts";
        internal const string ClubController_ErrorSettingOneMore = "Error adding one more year to the staff contracts";
        internal const string ClubController_ErrorTitle = "Error expiring the player contracts";
        internal const string ClubController_UnknownEvent = "Unknown event: ";
        internal const string ErrorLoadingBasicClubInfo = "Error loading the club information";
        internal const string ErrorLoadingFinances = "Error loading the club finances";
        internal const string ErrorReadClubInfo = "Error reading the club";
        internal const string ErrorRegisterUEFA = "Error registering the players for UEFA competitions";
        internal const string ErrorRemoveIntWithdrawalDates = "Error removing the international withdrawal dates";
        internal const string ErrorTextBoxWrongData = "Some fields hold wrong data";
        internal const string Inspire_capital = "Inspire";
        internal const string RTE_DestroyTeam = "Destroy Team";
        internal const string RTE_RemoveBans = "Remove Bans";
        internal const string RTE_RemoveFatigue = "Remove Fatigue";
        internal const string SavedIntoFMRTEMemory = "Saved into the game memory.";
        internal const string TeamsErrorStarting = "Error loading the squad";
        internal const string cbTeamErrorSaving = "Error saving: ";
    }
}
