/*
 * Splits a flag byte into a transfer state and a loan state, and merges them back into the byte.
 */
namespace ZalsaTia.GameObjects
{
    internal struct TransferStatus
    {
        public TransfStatus Transfer;
        public TransfStatus Loan;

        public static TransferStatus getPlayerTransfStatus(byte flags)
        {
            TransferStatus status = new TransferStatus();
            // TransByRequ (bit 2) takes precedence over TransListed (bit 1); if neither bit is
            // set, Transfer stays TransNone. For example, 0x07 gives TransByRequ plus Loan.
            if ((flags & (byte)TransfStatus.TransByRequ) != 0)
                status.Transfer = TransfStatus.TransByRequ;
            else if ((flags & (byte)TransfStatus.TransListed) != 0)
                status.Transfer = TransfStatus.TransListed;
            status.Loan = (TransfStatus)(flags & (byte)TransfStatus.Loan);
            return status;
        }

        public static byte setPlayerTransfStatus(TransferStatus status, byte flags)
        {
            // This clears only bits 0x07 and keeps the rest: 0xFF with TransListed and no loan
            // gives 0xF9.
            flags &= unchecked((byte)~(TransfStatus.TransListed | TransfStatus.TransByRequ | TransfStatus.Loan));
            return (byte)(flags | (byte)status.Transfer | (byte)status.Loan);
        }
    }
}
