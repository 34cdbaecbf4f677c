/*
 * Links a language, stored as a pointer at ByteOffsets.FirstOffset and wrapped in a new Language
 * on each get, to a percentage byte at SecondOffset. ToString joins the language name and the
 * byte, such as "name: 75".
 */
namespace ZalsaTia.GameObjects
{
    class LanguageKnowledge : BaseObject
    {
        public LanguageKnowledge(int memoryAddress) : base(memoryAddress) { }

        public Language Language { get { return new Language(ProcessMemory.ReadInt32(MemoryAddress + ByteOffsets.FirstOffset)); } set { ProcessMemory.WriteInt32(value.MemoryAddress, MemoryAddress + ByteOffsets.FirstOffset); } }
        public byte Percetage { get { return ProcessMemory.ReadByte(MemoryAddress + ByteOffsets.SecondOffset); } set { ProcessMemory.WriteByte(value, MemoryAddress + ByteOffsets.SecondOffset);} }
        public override string ToString()
        {
            return Language + ": " + Percetage;
        }
    }
}
