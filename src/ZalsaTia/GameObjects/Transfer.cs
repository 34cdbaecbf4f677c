/*
 * On every read, Date and Details scan a DataLoader list for the first entry whose
 * PlayerPersonAddress equals this object's address. Find gives null when nothing matches.
 */
namespace ZalsaTia.GameObjects
{
    internal class Transfer : BaseObject
    {
        public Transfer(int memoryAddress) : base(memoryAddress)
        {
        }

        public TransferDate Date
        {
            get { return DataLoader.TransferDates.Find(t => t.PlayerPersonAddress == MemoryAddress); }
        }

        public TransferInfo Details
        {
            get { return DataLoader.Transfers.Find(t => t.PlayerPersonAddress == MemoryAddress); }
        }
    }
}
