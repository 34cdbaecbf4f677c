/*
 * Gives access to one region transfer preference entry. It holds a rating byte at offset 0, the
 * maximum age at +1, the minimum age at +2 and a 4-byte region address at +4.
 */
namespace ZalsaTia.GameObjects
{
    internal class RegionTransferPreference : BaseObject
    {
        public RegionTransferPreference(int memoryAddress) : base(memoryAddress)
        {
        }

        #region Fields

        public LocalRegion Region
        {
            // Each read wraps the stored address in a new LocalRegion, so two reads give different
            // objects for the same address. Writing stores only value.MemoryAddress.
            get { return new LocalRegion(ProcessMemory.ReadInt32(MemoryAddress + 4)); }
            set { ProcessMemory.WriteInt32(value.MemoryAddress, MemoryAddress + 4); }
        }

        public sbyte Rating
        {
            get { return ProcessMemory.ReadSByte(MemoryAddress); }
            set { ProcessMemory.WriteSByte(value, MemoryAddress); }
        }

        public sbyte MinimumAge
        {
            get { return ProcessMemory.ReadSByte(MemoryAddress + 2); }
            set { ProcessMemory.WriteSByte(value, MemoryAddress + 2); }
        }

        /// <summary>
        /// MaximumAge comes before MinimumAge in memory, at +1 against +2.
        /// </summary>
        public sbyte MaximumAge
        {
            get { return ProcessMemory.ReadSByte(MemoryAddress + 1); }
            set { ProcessMemory.WriteSByte(value, MemoryAddress + 1); }
        }
#endregion
    }
}
