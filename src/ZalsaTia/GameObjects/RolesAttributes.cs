/*
 * Exposes ten signed-byte values of one in-game record as properties, each bound to its own slot
 * of OffsetTable3 relative to the record's MemoryAddress. Nothing is cached: every get reads the
 * target process through ProcessMemory and every set writes straight back, so a value reflects the
 * live game at the moment of access and a write takes effect at once. The slots run from Slot00 to
 * Slot09 with one property each, but not in declaration order.
 */
namespace ZalsaTia.GameObjects
{
    internal class RolesAttributes : BaseObject
    {
        public RolesAttributes(int memoryAddress) : base(memoryAddress)
        {
        }

        /// <summary>
        /// RolesAttributes AssistantManager
        /// </summary>
        public sbyte AssistantManager
        {
            // A signed byte covers -128 to 127; the value is returned exactly as stored, and
            // neither the read nor the write checks its range.
            get => ProcessMemory.ReadSByte(MemoryAddress + OffsetTable3.Slot01);
            set => ProcessMemory.WriteSByte(value, MemoryAddress + OffsetTable3.Slot01);
        }

        /// <summary>
        /// RolesAttributes Coach
        /// </summary>
        public sbyte Coach
        {
            get => ProcessMemory.ReadSByte(MemoryAddress + OffsetTable3.Slot02);
            set => ProcessMemory.WriteSByte(value, MemoryAddress + OffsetTable3.Slot02);
        }

        /// <summary>
        /// RolesAttributes FitnessCoach
        /// </summary>
        public sbyte FitnessCoach
        {
            // FitnessCoach sits at Slot06 while GoalkeepingCoach, declared after it, sits at
            // Slot05; keep any slot change in step with the property it belongs to.
            get => ProcessMemory.ReadSByte(MemoryAddress + OffsetTable3.Slot06);
            set => ProcessMemory.WriteSByte(value, MemoryAddress + OffsetTable3.Slot06);
        }

        /// <summary>
        /// RolesAttributes GoalkeepingCoach
        /// </summary>
        public sbyte GoalkeepingCoach
        {
            get => ProcessMemory.ReadSByte(MemoryAddress + OffsetTable3.Slot05);
            set => ProcessMemory.WriteSByte(value, MemoryAddress + OffsetTable3.Slot05);
        }

        /// <summary>
        /// RolesAttributes Manager
        /// </summary>
        public sbyte Manager
        {
            // Manager owns the first slot, Slot00, even though it is declared fifth.
            get => ProcessMemory.ReadSByte(MemoryAddress + OffsetTable3.Slot00);
            set => ProcessMemory.WriteSByte(value, MemoryAddress + OffsetTable3.Slot00);
        }

        /// <summary>
        /// RolesAttributes Physio
        /// </summary>
        public sbyte Physio
        {
            get => ProcessMemory.ReadSByte(MemoryAddress + OffsetTable3.Slot03);
            set => ProcessMemory.WriteSByte(value, MemoryAddress + OffsetTable3.Slot03);
        }

        /// <summary>
        /// RolesAttributes Scout
        /// </summary>
        public sbyte Scout
        {
            get => ProcessMemory.ReadSByte(MemoryAddress + OffsetTable3.Slot04);
            set => ProcessMemory.WriteSByte(value, MemoryAddress + OffsetTable3.Slot04);
        }

        /// <summary>
        /// RolesAttributes Chairman
        /// </summary>
        public sbyte Chairman
        {
            // The last three properties continue the sequence with Slot07, Slot08 and Slot09.
            get => ProcessMemory.ReadSByte(MemoryAddress + OffsetTable3.Slot07);
            set => ProcessMemory.WriteSByte(value, MemoryAddress + OffsetTable3.Slot07);
        }

        /// <summary>
        /// RolesAttributes DirectorOfFootball
        /// </summary>
        public sbyte DirectorOfFootball
        {
            get => ProcessMemory.ReadSByte(MemoryAddress + OffsetTable3.Slot08);
            set => ProcessMemory.WriteSByte(value, MemoryAddress + OffsetTable3.Slot08);
        }

        /// <summary>
        /// RolesAttributes HeadOfYouthDevelopment
        /// </summary>
        public sbyte HeadOfYouthDevelopment
        {
            get => ProcessMemory.ReadSByte(MemoryAddress + OffsetTable3.Slot09);
            set => ProcessMemory.WriteSByte(value, MemoryAddress + OffsetTable3.Slot09);
        }

    }
}
