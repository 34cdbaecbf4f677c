/*
 * Exposes eight personality values, each a raw signed byte at MemoryAddress plus one of
 * CodeTable.CodeByte55 to CodeByte62. Reads and writes go straight through ProcessMemory, with no
 * scale conversion and no caching.
 */
using ZalsaTia.Converters;
using ZalsaTia.Lib;

namespace ZalsaTia.GameObjects
{
    class PersonalityAttributes : BaseObject
    {
        /// <summary>
        /// This constructor only passes the record address to BaseObject; every property then reads
        /// from MemoryAddress.
        /// </summary>
        public PersonalityAttributes(int memoryAddress)
            : base(memoryAddress)
        {
        }

        /// <summary>
        /// The values are stored as they are: the getter returns the signed byte read from memory,
        /// and the setter writes the caller's sbyte unchanged, so the accepted range is -128 to
        /// 127.
        /// </summary>
        public sbyte Adaptability
        {
            get
            {
                sbyte temp = ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte55);
                return temp;
            }
            set
            {
                ProcessMemory.WriteSByte(value, MemoryAddress + CodeTable.CodeByte55);
            }
        }

        public sbyte Ambition
        {
            get
            {
                return ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte56);
            }
            set
            {
                ProcessMemory.WriteSByte(value, MemoryAddress + CodeTable.CodeByte56);
            }
        }

        public sbyte Loyalty
        {
            get
            {
                return ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte57);
            }
            set
            {
                ProcessMemory.WriteSByte(value, MemoryAddress + CodeTable.CodeByte57);
            }
        }

        public sbyte Pressure
        {
            get
            {
                return ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte58);
            }
            set
            {
                ProcessMemory.WriteSByte(value, MemoryAddress + CodeTable.CodeByte58);
            }
        }

        public sbyte Professional
        {
            get
            {
                return ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte59);
            }
            set
            {
                ProcessMemory.WriteSByte(value, MemoryAddress + CodeTable.CodeByte59);
            }
        }

        public sbyte Sportsmanship
        {
            get
            {
                return ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte60);
            }
            set
            {
                ProcessMemory.WriteSByte(value, MemoryAddress + CodeTable.CodeByte60);
            }
        }

        public sbyte Temperament
        {
            get
            {
                return ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte61);
            }
            set
            {
                ProcessMemory.WriteSByte(value, MemoryAddress + CodeTable.CodeByte61);
            }
        }

        /// <summary>
        /// The offsets run in order from CodeByte55 for Adaptability to CodeByte62 for Controversy,
        /// one byte per trait.
        /// </summary>
        public sbyte Controversy
        {
            get
            {
                return ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte62);
            }
            set
            {
                ProcessMemory.WriteSByte(value, MemoryAddress + CodeTable.CodeByte62);
            }
        }
    }
}
