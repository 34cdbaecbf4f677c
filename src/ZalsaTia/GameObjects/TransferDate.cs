/*
 * Reads a date record whose first int is a person address. Player subtracts TableOffset23 from
 * that address to get the Player's.
 */
namespace ZalsaTia.GameObjects
{
    internal class TransferDate : BaseObject
    {
        public TransferDate(int memoryAddress) : base(memoryAddress)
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
    }
}
