/*
 * Twelve destination kinds, numbered 0 to 11, from City to TeamStaffMembers.
 */
namespace ZalsaTia.ActionsCenter
{
    public enum DestinationType
    {
        City,
        Club,
        ClubStaffMembers,
        Gamer,
        HumanPlayer,
        Nation,
        Player,
        PlayerStaff,
        Staff,
        Team,
        TeamPlayers,
        TeamStaffMembers
    }
}
