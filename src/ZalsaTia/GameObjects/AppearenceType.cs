/*
 * Five appearance kinds, numbered 0 to 4, with Unknown last.
 */
namespace ZalsaTia.GameObjects
{
    public enum AppearenceType
    {
        AfterLeagueAppearences,
        International,
        MinimumLeagueGoals,
        PerLeagueAppearence,
        Unknown
    }
}
