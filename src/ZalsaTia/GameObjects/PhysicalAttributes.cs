/*
 * Exposes physical attributes stored as signed bytes at MemoryAddress plus CodeTable offsets.
 * Unlike PersonalityAttributes, every value passes through AttributesConverter. Getters convert
 * the raw byte with getGameUsedAttributeValue, and setters convert the caller's value with
 * setToGameAttributeValue before writing, so callers only ever see the converted scale. The
 * offsets are not adjacent; for example, Acceleration is at CodeByte01, Agility at CodeByte04 and
 * Balance at CodeByte06, so each property names its own byte.
 */
using ZalsaTia.Converters;
using ZalsaTia.Lib;

namespace ZalsaTia.GameObjects
{
    class PhysicalAttributes : BaseObject
    {
        /// <summary>
        /// The constructor only passes the record address to BaseObject; nothing is read until a
        /// property is used.
        /// </summary>
        public PhysicalAttributes(int memoryAddress)
            : base(memoryAddress)
        {
        }

        public sbyte Acceleration
        {
            get
            {
                // Converts the stored byte to the scale callers use. The stored byte should be
                // changed only through the matching setter so that the two conversions stay
                // paired.
                sbyte temp = AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte01));
                return temp;
            }
            set
            {
                // Converts the caller's value back to the stored form before writing one byte at
                // CodeByte01.
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue( value), MemoryAddress + CodeTable.CodeByte01);
            }
        }

        public sbyte Agility
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte04));
            }
            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte04);
            }
        }

        public sbyte Balance
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte06));
            }
            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte06);
            }
        }

        public sbyte Jumping
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte30));
            }
            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte30);
            }
        }

        /// <summary>
        /// LeftFoot at CodeByte32 and RightFoot at CodeByte44 use the same conversion pair as the
        /// movement attributes.
        /// </summary>
        public sbyte LeftFoot
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte32));
            }
            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte32);
            }
        }

        public sbyte NaturalFitness
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte36));
            }
            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte36);
            }
        }

        public sbyte Pace
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte39));
            }
            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte39);
            }
        }

        public sbyte RightFoot
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte44));
            }
            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte44);
            }
        }

        public sbyte Stamina
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte46));
            }
            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte46);
            }
        }

        /// <summary>
        /// Strength at CodeByte47 follows the same read-convert and convert-write pattern; a new
        /// attribute needs both converter calls to stay consistent.
        /// </summary>
        public sbyte Strength
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte47));
            }
            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte47);
            }
        }
    }
}
