/*
 * Kit slots: HomeKit 0 and AwayKit 1, no name for 2, and goalkeeper kits 3 to 5.
 */
namespace ZalsaTia.GameObjects
{
    public enum KitNumber
    {
        HomeKit = 0,
        AwayKit = 1,
        GK_HomeKit = 3,
        GK_AwayKit,
        GK_ThirdKit
    }
}
