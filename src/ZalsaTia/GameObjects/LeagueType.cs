/*
 * Three league formats valued 0 to 2, with Unknown last at 2.
 */
namespace ZalsaTia.GameObjects
{
    public enum LeagueType
    {
        Groups,
        Normal,
        Unknown
    }
}
