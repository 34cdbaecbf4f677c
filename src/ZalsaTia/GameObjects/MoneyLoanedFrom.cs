/*
 * Declares no named values, so a value comes only from a cast or from the default 0.
 */
namespace ZalsaTia.GameObjects
{
    public enum MoneyLoanedFrom
    {
    }
}
