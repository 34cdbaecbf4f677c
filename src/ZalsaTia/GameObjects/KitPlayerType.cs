/*
 * Two kinds of kit wearer: NormalPlayer is 0 and GoalKeeper is 1.
 */
namespace ZalsaTia.GameObjects
{
    public enum KitPlayerType
    {
        NormalPlayer,
        GoalKeeper
    }
}
