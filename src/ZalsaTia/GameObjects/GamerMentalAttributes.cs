/*
 * Exposes seven mental attributes stored as signed bytes in an in-place block whose start Gamer
 * supplies. Each getter reads its byte at its own OffsetTable offset and converts it with
 * AttributesConverter.getGameUsedAttributeValue. Each setter converts back with
 * setToGameAttributeValue before writing. Callers therefore work in the converted scale, and
 * memory keeps the game's own scale.
 */
namespace ZalsaTia.GameObjects
{
    using System;
    using ZalsaTia;
    using ZalsaTia.Converters;

    /// <summary>
    /// Holds no state beyond the block start; every property goes straight to process memory. Six
    /// offsets run from ConfigOffset13 down to ConfigOffset08, and MediaHandling alone uses
    /// ConfigOffset19.
    /// </summary>
    class GamerMentalAttributes : BaseObject
    {
        /// <summary>
        /// The address is the start of the block itself, not a pointer to it; it is not checked
        /// here.
        /// </summary>
        public GamerMentalAttributes(Int32 memoryAddress) : base(memoryAddress) { }
        /// <summary>
        /// Hands On Approach
        /// </summary>
        public SByte HandsOnApproach { get { return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + OffsetTable.ConfigOffset13)); } set { ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + OffsetTable.ConfigOffset13); } }
        /// <summary>
        /// Domestic Player Bias
        /// </summary>
        public SByte DomesticPlayerBias { get { return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + OffsetTable.ConfigOffset12)); } set { ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + OffsetTable.ConfigOffset12); } }
        /// <summary>
        /// Tactical consistency
        /// </summary>
        public SByte TacticalConsistency { get { return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + OffsetTable.ConfigOffset11)); } set { ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + OffsetTable.ConfigOffset11); } }
        /// <summary>
        /// Club player loyalty
        /// </summary>
        public SByte ClubPlayerLoyalty { get { return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + OffsetTable.ConfigOffset10)); } set { ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + OffsetTable.ConfigOffset10); } }
        /// <summary>
        /// Squad Discipline
        /// </summary>
        public SByte SquadDiscipline { get { return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + OffsetTable.ConfigOffset09)); } set { ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + OffsetTable.ConfigOffset09); } }
        /// <summary>
        /// Financial control
        /// </summary>
        public SByte FinancialControl { get { return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + OffsetTable.ConfigOffset08)); } set { ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + OffsetTable.ConfigOffset08); } }
        /// <summary>
        /// Media Handling
        /// </summary>
        public SByte MediaHandling { get { return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + OffsetTable.ConfigOffset19)); } set { ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + OffsetTable.ConfigOffset19); } }
    }
}
