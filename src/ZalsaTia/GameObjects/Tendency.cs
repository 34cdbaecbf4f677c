/*
 * Reads and writes a two-byte pair in another process's memory: a type code at the base address
 * and its value in the next byte.
 */
namespace ZalsaTia.GameObjects
{


    internal class Tendency : BaseObject
    {
        public Tendency(int memoryAddress) : base(memoryAddress)
        { }

        public byte Type
        {
            get
            {                
                return ProcessMemory.ReadByte(MemoryAddress);
            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress);
            }
        }

        /// <summary>
        /// Both bytes are raw, with no conversion or range check.
        /// </summary>
        public byte Value
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + 1);
            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + 1);
            }
        }
    }
}
