/*
 * Reads and writes five consecutive bytes of a supporters profile in another process's memory, at
 * offsets 0 to 4 from the base address, with no conversion or range check.
 */
namespace ZalsaTia.GameObjects
{



    internal class SupportersProfile : BaseObject
    {
        public SupportersProfile(int memoryAddress) : base(memoryAddress)
        { }
        /// <summary>
        /// The offsets are literal, so the layout is fixed: Loyalty at +0 through Temperament at
        /// +4. Any byte from 0 to 255 is written exactly as given.
        /// </summary>
        public byte Loyalty
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress);
            }
            set { ProcessMemory.WriteByte(value, MemoryAddress); }
        }

        public byte Passion
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + 1);
            }
            set { ProcessMemory.WriteByte(value, MemoryAddress + 1); }
        }

        public byte Patience
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + 2);
            }
            set { ProcessMemory.WriteByte(value, MemoryAddress + 2); }
        }

        public byte Affluence
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + 3);
            }
            set { ProcessMemory.WriteByte(value, MemoryAddress + 3); }
        }

        public byte Temperament
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + 4);
            }
            set { ProcessMemory.WriteByte(value, MemoryAddress + 4); }
        }
    }

}
