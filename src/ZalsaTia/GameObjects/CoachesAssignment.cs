/*
 * Wraps a single pointer slot that holds a coach. The getter subtracts VersionOffsets.teamOffset
 * from a positive stored pointer to get the Staff address, and returns null for zero or a negative
 * value. The setter stores the Staff's PersonMemoryAddress.
 */
namespace ZalsaTia.GameObjects
{
    internal class CoachesAssignment : BaseObject
    {
        public CoachesAssignment(int memoryAddress) : base(memoryAddress)
        {

        }

        public Staff Coach
        {
            get
            {
                var pStaff = ProcessMemory.ReadInt32(this.MemoryAddress);
                if (pStaff > 0)
                {
                    return new Staff(pStaff - VersionOffsets.teamOffset);
                }
                return null;

            }

            set
            {
                ProcessMemory.WriteInt32(value.PersonMemoryAddress, this.MemoryAddress);
            }
        }
    }
}
