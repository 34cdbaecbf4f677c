/*
 * Reads and writes seventeen consecutive bytes of tactical preferences in another process's
 * memory, one byte per property at offsets 0 through 16 from the base address. The first thirteen
 * hold style settings such as attacking, depth and tempo; the last four hold formation choices. No
 * value is converted or range-checked, so whatever byte is written is stored as is.
 */
namespace ZalsaTia.GameObjects
{



    internal class TacticalAttributes : BaseObject
    {
        public TacticalAttributes(int memoryAddress) : base(memoryAddress)
        { }

        /// <summary>
        /// Offset 0 is the block's base address itself. The literal offsets that follow fix the
        /// layout, so the block spans bytes 0 to 16 as used here.
        /// </summary>
        public byte Attacking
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
        /// Each following property uses the next literal offset. Moving a property within the file
        /// does not change the memory layout, but editing a literal moves the field it reaches.
        /// </summary>
        public byte Depth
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


        public byte Directness
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + 2);
            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + 2);
            }
        }

        public byte Flamboyancy
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + 3);
            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + 3);
            }
        }

        public byte Flexibility
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + 4);
            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + 4);
            }
        }

        public byte FreeRoles
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + 5);
            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + 5);
            }
        }

        /// <summary>
        /// Shares its name with TacticFamiliarity.Marking and TechnicalAttributes.Marking, but this
        /// one is the plain byte at +6 with no AttributesConverter mapping.
        /// </summary>
        public byte Marking
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + 6);
            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + 6);
            }
        }

        public byte Offside
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + 7);
            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + 7);
            }
        }

        public byte Passing
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + 8);
            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + 8);
            }
        }

        public byte SittingBack
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + 9);
            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + 9);
            }
        }

        /// <summary>
        /// Unlike TacticFamiliarity.Tempo, which adds a slot index, this is a single byte read at
        /// +10 from this block's base.
        /// </summary>
        public byte Tempo
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + 10);
            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + 10);
            }
        }

        public byte UseOfPlaymaker
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + 11);
            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + 11);
            }
        }

        public byte Width
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + 12);
            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + 12);
            }
        }

        /// <summary>
        /// The four formation bytes from +13 to +16 hold formation codes that are not interpreted
        /// here; callers get the raw code.
        /// </summary>
        public byte PreferredFormation
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + 13);
            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + 13);
            }
        }

        public byte SecondPreferredFormation
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + 14);
            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + 14);
            }
        }

        public byte DefensiveFormation
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + 15);
            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + 15);
            }
        }

        /// <summary>
        /// +16 is the last byte this class touches, so the block is 17 bytes long as used here.
        /// </summary>
        public byte AttackingFormation
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + 16);
            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + 16);
            }
        }
    }

}
