/*
 * Reads a transfer record whose first int is a person address. Player subtracts TableOffset23 from
 * that address, and BuyerTeam wraps the address stored at OffsetA. Each read goes to memory again.
 */
namespace ZalsaTia.GameObjects
{
    internal class TransferInfo : BaseObject
    {
        public TransferInfo(int memoryAddress) : base(memoryAddress)
        {
        }

        public int PlayerPersonAddress
        {
            get { return ProcessMemory.ReadInt32(MemoryAddress); }
        }

        public Player Player
        {
            get { return new Player(PlayerPersonAddress - OffsetTable4.TableOffset23); }
        }

        public Team BuyerTeam
        {
            get { return new Team(ProcessMemory.ReadInt32(MemoryAddress + MemoryOffsets.OffsetA)); }
        }
    }
}
