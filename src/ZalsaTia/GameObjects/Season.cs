namespace ZalsaTia.GameObjects
{
    internal class Season : BaseObject
    {
        public Season(int memoryAddress) : base(memoryAddress)
        {
        }

        /// <summary>
        /// Type is held only in this object and is never read from memory. The one-argument
        /// constructor leaves it at the enum default.
        /// </summary>
        public Season(int memoryAddress, SeasonType type) : base(memoryAddress)
        {
            Type = type;
        }

        /// <summary>
        /// Name of Saeson
        /// </summary>
        public string Name => StringStubs.ReturnEmpty($"Season_{Type}");

        /// <summary>
        /// Type of Saeson
        /// </summary>
        public SeasonType Type { get; set; }

        /// <summary>
        /// Get or Set the Starting day of the Season
        /// </summary>
        public short StartDay
        {
            // Two-byte value read from the start offset of the season record.
            get => ProcessMemory.ReadInt16(MemoryAddress + OpcodeConstants.Code0);
            set => ProcessMemory.WriteInt16(value, MemoryAddress + OpcodeConstants.Code0);
        }

        /// <summary>
        /// Get Wind class for wind conditions
        /// </summary>
        public Wind Wind => new Wind(MemoryAddress);

        /// <summary>
        /// Get Precipitation class for precipitation conditions
        /// </summary>
        public Precipitation Precipitation => new Precipitation(MemoryAddress);

        /// <summary>
        /// Get Temperature class for temperatures in the Season
        /// </summary>
        public Temperature Temperature => new Temperature(MemoryAddress);

    }
}
