/*
 * Holds a seven-band temperature distribution in another process's memory, one byte per band from
 * Freezing to VeryHot at OpcodeConstants offsets. Valid adds all seven bytes and accepts the set
 * only when they total exactly 100, so the bands behave as percentages.
 */
namespace ZalsaTia.GameObjects
{



    internal class Temperature : BaseObject 
    {
        public Temperature(int memoryAddress) : base(memoryAddress)
        { }

        public byte Freezing
        {
            get { return ProcessMemory.ReadByte(MemoryAddress + OpcodeConstants.Code12); }
            // Each setter writes a single band with no check against the total, so callers must
            // keep the sum at 100 themselves.
            set { ProcessMemory.WriteByte(value, MemoryAddress + OpcodeConstants.Code12); }
        }

        public byte Cold
        {
            get { return ProcessMemory.ReadByte(MemoryAddress + OpcodeConstants.Code13); }
            set { ProcessMemory.WriteByte(value, MemoryAddress + OpcodeConstants.Code13); }
        }

        public byte Mild
        {
            get { return ProcessMemory.ReadByte(MemoryAddress + OpcodeConstants.Code14); }
            set { ProcessMemory.WriteByte(value, MemoryAddress + OpcodeConstants.Code14); }
        }

        public byte Fine
        {
            get { return ProcessMemory.ReadByte(MemoryAddress + OpcodeConstants.Code15); }
            set { ProcessMemory.WriteByte(value, MemoryAddress + OpcodeConstants.Code15); }
        }

        public byte Warm
        {
            get { return ProcessMemory.ReadByte(MemoryAddress + OpcodeConstants.Code16); }
            set { ProcessMemory.WriteByte(value, MemoryAddress + OpcodeConstants.Code16); }
        }

        public byte Hot
        {
            get { return ProcessMemory.ReadByte(MemoryAddress + OpcodeConstants.Code17); }
            set { ProcessMemory.WriteByte(value, MemoryAddress + OpcodeConstants.Code17); }
        }

        public byte VeryHot
        {
            get { return ProcessMemory.ReadByte(MemoryAddress + OpcodeConstants.Code18); }
            set { ProcessMemory.WriteByte(value, MemoryAddress + OpcodeConstants.Code18); }
        }

        public bool Valid
        {
            get
            {
                // The sum is an int, so seven bytes cannot overflow it. For example,
                // 0+5+10+30+30+20+5 = 100 passes, while changing one band without adjusting
                // another makes Valid false.
                int total = Cold + Fine + Freezing + Hot + Mild + VeryHot + Warm;
                if (total == 100)
                {
                    return true;
                }
                return false;
            }
        }
    }
}
