/*
 * Registration kinds valued 0, 2, 8 and 16; UEFARegistration is 0, the default.
 */
namespace ZalsaTia.GameObjects
{
    public enum PlayerRegistrationType
    {
        UEFARegistration = 0,
        LibertadoresRegistration = 2,
        SquadRegistration = 8,
        ClubWorldChampionshipRegistration = 16
    }
}
