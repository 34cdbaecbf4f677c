/*
 * Pairs a nation, stored as a pointer at ScanModeSettings.Mode, with a byte at
 * ScanModeSettings.Width. The setter stores the nation's MemoryAddress, and each get wraps the
 * pointer in a new Nation.
 */
namespace ZalsaTia.GameObjects
{
    class Knowledge : BaseObject
    {
        public Knowledge(int memoryAddress) : base(memoryAddress) { }

        public Nation Country { get { return new Nation(ProcessMemory.ReadInt32(MemoryAddress + ScanModeSettings.Mode)); } set { ProcessMemory.WriteInt32(value.MemoryAddress, MemoryAddress + ScanModeSettings.Mode); } }
        public byte Value { get { return ProcessMemory.ReadByte(MemoryAddress + ScanModeSettings.Width); } set { ProcessMemory.WriteByte(value, MemoryAddress + ScanModeSettings.Width); } }
    }
}
