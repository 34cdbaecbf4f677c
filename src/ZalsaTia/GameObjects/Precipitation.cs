/*
 * Gives access to five byte weights for kinds of precipitation, each at MemoryAddress plus an
 * OpcodeConstants offset and read or written directly on each access. Valid checks that the five
 * weights add up to exactly 100.
 */
namespace ZalsaTia.GameObjects
{
    internal class Precipitation : BaseObject
    {
        public Precipitation(int memoryAddress) : base(memoryAddress)
        {
        }

        public byte Dry
        {
            get { return ProcessMemory.ReadByte(MemoryAddress + OpcodeConstants.Code7); }
            set { ProcessMemory.WriteByte(value, MemoryAddress + OpcodeConstants.Code7); }
        }

        public byte Wet
        {
            get { return ProcessMemory.ReadByte(MemoryAddress + OpcodeConstants.Code8); }
            set { ProcessMemory.WriteByte(value, MemoryAddress + OpcodeConstants.Code8); }
        }

        public byte Drizzle
        {
            get { return ProcessMemory.ReadByte(MemoryAddress + OpcodeConstants.Code9); }
            set { ProcessMemory.WriteByte(value, MemoryAddress + OpcodeConstants.Code9); }
        }

        public byte Shower
        {
            get { return ProcessMemory.ReadByte(MemoryAddress + OpcodeConstants.Code10); }
            set { ProcessMemory.WriteByte(value, MemoryAddress + OpcodeConstants.Code10); }
        }

        public byte DownPour
        {
            get { return ProcessMemory.ReadByte(MemoryAddress + OpcodeConstants.Code11); }
            set { ProcessMemory.WriteByte(value, MemoryAddress + OpcodeConstants.Code11); }
        }

        public bool Valid
        {
            get
            {
                // The bytes are promoted to int before adding, so the sum cannot overflow; the
                // largest possible total is 1275. Example: 40 + 30 + 15 + 10 + 5 = 100 is valid,
                // while weights adding up to 99 or 101 are not.
                var total = DownPour + Drizzle + Dry + Shower + Wet;
                if (total == 100)
                    return true;
                return false;
            }
        }
    }
}
