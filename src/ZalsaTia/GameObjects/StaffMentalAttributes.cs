/*
 * Exposes a staff member's mental attributes as live views onto another process's memory. Each
 * property reads or writes one signed byte at MemoryAddress plus an OffsetTable3 slot, so nothing
 * is cached and every get reads memory again. Most properties pass the raw byte through
 * AttributesConverter in both directions: the stored value is mapped to the user scale on read and
 * back on write. LevelOfDiscipline alone stores and returns the raw byte unchanged.
 */
namespace ZalsaTia.GameObjects
{
    using ZalsaTia.Converters;



    /// <summary>
    /// All attribute state lives in the target process; this object only adds fixed slot offsets to
    /// the address it was given.
    /// </summary>
    internal class StaffMentalAttributes : BaseObject
    {
        public StaffMentalAttributes(int memoryAddress) : base(memoryAddress)
        { }

        /// <summary>
        /// Read path is the raw signed byte at Slot10 mapped by getGameUsedAttributeValue. The
        /// setter runs setToGameAttributeValue before writing, so callers always work on the
        /// converted scale.
        /// </summary>
        public sbyte Adaptability
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + OffsetTable3.Slot10));
            }
            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + OffsetTable3.Slot10);
            }
        }
        /// <summary>
        /// Same converted read and write as Adaptability, at Slot32.
        /// </summary>
        public sbyte Determination
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + OffsetTable3.Slot32));
            }
            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + OffsetTable3.Slot32);
            }
        }

        /// <summary>
        /// The two judging attributes use separate slots, Slot39 and Slot40, with the same
        /// converter pair as the rest.
        /// </summary>
        public sbyte JudgingPlayerAbility
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + OffsetTable3.Slot39));
            }
            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + OffsetTable3.Slot39);
            }
        }
        public sbyte JudgingPlayerPotential
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + OffsetTable3.Slot40));
            }
            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + OffsetTable3.Slot40);
            }
        }

        /// <summary>
        /// Unlike every other property here, this one bypasses AttributesConverter, so callers see
        /// and must supply the value exactly as stored. Routing it through the converter would
        /// change what existing callers read.
        /// </summary>
        public sbyte LevelOfDiscipline
        {
            get
            {
                return ProcessMemory.ReadSByte(MemoryAddress + OffsetTable3.Slot41);
            }
            set
            {
                ProcessMemory.WriteSByte(value, MemoryAddress + OffsetTable3.Slot41);
            }
        }
        /// <summary>
        /// Converted like the others; a value the converter cannot map is left to the converter,
        /// since nothing here clamps it.
        /// </summary>
        public sbyte Motivating
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + OffsetTable3.Slot44));
            }
            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + OffsetTable3.Slot44);
            }
        }

        public sbyte Physiotherapy
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + OffsetTable3.Slot47));
            }
            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + OffsetTable3.Slot47);
            }
        }

        public sbyte TacticalKnowledge
        {
            get
            {
                return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + OffsetTable3.Slot52));
            }
            set
            {
                ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + OffsetTable3.Slot52);
            }
        }
    }
}
