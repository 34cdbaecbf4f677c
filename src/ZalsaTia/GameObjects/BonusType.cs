/*
 * Three bonus kinds: AppearanceFee is 0, CleanSheetBonus is 1, GoalBonus is 2.
 */
namespace ZalsaTia.GameObjects
{
    public enum BonusType
    {
        AppearanceFee,
        CleanSheetBonus,
        GoalBonus
    }
}
