/*
 * Exposes four signed-byte chairman attributes, stored at OffsetTable3 slots Slot12, Slot38,
 * Slot46 and Slot49 from the object's address. Each property reads or writes its byte directly on
 * every access, with no caching and no range check. Unlike CoachingAttributes, these values skip
 * AttributesConverter, so any sbyte from -128 to 127 goes to memory exactly as given.
 */
namespace ZalsaTia.GameObjects
{
    internal class ChairmanAttributes : BaseObject
    {
        public ChairmanAttributes(int memoryAddress) : base(memoryAddress)
        {

        }

        public sbyte Business
        {
            get
            {
                return (sbyte)ProcessMemory.ReadSByte(this.MemoryAddress + OffsetTable3.Slot12);
            }

            set
            {
                ProcessMemory.WriteSByte(value, this.MemoryAddress + OffsetTable3.Slot12);
            }
        }

        public sbyte Interference
        {
            get
            {
                return (sbyte)ProcessMemory.ReadSByte(this.MemoryAddress + OffsetTable3.Slot38);
            }

            set
            {
                ProcessMemory.WriteSByte(value, this.MemoryAddress + OffsetTable3.Slot38);
            }
        }

        public sbyte Patience
        {
            get
            {
                return (sbyte)ProcessMemory.ReadSByte(this.MemoryAddress + OffsetTable3.Slot46);
            }

            set
            {
                ProcessMemory.WriteSByte(value, this.MemoryAddress + OffsetTable3.Slot46);
            }
        }

        public sbyte Resources
        {
            get
            {
                return (sbyte)ProcessMemory.ReadSByte(this.MemoryAddress + OffsetTable3.Slot49);
            }

            set
            {
                ProcessMemory.WriteSByte(value, this.MemoryAddress + OffsetTable3.Slot49);
            }
        }
    }
}
