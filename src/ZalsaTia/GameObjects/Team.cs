/*
 * Represents a team record in another process's memory and links it to related records. The club,
 * stadium, league, competitions, manager and squad list are stored as pointers and resolved into
 * wrapper objects on demand. Reputation goes through a ContractReader built around this team; the
 * other fields are plain reads and writes at offset-table positions. Squad access reads a pointer
 * array plus a count and filters entries by person type. isValid decides from the club and the
 * three ID fields whether the record passes as a team, and SwapPlayer rewrites one pointer in the
 * squad array in place.
 */
namespace ZalsaTia.GameObjects
{
    using System.Collections.Generic;
    using ZalsaTia.Converters;



    internal class Team : BaseObject
    {
        /// <summary>
        /// Built once per Team in the constructor and used only by Reputation. It is handed this
        /// object rather than a bare address.
        /// </summary>
        private ContractReader tmp = null;



        public Team(int memoryAddress) : base(memoryAddress)
        {
            tmp = new ContractReader(this);
        }

        #region Properties

        public override int ID
        {
            get
            {
                // ID, RowID and ID2 are three consecutive 32-bit values at layoutSlot02 +0, +4 and
                // +8; isValid compares them with each other.
                return ProcessMemory.ReadInt32(MemoryAddress + LayoutOffsets.layoutSlot02);
            }
        }

        public int RowID
        {
            get
            {
                return ProcessMemory.ReadInt32(MemoryAddress + LayoutOffsets.layoutSlot02 + 4);
            }
        }

        public int ID2
        {
            get
            {
                return ProcessMemory.ReadInt32(MemoryAddress + LayoutOffsets.layoutSlot02 + 8);
            }
        }

        [ShowInGUI(false)]
        public int ClubAddress
        {
            get
            {
                // Raw club pointer; Club wraps it in an object.
                return ProcessMemory.ReadInt32(MemoryAddress + MemoryOffsets2.ReputationOffset);
            }
            set
            {
                ProcessMemory.WriteInt32(value, MemoryAddress + MemoryOffsets2.ReputationOffset);
            }
        }
        public sbyte Type
        {
            get
            {
                return ProcessMemory.ReadSByte(MemoryAddress + MemoryOffsets2.AgeOffset);
            }
        }

        public Club Club
        {
            get
            {
                Club obj = null;
                // Any exception from the Club constructor is swallowed and null is returned
                // instead; isValid checks for that null before using the club.
                try
                {
                    obj = new Club(ClubAddress);
                }
                catch { }

                return obj;
            }
            set
            {
                ClubAddress = value.MemoryAddress;
            }
        }

        public short PreviousReputation
        {
            get
            {
                return ProcessMemory.ReadInt16(MemoryAddress + MemoryOffsets2.PreviousReputationOffset);
            }
            set
            {
                ProcessMemory.WriteInt16(value, MemoryAddress + MemoryOffsets2.PreviousReputationOffset);
            }
        }

        public short Reputation
        {
            get
            {
                // Read and written through ContractReader's ReadEncodedValue and
                // WriteEncodedValue, not at a plain offset like PreviousReputation above.
                return tmp.ReadEncodedValue();
            }
            set
            {
                tmp.WriteEncodedValue(value);
            }
        }

        public int NumberOfPlayers
        {
            get
            {
                // The count comes from GetRecordCount with an element size of 4, matching the
                // 4-byte pointers read from PlayersListAddress. The setter casts the new count to
                // a byte, so values above 255 lose their high bits.
                return ProcessMemory.GetRecordCount(MemoryAddress + MemoryOffsets2.FitnessOffset, 4);
            }
            set
            {
                ProcessMemory.SetRecordPointer(MemoryAddress + MemoryOffsets2.FitnessOffset, (byte)value, 4);
            }
        }


        public int PlayersListAddress
        {
            get
            {
                return ProcessMemory.ReadInt32(MemoryAddress + MemoryOffsets2.MoraleOffset);
            }
        }


        private int StadiumAddress
        {
            get
            {
                return ProcessMemory.ReadInt32(MemoryAddress + MemoryOffsets2.NationalityOffset);
            }
            set
            {
                ProcessMemory.WriteInt32(value, MemoryAddress + MemoryOffsets2.NationalityOffset);
            }
        }

        public Stadium Stadium
        {
            get
            {
                int stAddress = StadiumAddress;
                if (stAddress != 0)
                {
                    Stadium st = null;
                    // Prefers an already loaded Stadium with the same address from
                    // DataLoader.Stadiums, so callers share that instance. A new wrapper is built
                    // only if none matches.
                    st = DataLoader.Stadiums.Find(new System.Predicate<Stadium>(delegate (Stadium a){ return a.MemoryAddress == stAddress; }));
                    if (st == null)
                        st = new Stadium(stAddress);
                    return st;
                }

                // A zero pointer still yields a Stadium, wrapped around address 0, rather than
                // null.
                return new Stadium(0);
            }
            set
            {
                StadiumAddress = value.MemoryAddress;
            }
        }

        private int LeagueAddress
        {
            get
            {
                return ProcessMemory.ReadInt32(MemoryAddress + MemoryOffsets2.PositionOffset);
            }
        }

        public League League
        {
            get
            {
                // Only a negative pointer gives null; 0 passes the check and produces a League at
                // address 0.
                if (LeagueAddress > -1)
                    return new League(LeagueAddress);
                else
                    return null;
            }
        }

        public byte NumberOfCompetitions
        {
            get
            {
                // Competition entries are 12 bytes long, so the count is measured with stride 12
                // and then cast to byte.
                return (byte)ProcessMemory.GetRecordCount(MemoryAddress + MemoryOffsets2.StatsOffset, 12);
            }
        }

        public List<League> Competitions
        {
            get
            {
                List<League> list = new List<League>();
                int competitionsListAddress = ProcessMemory.ReadInt32(MemoryAddress + MemoryOffsets2.StatsOffset);
                byte numOfComps = NumberOfCompetitions;
                for (int i = 0; i < numOfComps; i++)
                {
                    // Each entry begins with the league pointer, and the other 8 bytes of the
                    // entry are skipped. For example, entry 2 is read at competitionsListAddress +
                    // 24.
                    list.Add(new League(ProcessMemory.ReadInt32(competitionsListAddress + 12 * i)));
                }

                return list;
            }
        }

        public List<Player> Players
        {
            get
            {
                int numPlayers = NumberOfPlayers;
                int listMemOffset = PlayersListAddress;
                // A count of 200 or more returns null rather than a list, so callers must check
                // for null.
                if (numPlayers >= 200)
                {
                    return null;
                }
                List<Player> players = new List<Player>();
                int j;
                for (j = 0; j < numPlayers; j++)
                {
                    int memAddress = ProcessMemory.ReadInt32(listMemOffset + j * 4);
                    int personType = ProcessMemory.ReadInt32(memAddress + OffsetTable4.TableOffset23);
                    // An entry counts as a player when the type id at TableOffset23 equals
                    // PlayerTypeId. Otherwise a second id at ShortOffsetTable.Offset02 is checked
                    // against StaffTypeId, and staff entries that pass isValid are added as
                    // PlayerStaff. Entries matching neither are dropped, so the list can be
                    // shorter than NumberOfPlayers.
                    if (personType == GameSession2.GetInstance().GetSource().GetPersonTypeIds().PlayerTypeId)
                    {
                        Player j_dsoPlayer = new Player(memAddress);
                        players.Add(j_dsoPlayer);
                    }
                    else
                    {
                        personType = ProcessMemory.ReadInt32(memAddress + ShortOffsetTable.Offset02);
                        // The personType > 0 condition keeps out entries whose second id is 0 or
                        // negative, whatever StaffTypeId holds.
                        if (personType == GameSession2.GetInstance().GetSource().GetPersonTypeIds().StaffTypeId && personType > 0)
                        {
                            PlayerStaff staffObject = new PlayerStaff(memAddress);
                            if (staffObject.isValid())
                            {
                                players.Add(staffObject);
                            }
                        }
                    }
                }

                return players;
            }
        }


        /// <summary>
        /// Unlike Players, this keeps every pointer in the array and wraps each as a Player without
        /// any type check; the same 200 limit returns null.
        /// </summary>
        public List<Player> RawPlayers
        {
            get
            {
                int numPlayers = NumberOfPlayers;
                int listMemOffset = PlayersListAddress;
                if (numPlayers >= 200)
                {
                    return null;
                }
                List<Player> players = new List<Player>();
                int j;
                for (j = 0; j < numPlayers; j++)
                {
                    int j_dsoPlayerAddress = ProcessMemory.ReadInt32(listMemOffset + j * 4);
                    Player j_dsoPlayer = new Player(j_dsoPlayerAddress);
                    players.Add(j_dsoPlayer);
                }

                return players;
            }
        }

        public Staff Manager
        {
            get
            {
                int ManagerAdd = ProcessMemory.ReadInt32(MemoryAddress + MemoryOffsets2.ValueOffset);

                // Matches the pointer against ManagerAddress in the loaded DataLoader.Staff list,
                // so the result is null when no loaded staff has that address.
                Staff manager = DataLoader.Staff.Find(delegate (Staff s) { return s.ManagerAddress == ManagerAdd; });

                return manager;
            }
            set
            {
                // Writes the staff's ManagerAddress, not its MemoryAddress, so the getter's lookup
                // finds the same staff again.
                ProcessMemory.WriteInt32(value.ManagerAddress, MemoryAddress + MemoryOffsets2.ValueOffset);
            }
        }

        [ShowInGUI(false)]
        public short ManagerStatus
        {
            get
            {
                // When NoneOffset is negative no memory is touched: reads return -2 and writes are
                // ignored.
                if (MemoryOffsets2.NoneOffset > -1)
                    return ProcessMemory.ReadInt16(MemoryAddress + MemoryOffsets2.NoneOffset);

                return -2;
            }
            set
            {
                if (MemoryOffsets2.NoneOffset > -1)
                    ProcessMemory.WriteInt16(value, MemoryAddress + MemoryOffsets2.NoneOffset);
            }
        }

        public List<TacticFamiliarity> MatchPreparation
        {
            get
            {
                List<TacticFamiliarity> list = new List<TacticFamiliarity>();
                int familiarityAddress = MemoryAddress + InjurySetup.TacticalFamiliarityOffset;
                // Three slots, indexes 0, 1 and 2, all share the block at
                // TacticalFamiliarityOffset; TacticFamiliarity adds the index to each field
                // offset.
                for (int i = 0; i <= 2; i++)
                {
                    list.Add(new TacticFamiliarity(familiarityAddress, i));
                }

                return list;
            }
        }

        #endregion

        internal bool isValid()
        {
            int teamID = ID;
            int rowID = RowID;
            int teamID2 = ID2;

            Club tClub = Club;

            // A missing or invalid club rejects the team outright. Otherwise RowID -1 with ID2 0
            // and a positive ID is accepted. In all other cases ID must be positive unless it
            // equals ID2, a positive ID2 must equal ID, and RowID must be positive. Example: ID 5,
            // ID2 5, RowID 3 passes; ID 5, ID2 7 fails.
            if (tClub == null || !tClub.isValid())
            {
                return false;
            }
            else if (rowID == -1 && teamID2 == 0 && teamID > 0)
            {
                return true;
            }
            else
            {
                if (teamID2 != teamID && teamID <= 0)
                {
                    return false;
                }
                if (teamID2 > 0 && teamID != teamID2)
                {
                    return false;
                }
                if (rowID > 0)
                {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Returns the raw manager pointer, the same value that Manager resolves through
        /// DataLoader.Staff.
        /// </summary>
        public int getManagerAddress()
        {
            int managerAddress = ProcessMemory.ReadInt32(MemoryAddress + MemoryOffsets2.ValueOffset);

            return managerAddress;
        }



        public bool SwapPlayer(Player original, Player newOne)
        {
            int numPlayers = NumberOfPlayers;
            int listMemOffset = PlayersListAddress;
            if (numPlayers >= 200)
            {
                return false;
            }
            int j;
            // Compares addresses only. The first matching slot is overwritten with newOne's
            // pointer and the count is left unchanged, so newOne takes original's position.
            // Returns false when original is not in the list or the count is 200 or more.
            for (j = 0; j < numPlayers; j++)
            {
                int j_dsoPlayerAddress = ProcessMemory.ReadInt32(listMemOffset + j * 4);
                Player player = new Player(j_dsoPlayerAddress);
                if (player.MemoryAddress == original.MemoryAddress)
                {
                    ProcessMemory.WriteInt32(newOne.MemoryAddress, listMemOffset + j * 4);
                    return true;
                }
            }

            return false;
        }

        public override string ToString()
        {
            string type = string.Empty;
            // type is built from Type set between two resolved strings and passed through
            // StringStubs.ReturnEmpty. If that equals a third resolved string, it is replaced by a
            // fourth passed through the same call. Only a non-empty result adds a suffix, after
            // another resolved string, to the club's short name.
            if ((type = StringStubs.ReturnEmpty(StringResolver.ResolveString(982715174) + Type + StringResolver.ResolveString(982713157))) == StringResolver.ResolveString(982715211))
            {
                type = StringStubs.ReturnEmpty(StringResolver.ResolveString(982715231));
            }
            if (type != string.Empty)
            {
                string r = Club.ShortName.ToString() + StringResolver.ResolveString(982729291) + type;
                return r;
            }
            return Club.ShortName.ToString();
        }
    }
}
