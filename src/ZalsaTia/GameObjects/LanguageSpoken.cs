/*
 * Links a language pointer at ByteOffsets2.defaultFlag, wrapped in a new Language on each get, to
 * a byte value at secondaryFlag. ToString renders it as "language: value".
 */
namespace ZalsaTia.GameObjects
{
    class LanguageSpoken : BaseObject
    {
        public LanguageSpoken(int memoryAddress) : base(memoryAddress) { }

        public Language Language { get { return new Language(ProcessMemory.ReadInt32(MemoryAddress + ByteOffsets2.defaultFlag)); } set { ProcessMemory.WriteInt32(value.MemoryAddress, MemoryAddress + ByteOffsets2.defaultFlag); } }
        public byte Value { get { return ProcessMemory.ReadByte(MemoryAddress + ByteOffsets2.secondaryFlag); } set { ProcessMemory.WriteByte(value, MemoryAddress + ByteOffsets2.secondaryFlag); } }

        public override string ToString()
        {
            return Language + ": " + Value;
        }
    }
}
