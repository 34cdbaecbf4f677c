/*
 * Views one of several parallel familiarity slots inside a team record in another process's
 * memory. Each tactical aspect, such as formation or mentality, has its own run of bytes starting
 * at a FieldOffsets2 offset. The slot index picks one byte within every run, so one object reads
 * the same column across all eight runs. Team.MatchPreparation builds these objects for indexes 0
 * to 2 over one shared base address.
 */
namespace ZalsaTia.GameObjects
{


    internal class TacticFamiliarity : BaseObject
    {
        /// <summary>
        /// Column index added to every run's offset; it is set once in the constructor and never
        /// changed. For example, index 2 reads Formation at Offset36 + 2 and Mentality at Offset40
        /// + 2.
        /// </summary>
        private int index = 0;

        /// <summary>
        /// memoryAddress is the start of the familiarity block, not of this slot. i is not
        /// bounds-checked, so the caller must keep it within the runs.
        /// </summary>
        public TacticFamiliarity(int memoryAddress, int i) : base(memoryAddress)
        {
            index = i;
        }

        public byte Formation
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + FieldOffsets2.Offset36 + index);
            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + FieldOffsets2.Offset36 + index);
            }
        }
        public byte Mentality
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + FieldOffsets2.Offset40 + index);

            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + FieldOffsets2.Offset40 + index);

            }
        }
        public byte PassingStyle
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + FieldOffsets2.Offset44 + index);
            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + FieldOffsets2.Offset44 + index);
            }
        }
        public byte CreativeFreedom
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + FieldOffsets2.Offset48 + index);

            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + FieldOffsets2.Offset48 + index);

            }
        }
        public byte ClosingDown
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + FieldOffsets2.Offset52 + index);

            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + FieldOffsets2.Offset52 + index);

            }
        }
        public byte Marking
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + FieldOffsets2.Offset56 + index);

            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + FieldOffsets2.Offset56 + index);

            }
        }
        public byte Tempo
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + FieldOffsets2.Offset60 + index);

            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + FieldOffsets2.Offset60 + index);

            }
        }
        public byte Width
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + FieldOffsets2.Offset64 + index);

            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + FieldOffsets2.Offset64 + index);
            }
        }
    }

}
