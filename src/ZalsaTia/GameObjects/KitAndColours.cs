/*
 * Describes a kit entry in game memory with fields at ByteOffsetTable offsets: five colours, kit
 * type and style, a kit number and a player type. Each colour takes three consecutive bytes in
 * blue, green, red order at its own offset and is converted to and from Color on every access.
 * KitNumber depends on PlayerType, because the same stored byte maps to an outfield or goalkeeper
 * kit according to the player-type byte.
 */
using System;

namespace ZalsaTia.GameObjects
{
    class KitAndColours : BaseObject
    {
        public KitAndColours(int memoryAddress) : base(memoryAddress) { }

        /// <summary>
        /// Reads B at the offset, G at +1 and R at +2 and builds the colour with Color.FromRgb. The
        /// setter writes the same three bytes in the same order and leaves neighbouring bytes
        /// alone.
        /// </summary>
        public Color Foreground
        {
            get
            {
                int oAddress = MemoryAddress + ByteOffsetTable.ByteOffset03;
                byte r, g, b;

                b = ProcessMemory.ReadByte(oAddress);
                g = ProcessMemory.ReadByte(oAddress+1);
                r = ProcessMemory.ReadByte(oAddress+2);

                Color _c = Color.FromRgb(r, g, b);
                return _c;
            }
            set
            {
                int oAddress = MemoryAddress + ByteOffsetTable.ByteOffset03;
                ProcessMemory.WriteByte((byte)value.B, oAddress);
                ProcessMemory.WriteByte((byte)value.G, oAddress + 1);
                ProcessMemory.WriteByte((byte)value.R, oAddress + 2);
            }
        }
        
        /// <summary>
        /// Same three-byte B, G, R layout at ByteOffset04.
        /// </summary>
        public Color Background
        {
            get
            {
                int oAddress = MemoryAddress + ByteOffsetTable.ByteOffset04;
                byte r, g, b;

                b = ProcessMemory.ReadByte(oAddress);
                g = ProcessMemory.ReadByte(oAddress + 1);
                r = ProcessMemory.ReadByte(oAddress + 2);

                Color _c = Color.FromRgb(r, g, b);
                return _c;
            }
            set
            {
                int oAddress = MemoryAddress + ByteOffsetTable.ByteOffset04;
                ProcessMemory.WriteByte((byte)value.B, oAddress);
                ProcessMemory.WriteByte((byte)value.G, oAddress + 1);
                ProcessMemory.WriteByte((byte)value.R, oAddress + 2);
            }
        }
        
        /// <summary>
        /// Same layout at ByteOffset05.
        /// </summary>
        public Color Outline
        {
            get
            {
                int oAddress = MemoryAddress + ByteOffsetTable.ByteOffset05;
                byte r, g, b;

                b = ProcessMemory.ReadByte(oAddress);
                g = ProcessMemory.ReadByte(oAddress + 1);
                r = ProcessMemory.ReadByte(oAddress + 2);

                Color _c = Color.FromRgb(r, g, b);
                return _c;
            }
            set
            {
                int oAddress = MemoryAddress + ByteOffsetTable.ByteOffset05;
                ProcessMemory.WriteByte((byte)value.B, oAddress);
                ProcessMemory.WriteByte((byte)value.G, oAddress + 1);
                ProcessMemory.WriteByte((byte)value.R, oAddress + 2);
            }
        }

        /// <summary>
        /// Same layout at ByteOffset06.
        /// </summary>
        public Color NumberColor // Only for Number Kit Pattern
        {
            get
            {
                int oAddress = MemoryAddress + ByteOffsetTable.ByteOffset06;
                byte r, g, b;

                b = ProcessMemory.ReadByte(oAddress);
                g = ProcessMemory.ReadByte(oAddress + 1);
                r = ProcessMemory.ReadByte(oAddress + 2);

                Color _c = Color.FromRgb(r, g, b);
                return _c;
            }
            set
            {
                int oAddress = MemoryAddress + ByteOffsetTable.ByteOffset06;
                ProcessMemory.WriteByte((byte)value.B, oAddress);
                ProcessMemory.WriteByte((byte)value.G, oAddress + 1);
                ProcessMemory.WriteByte((byte)value.R, oAddress + 2);
            }
        }

        /// <summary>
        /// Same layout at ByteOffset07.
        /// </summary>
        public Color NumberOutlineColor // Only for Number Kit Pattern
        {
            get
            {
                int oAddress = MemoryAddress + ByteOffsetTable.ByteOffset07;
                byte r, g, b;

                b = ProcessMemory.ReadByte(oAddress);
                g = ProcessMemory.ReadByte(oAddress + 1);
                r = ProcessMemory.ReadByte(oAddress + 2);

                Color _c = Color.FromRgb(r, g, b);
                return _c;
            }
            set
            {
                int oAddress = MemoryAddress + ByteOffsetTable.ByteOffset07;
                ProcessMemory.WriteByte((byte)value.B, oAddress);
                ProcessMemory.WriteByte((byte)value.G, oAddress + 1);
                ProcessMemory.WriteByte((byte)value.R, oAddress + 2);
            }
        }
             
        /// <summary>
        /// The raw byte is cast to KitTypes, so values with no named member come through as
        /// numbers.
        /// </summary>
        public KitTypes KitType { get => (KitTypes)ProcessMemory.ReadByte(MemoryAddress + ByteOffsetTable.ByteOffset09); set => ProcessMemory.WriteByte((byte)value, MemoryAddress + ByteOffsetTable.ByteOffset09); }
        public byte KitStyle { get => ProcessMemory.ReadByte(MemoryAddress + ByteOffsetTable.ByteOffset08); set => ProcessMemory.WriteByte((byte)value, MemoryAddress + ByteOffsetTable.ByteOffset08); }
        /// <summary>
        /// For NormalPlayer the byte is cast straight to KitNumber. For GoalKeeper, 0, 1 and 2 map
        /// to GK_HomeKit, GK_AwayKit and GK_ThirdKit. Every other case, such as a goalkeeper byte
        /// above 2 or any other player type, returns AwayKit.
        /// </summary>
        public KitNumber KitNumber 
        {
            get
            {
                var aByte = ProcessMemory.ReadByte(MemoryAddress + ByteOffsetTable.ByteOffset01);

                if (PlayerType == KitPlayerType.NormalPlayer) return (KitNumber)aByte;
                if (PlayerType == KitPlayerType.GoalKeeper && aByte == 0) return ZalsaTia.GameObjects.KitNumber.GK_HomeKit;
                if (PlayerType == KitPlayerType.GoalKeeper && aByte == 1) return ZalsaTia.GameObjects.KitNumber.GK_AwayKit;
                if (PlayerType == KitPlayerType.GoalKeeper && aByte == 2) return ZalsaTia.GameObjects.KitNumber.GK_ThirdKit;

                // Default return value :: Player Kit :: Away Shirt
                return ZalsaTia.GameObjects.KitNumber.AwayKit;
            }
            // Writes the enum's numeric value as it is, without the goalkeeper mapping the getter
            // applies, so what reads back depends on PlayerType.
            set
            {
                ProcessMemory.WriteByte((byte)value, MemoryAddress + ByteOffsetTable.ByteOffset01);
            }
        }
        /// <summary>
        /// KitNumber reads this on every get, so changing it changes how the stored kit-number byte
        /// is interpreted.
        /// </summary>
        public KitPlayerType PlayerType { get => (KitPlayerType)ProcessMemory.ReadByte(MemoryAddress + ByteOffsetTable.ByteOffset02); set => ProcessMemory.WriteByte((byte)value, MemoryAddress + ByteOffsetTable.ByteOffset02); }


        /// <summary>
        /// Builds a one-line summary in which every property read goes to process memory.
        /// </summary>
        public override string ToString()
        {
            return "Type: " + KitType + ". Style: " + KitStyle + ". Kit: " + this.KitNumber + ". Foreground: " + this.Foreground + ". Background: " + Background + ". Trim: " + this.Outline + ".";
        }
    }
}
