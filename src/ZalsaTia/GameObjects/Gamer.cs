/*
 * Represents a person whose Staff data lies at ConfigOffset14 inside a larger record. The
 * constructor gives that inner address to Staff, then resets MemoryAddress to the start of the
 * outer record. The inner address is kept in PersonMemoryAddress. Ability and reputation overrides
 * read 16-bit values relative to ManagerAddress. The attribute groups are built from the outer
 * start, some in place and some through pointers.
 */
namespace ZalsaTia.GameObjects
{
    using System;
    using ZalsaTia;

    class Gamer : Staff
    {
        /// <summary>
        /// The base constructor runs first with the inner address. The two assignments then set
        /// PersonMemoryAddress to that inner address and MemoryAddress back to the outer start,
        /// which the other members below use.
        /// </summary>
        public Gamer(Int32 memoryAddress) : base(memoryAddress + OffsetTable.ConfigOffset14) { this.PersonMemoryAddress = memoryAddress + OffsetTable.ConfigOffset14; this.MemoryAddress = memoryAddress; }
        /// <summary>
        /// ConfigOffset01 past the outer start, and the base for the five 16-bit ability and
        /// reputation fields.
        /// </summary>
        public override Int32 ManagerAddress { get { return MemoryAddress + OffsetTable.ConfigOffset01; } }
        public override int CA { get { return ProcessMemory.ReadInt16(ManagerAddress + VersionOffsets.positionOffset); } set { ProcessMemory.WriteInt16(value, ManagerAddress + VersionOffsets.positionOffset); } }
        public override int PA { get { return ProcessMemory.ReadInt16(ManagerAddress + VersionOffsets.ageOffset); } set { ProcessMemory.WriteInt16(value, ManagerAddress + VersionOffsets.ageOffset); } }
        public override short WorldReputation { get { return ProcessMemory.ReadInt16(ManagerAddress + VersionOffsets.contractOffset); } set { ProcessMemory.WriteInt16(value, ManagerAddress + VersionOffsets.contractOffset); } }
        public override short CurrentReputation { get { return ProcessMemory.ReadInt16(ManagerAddress + VersionOffsets.clubOffset); } set { ProcessMemory.WriteInt16(value, ManagerAddress + VersionOffsets.clubOffset); } }
        public override short HomeReputation { get { return ProcessMemory.ReadInt16(ManagerAddress + VersionOffsets.nationOffset); } set { ProcessMemory.WriteInt16(value, ManagerAddress + VersionOffsets.nationOffset); } }
        /// <summary>
        /// The mental block sits in place at ConfigOffset20, so its address is passed directly. The
        /// coaching block is reached through a pointer stored at ConfigOffset02.
        /// </summary>
        public GamerMentalAttributes GamerMentalAttributes { get { return new GamerMentalAttributes(MemoryAddress + OffsetTable.ConfigOffset20); } }
        public override CoachingAttributes CoachingAttributes { get { return new CoachingAttributes(ProcessMemory.ReadInt32(MemoryAddress + OffsetTable.ConfigOffset02)); } }
        public override RolesAttributes RolesAttributes
        {
            get
            {
                // A ConfigOffset21 of zero means no specific offset is set, so the pointer is read
                // at VersionOffsets.attributeOffset instead.
                if (OffsetTable.ConfigOffset21 == 0)
                {
                    return new RolesAttributes(ProcessMemory.ReadInt32(MemoryAddress + VersionOffsets.attributeOffset));
                }
                else
                {
                    return new RolesAttributes(ProcessMemory.ReadInt32(MemoryAddress + OffsetTable.ConfigOffset21));
                }
            }
        }
    }
}
