/*
 * Reads and writes a kit's three colours and a type byte in game memory. Each colour is three
 * consecutive bytes stored blue, green, red: foreground at offsets 0 to 2, background at 4 to 6
 * and trim at 8 to 10, with the type at 20.
 */
namespace ZalsaTia.GameObjects
{
    class Kit : BaseObject
    {
        public Kit(int memoryAddress) : base(memoryAddress) { }
      
        /// <summary>
        /// The getter reverses the stored order into Color.FromRgb, and the setter writes B, G, R
        /// back. A colour with R 0x10, G 0x20 and B 0x30 puts 0x30 at +4 and 0x10 at +6.
        /// </summary>
        public Color Background
        {
            get
            {
                byte r, g, b;

                b = ProcessMemory.ReadByte(MemoryAddress + 4);
                g = ProcessMemory.ReadByte(MemoryAddress + 5);
                r = ProcessMemory.ReadByte(MemoryAddress + 6);

                Color _c = Color.FromRgb(r, g, b);
                return _c;
            }
            set
            {
                ProcessMemory.WriteByte((byte)value.B, MemoryAddress + 4);
                ProcessMemory.WriteByte((byte)value.G, MemoryAddress + 5);
                ProcessMemory.WriteByte((byte)value.R, MemoryAddress + 6);
            }
        }
        /// <summary>
        /// Same B, G, R layout starting at the kit's own address.
        /// </summary>
        public Color Foreground
        {
            get
            {
                byte r, g, b;

                b = ProcessMemory.ReadByte(MemoryAddress);
                g = ProcessMemory.ReadByte(MemoryAddress + 1);
                r = ProcessMemory.ReadByte(MemoryAddress + 2);

                Color _c = Color.FromRgb(r, g, b);
                return _c;
            }
            set
            {
                ProcessMemory.WriteByte((byte)value.B, MemoryAddress);
                ProcessMemory.WriteByte((byte)value.G, MemoryAddress + 1);
                ProcessMemory.WriteByte((byte)value.R, MemoryAddress + 2);
            }
        }
        /// <summary>
        /// Same layout at offsets 8 to 10.
        /// </summary>
        public Color Trim
        {
            get
            {
                byte r, g, b;

                b = ProcessMemory.ReadByte(MemoryAddress + 8);
                g = ProcessMemory.ReadByte(MemoryAddress + 9);
                r = ProcessMemory.ReadByte(MemoryAddress + 10);

                Color _c = Color.FromRgb(r, g, b);
                return _c;
            }
            set
            {
                ProcessMemory.WriteByte((byte)value.B, MemoryAddress + 8);
                ProcessMemory.WriteByte((byte)value.G, MemoryAddress + 9);
                ProcessMemory.WriteByte((byte)value.R, MemoryAddress + 10);
            }
        }

        /// <summary>
        /// Raw byte at offset 20, with no mapping to an enum.
        /// </summary>
        public byte Type
        {
            get 
            {
                return ProcessMemory.ReadByte(MemoryAddress + 20);
            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + 20);
            }
        }
    }
}
