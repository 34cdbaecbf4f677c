/*
 * Values 0, 1, 2 and 4, which TransferStatus tests and sets as bits.
 */
namespace ZalsaTia.GameObjects
{
    public enum TransfStatus
    {
        TransNone = 0,
        TransListed = 1,
        TransByRequ = 2,
        Loan = 4
    }
}
