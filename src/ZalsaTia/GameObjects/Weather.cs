/*
 * Reads a weather record's Name as a string at Field32. isValid accepts the record only when the
 * int at Field20 is not negative and that name is non-empty, so each call reads memory twice.
 */
namespace ZalsaTia.GameObjects
{
    internal class Weather : BaseObject
    {
        public Weather(int memoryAddress) : base(memoryAddress)
        {
        }

        public string Name
        {
            get { return ProcessMemory.ReadString(MemoryAddress + StructOffsets.Field32, null); }
        }

        internal bool isValid()
        {
            return ProcessMemory.ReadInt32(MemoryAddress + StructOffsets.Field20) > -1 && !string.IsNullOrEmpty(Name);
        }
    }
}
