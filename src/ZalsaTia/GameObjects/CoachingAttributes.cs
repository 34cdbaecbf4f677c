/*
 * Exposes a staff member's coaching attributes as signed bytes at OffsetTable3 slots. Nine of the
 * ten properties go through AttributesConverter: getGameUsedAttributeValue turns the stored byte
 * into the value callers see, and setToGameAttributeValue turns a caller's value back before it is
 * written, so callers never handle the stored form. WorkingWithYoungsters is the exception and
 * uses the raw byte. Every access goes straight to memory with no caching.
 */
using ZalsaTia.Converters;

namespace ZalsaTia.GameObjects
{
    internal class CoachingAttributes : BaseObject
    {
        public CoachingAttributes(int memoryAddress) : base(memoryAddress)
        {

        }

        /// <summary>
        /// Attacking through Technical sit at consecutive slots Slot17 to Slot24 in this order;
        /// ManManagement sits apart at Slot42.
        /// </summary>
        public sbyte Attacking
        {
            get
            {
                // The byte is read, cast to sbyte and handed to the converter; the range callers
                // see depends on the converter's mapping.
                return AttributesConverter.getGameUsedAttributeValue((sbyte)ProcessMemory.ReadSByte(this.MemoryAddress + OffsetTable3.Slot17));
            }

            set
            {
                // The caller's value is converted to the stored form before it is written, so the
                // byte in memory can differ from the value passed in.
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), this.MemoryAddress + OffsetTable3.Slot17);
            }
        }

        public sbyte Defending
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue((sbyte)ProcessMemory.ReadSByte(this.MemoryAddress + OffsetTable3.Slot18));
            }

            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), this.MemoryAddress + OffsetTable3.Slot18);
            }
        }

        public sbyte Fitness
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue((sbyte)ProcessMemory.ReadSByte(this.MemoryAddress + OffsetTable3.Slot19));
            }

            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), this.MemoryAddress + OffsetTable3.Slot19);
            }
        }

        public sbyte Goalkeepers
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue((sbyte)ProcessMemory.ReadSByte(this.MemoryAddress + OffsetTable3.Slot20));
            }

            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), this.MemoryAddress + OffsetTable3.Slot20);
            }
        }

        public sbyte Mental
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue((sbyte)ProcessMemory.ReadSByte(this.MemoryAddress + OffsetTable3.Slot21));
            }

            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), this.MemoryAddress + OffsetTable3.Slot21);
            }
        }

        public sbyte Player
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue((sbyte)ProcessMemory.ReadSByte(this.MemoryAddress + OffsetTable3.Slot22));
            }

            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), this.MemoryAddress + OffsetTable3.Slot22);
            }
        }

        public sbyte Tactical
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue((sbyte)ProcessMemory.ReadSByte(this.MemoryAddress + OffsetTable3.Slot23));
            }

            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), this.MemoryAddress + OffsetTable3.Slot23);
            }
        }

        public sbyte Technical
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue((sbyte)ProcessMemory.ReadSByte(this.MemoryAddress + OffsetTable3.Slot24));
            }

            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), this.MemoryAddress + OffsetTable3.Slot24);
            }
        }

        public sbyte ManManagement
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue((sbyte)ProcessMemory.ReadSByte(this.MemoryAddress + OffsetTable3.Slot42));
            }

            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), this.MemoryAddress + OffsetTable3.Slot42);
            }
        }

        public sbyte WorkingWithYoungsters
        {
            get
            {
                // Unlike the other properties, this one skips AttributesConverter, so callers read
                // and write the raw stored byte at Slot57.
                return (sbyte)ProcessMemory.ReadSByte(this.MemoryAddress + OffsetTable3.Slot57);
            }

            set
            {
                ProcessMemory.WriteSByte(value, this.MemoryAddress + OffsetTable3.Slot57);
            }
        }
    }
}
