/*
 * Wraps a two-byte record in process memory. Byte 0 is Position, which can only be read. Byte 1 is
 * Value, which is read and written directly on every access.
 */
namespace ZalsaTia.GameObjects
{
    internal class TrainingNewPosition : BaseObject
    {
        public TrainingNewPosition(int memoryAddress) : base(memoryAddress)
        {
        }

        public byte Position
        {
            get { return ProcessMemory.ReadByte(MemoryAddress); }
        }

        public byte Value
        {
            get { return ProcessMemory.ReadByte(MemoryAddress + 1); }
            set { ProcessMemory.WriteByte(value, MemoryAddress + 1); }
        }
    }
}
