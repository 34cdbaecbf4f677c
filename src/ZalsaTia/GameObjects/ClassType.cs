/*
 * Four contract classes, numbered 0 to 3; Unknown is 3.
 */
namespace ZalsaTia.GameObjects
{
    public enum ClassType
    {
        AffiliatedClubContract,
        LoanContract,
        NormalContract,
        Unknown
    }
}
