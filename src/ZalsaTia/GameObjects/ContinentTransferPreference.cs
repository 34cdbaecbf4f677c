namespace ZalsaTia.GameObjects
{
    using System;

    /// <summary>
    /// Record layout: Rating at offset 0, MaximumAge at 1, MinimumAge at 2, and a pointer to the
    /// continent at 4. MaximumAge comes before MinimumAge. The Continent setter writes only the
    /// given continent's address into that pointer.
    /// </summary>
    internal class ContinentTransferPreference : BaseObject
    {
        public ContinentTransferPreference(Int32 memoryAddress) : base(memoryAddress) { }
        /// <summary>
        /// Continent it applies to
        /// </summary>
        public Continent Continent { get { return new Continent(ProcessMemory.ReadInt32(MemoryAddress + 4)); } set { ProcessMemory.WriteInt32(value.MemoryAddress, MemoryAddress + 4); } }
        /// <summary>
        /// People in this continent must be at least this score
        /// </summary>
        public SByte Rating { get { return ProcessMemory.ReadSByte(MemoryAddress); } set { ProcessMemory.WriteSByte(value, MemoryAddress); } }
        /// <summary>
        /// People in this continent must be at least this old
        /// </summary>
        public SByte MinimumAge { get { return ProcessMemory.ReadSByte(MemoryAddress + 2); } set { ProcessMemory.WriteSByte(value, MemoryAddress + 2); } }
        /// <summary>
        /// People in this continent must be younger than this
        /// </summary>
        public SByte MaximumAge { get { return ProcessMemory.ReadSByte(MemoryAddress + 1); } set { ProcessMemory.WriteSByte(value, MemoryAddress + 1); } }
    }
}
