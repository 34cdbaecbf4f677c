/*
 * Exposes a language record from game memory: an ID, a name string, and influence and difficulty
 * bytes at ByteConstants offsets, read or written on each access.
 */
namespace ZalsaTia.GameObjects
{
    class Language : BaseObject
    {
        public Language(int memoryAddress) : base(memoryAddress) { }

        public int ID { get { return ProcessMemory.ReadInt32(MemoryAddress + ByteConstants.ByteConstant1); } set { ProcessMemory.WriteInt32(value, MemoryAddress + ByteConstants.ByteConstant1); } }
        public string Name { get { return ProcessMemory.ReadString(MemoryAddress + ByteConstants.ByteConstant2, null); } }
        /// <summary>
        /// Diacritic-free copy of Name, computed once and cached in _searchableNames while
        /// non-empty, so later changes to Name are not reflected.
        /// </summary>
        public string SearchableNames
        {
            get
            {
                if (string.IsNullOrEmpty(_searchableNames))
                {
                    _searchableNames = Name;
                    _searchableNames = Converters.StringUtilities.RemoveDiacritics(_searchableNames);
                }

                return _searchableNames;
            }
        }
        public byte Influence { get { return ProcessMemory.ReadByte(MemoryAddress + ByteConstants.ByteConstant3); } set { ProcessMemory.WriteByte(value, MemoryAddress + ByteConstants.ByteConstant3); } }
        public byte Difficulty { get { return ProcessMemory.ReadByte(MemoryAddress + ByteConstants.ByteConstant4); } set { ProcessMemory.WriteByte(value, MemoryAddress + ByteConstants.ByteConstant4); } }
        /// <summary>
        /// LanguageKnowledge and LanguageSpoken show this Name when they concatenate a Language.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
