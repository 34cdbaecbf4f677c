using ZalsaTia.Converters;

namespace ZalsaTia.GameObjects
{
    /// <summary>
    /// Goalkeeping attributes, one signed byte each at a fixed offset from MemoryAddress. Reads
    /// pass the stored byte through getGameUsedAttributeValue and writes pass through
    /// setToGameAttributeValue, so callers work on the converted scale and never on the stored
    /// byte. Any attribute added here needs both conversions like the others. Reading raw and
    /// writing converted, or the reverse, mixes the two scales.
    /// </summary>
    class GoalKeeperAttributes : BaseObject
    {
        public GoalKeeperAttributes(int memoryAddress) : base(memoryAddress) { }

        /// <summary>
        /// Offsets come from the shared CodeTable, which HiddenAttributes also uses; each attribute
        /// owns a single byte.
        /// </summary>
        public sbyte AerialAbility { get => AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte02)); set => ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte02); } // getGameUsedAttributeValue() is required to not break the stats in-game
        public sbyte CommandOfArea { get => AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte08)); set => ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte08); } // getGameUsedAttributeValue() is required to not break the stats in-game
        public sbyte Communication { get => AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte09)); set => ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte09); } // getGameUsedAttributeValue() is required to not break the stats in-game
        public sbyte Eccentricity { get => AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte20)); set => ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte20); } // getGameUsedAttributeValue() is required to not break the stats in-game
        public sbyte Handling { get => AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte25)); set => ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte25); } // getGameUsedAttributeValue() is required to not break the stats in-game
        public sbyte Kicking { get => AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte31)); set => ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte31); } // getGameUsedAttributeValue() is required to not break the stats in-game
        public sbyte OneOnOnes { get => AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte38)); set => ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte38); } // getGameUsedAttributeValue() is required to not break the stats in-game
        public sbyte Reflexes { get => AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte43)); set => ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte43); } // getGameUsedAttributeValue() is required to not break the stats in-game
        public sbyte RushingOut { get => AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte45)); set => ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte45); } // getGameUsedAttributeValue() is required to not break the stats in-game
        public sbyte TendencyToPunch { get => AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte51)); set => ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte51); } // getGameUsedAttributeValue() is required to not break the stats in-game
        public sbyte Throwing { get => AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(MemoryAddress + CodeTable.CodeByte52)); set => ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), MemoryAddress + CodeTable.CodeByte52); } // getGameUsedAttributeValue() is required to not break the stats in-game
    }
}
