/*
 * Wraps one row of a league table in another process's memory. Each field sits at a
 * StandingOffsets offset from the row's base: the team pointer, games played, wins, draws, losses,
 * goals and points. Team and TeamName follow the stored pointer to a Team object. IsValid uses the
 * 1-based Position to decide whether the row belongs to a table of a given size.
 */
namespace ZalsaTia.GameObjects
{



    internal class Standing : BaseObject
    {
        public Standing(int memoryAddress) : base(memoryAddress)
        { }

        /// <summary>
        /// The stored position is zero-based, so one is added: a stored 0 becomes position 1. A
        /// stored 255 gives 256, which the byte cast wraps to 0, and IsValid then rejects it. There
        /// is no setter.
        /// </summary>
        public byte Position
        {
            get
            {
                return (byte)(ProcessMemory.ReadByte(MemoryAddress + StandingOffsets.StrideA) + 1);
            }
        }

        public int TeamAddress
        {
            get
            {
                // Raw pointer to the team record; writing it re-points this row at another team
                // without touching the team data.
                return ProcessMemory.ReadInt32(MemoryAddress + StandingOffsets.ZeroOffset);
            }
            set
            {
                ProcessMemory.WriteInt32(value, MemoryAddress + StandingOffsets.ZeroOffset);
            }
        }
        public ZalsaTia.GameObjects.Team Team
        {
            get
            {
                // Builds a fresh Team around the current pointer on every call, so a Team fetched
                // before the pointer changes still refers to the old address.
                return new ZalsaTia.GameObjects.Team(TeamAddress);
            }
            set
            {
                // Stores only the given team's address; a null value throws before anything is
                // written.
                TeamAddress = value.MemoryAddress;
            }
        }

        public string TeamName
        {
            get
            {
                // Goes through Team.ToString, which reads the club's short name, so this follows
                // both the team pointer and the club pointer.
                return Team.ToString();
            }
        }

        public byte GamesPlayed
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + StandingOffsets.FieldOffsetA);
            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + StandingOffsets.FieldOffsetA);
            }
        }

        public byte Wins
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + StandingOffsets.FieldOffsetB);
            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + StandingOffsets.FieldOffsetB);
            }
        }

        public byte Draws
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + StandingOffsets.FieldOffsetC);
            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + StandingOffsets.FieldOffsetC);
            }
        }

        public byte Lost
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + StandingOffsets.FieldOffsetD);
            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + StandingOffsets.FieldOffsetD);
            }
        }

        public byte GoalsScored
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + StandingOffsets.FieldOffsetE);
            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + StandingOffsets.FieldOffsetE);
            }
        }

        public byte GoalsAllowed
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + StandingOffsets.FieldOffsetF);
            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + StandingOffsets.FieldOffsetF);
            }
        }

        public short TotalPts
        {
            get
            {
                // Match and goal counts are single bytes that hold at most 255, while points are a
                // signed 16-bit value.
                return ProcessMemory.ReadInt16(MemoryAddress + StandingOffsets.FieldOffsetG);
            }
            set
            {
                ProcessMemory.WriteInt16(value, MemoryAddress + StandingOffsets.FieldOffsetG);
            }
        }

        public bool IsValid(int numTeams)
        {
            byte pos = Position;
            // A position of 0 can only come from the byte wrap in Position. Anything above
            // numTeams, for example 21 in a 20-team table, marks the row as outside the table.
            if (pos <= 0 || pos > numTeams)
            {
                return false;
            }
            return true;
        }

    }
}
