/*
 * Exposes a player's technical attributes, such as corners, finishing and tackling, as live views
 * onto another process's memory. Every property reads a signed byte at MemoryAddress plus a
 * CodeTable offset and maps it through AttributesConverter.getGameUsedAttributeValue. Every setter
 * maps the value back with setToGameAttributeValue before writing. Nothing is cached, so each
 * access reads memory again.
 */
namespace ZalsaTia.GameObjects
{
    using ZalsaTia.Converters;



    /// <summary>
    /// Holds only the base address from BaseObject; the CodeTable offsets are added on each access,
    /// so one object serves for as long as the record stays at that address.
    /// </summary>
    internal class TechnicalAttributes : BaseObject
    {
        public TechnicalAttributes(int memoryAddress) : base(memoryAddress)
        { }

        /// <summary>
        /// Reads the raw signed byte at CodeByte13, converted for display on read and back to the
        /// stored form on write. The other thirteen properties follow the same pattern, each with
        /// its own CodeTable constant.
        /// </summary>
        public sbyte Corners
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte13));
            }
            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte13);
            }
        }

        public sbyte Crossing
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte15));
            }
            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte15);
            }
        }

        public sbyte Dribbling
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte19));
            }
            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte19);
            }
        }

        /// <summary>
        /// Nothing here clamps the value; any range handling on write is left entirely to
        /// setToGameAttributeValue.
        /// </summary>
        public sbyte Finishing
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte21));
            }
            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte21);
            }
        }

        public sbyte FirstTouch
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte22));
            }
            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte22);
            }
        }

        public sbyte Freekicks
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte24));
            }
            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte24);
            }
        }

        public sbyte Heading
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte26));
            }
            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte26);
            }
        }

        public sbyte LongShots
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte33));
            }
            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte33);
            }
        }

        public sbyte Longthrows
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte34));
            }
            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte34);
            }
        }

        /// <summary>
        /// Same name as TacticalAttributes.Marking, but this is a converted per-person value at
        /// CodeByte35, not a raw team-tactic byte.
        /// </summary>
        public sbyte Marking
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte35));
            }
            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte35);
            }
        }

        /// <summary>
        /// Like Marking, Passing also exists in TacticalAttributes as a raw byte; this one always
        /// goes through the converter.
        /// </summary>
        public sbyte Passing
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte40));
            }
            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte40);
            }
        }

        public sbyte PenaltyTaking
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte41));
            }
            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte41);
            }
        }

        public sbyte Tackling
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte48));
            }
            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte48);
            }
        }

        /// <summary>
        /// Last attribute here. Adding another means choosing its CodeTable offset and wrapping
        /// both directions in the converter, as every property in this class does.
        /// </summary>
        public sbyte Technique
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte50));
            }
            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte50);
            }
        }
    }
}
