using ZalsaTia.Converters;

namespace ZalsaTia.GameObjects
{
    /// <summary>
    /// Hidden attributes, one signed byte each. They are converted on read and on write by the same
    /// AttributesConverter pair as GoalKeeperAttributes, and any attribute added here needs both
    /// conversions as well.
    /// </summary>
    class HiddenAttributes : BaseObject
    {
        public HiddenAttributes(int memoryAddress) : base(memoryAddress) { }

        public sbyte Consistency { get => AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte12)); set => ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte12); } // getGameUsedAttributeValue() is required to not break the stats in-game
        public sbyte Dirtiness { get => AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte18)); set => ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte18); } // getGameUsedAttributeValue() is required to not break the stats in-game
        public sbyte ImportantMatches { get => AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte27)); set => ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte27); } // getGameUsedAttributeValue() is required to not break the stats in-game
        public sbyte InjuryProness { get => AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte29)); set => ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte29); } // getGameUsedAttributeValue() is required to not break the stats in-game
        public sbyte Versatility { get => AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte53)); set => ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte53); } // getGameUsedAttributeValue() is required to not break the stats in-game
    }
}
