/*
 * Five clause kinds, numbered 0 to 4, with Unknown last.
 */
namespace ZalsaTia.GameObjects
{
    public enum ClauseType
    {
        AppearenceMoney,
        PlayerBuyBack,
        SellOnClause,
        TribunalCase,
        Unknown
    }
}
