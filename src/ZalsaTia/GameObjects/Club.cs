/*
 * Extends the club wrapper with properties that walk the club's in-memory lists: affiliations,
 * scouts, sponsors, player clauses, loans and linked clubs. Each list field at a LayoutOffsets
 * slot points to an array of 4-byte element pointers, and ProcessMemory works out the count from
 * the same slot. The list getters read the count, stop above a cap, then wrap each pointer in a
 * new object. Staff links are looked up in DataLoader's loaded lists, and the Swap methods
 * overwrite one staff pointer in a list in place. PrintDebug turns on the DEBUG field while it
 * reads clauses, so clauses of unknown type are included.
 */
using ZalsaTia.Converters;
using System;
using System.Collections.Generic;

namespace ZalsaTia.GameObjects
{
    internal class Club : AbstractClub
    {
        private bool DEBUG = false;
        public Club(int memoryAddress) : base(memoryAddress)
        {

        }

        #region New properties
        /// <summary>
        /// GetCountFromBounds is given the affiliation slot and the 4-byte element size; the result
        /// is cast to byte, so anything above 255 wraps.
        /// </summary>
        public byte MaxAffiliatedClubNumber
        {
            get
            {
                return (byte)(ProcessMemory.GetCountFromBounds(this.MemoryAddress + LayoutOffsets.layoutSlot26, 4));
            }
        }

        public byte NumberOfAffiliatedClubs
        {
            get
            {
                return (byte)(ProcessMemory.GetRecordCount(this.MemoryAddress + LayoutOffsets.layoutSlot26, 4));
            }
            set
            {
                ProcessMemory.SetRecordPointer(this.MemoryAddress + LayoutOffsets.layoutSlot26, value, 4);
            }
        }

        private Int32 AffiliationsListAddress
        {
            get
            {
                return ProcessMemory.ReadInt32(this.MemoryAddress + LayoutOffsets.layoutSlot26);
            }
        }

        public Affiliation[] Affiliations
        {
            get
            {
                // NumberOfAffiliatedClubs and AffiliationsListAddress are read again from memory
                // on every loop pass. Element a is the pointer at the list address + 4*a; e.g. the
                // third element sits at +8.
                Affiliation[] ret = new Affiliation[NumberOfAffiliatedClubs];
                for (int a = 0; a < NumberOfAffiliatedClubs; a++)
                {
                    ret[a] = new Affiliation(ProcessMemory.ReadInt32(AffiliationsListAddress + (a * 4)));
                }
                return ret;
            }
        }

        public int NumberOfScouts
        {
            get
            {
                return (ProcessMemory.GetRecordCount(this.MemoryAddress + LayoutOffsets.layoutSlot23, 4));
            }

            set
            {
                ProcessMemory.SetRecordPointer(this.MemoryAddress + LayoutOffsets.layoutSlot23, (byte)value, 4);
            }
        }

        public int ScoutListAddress
        {
            get
            {
                return ProcessMemory.ReadInt32(this.MemoryAddress + LayoutOffsets.layoutSlot23);
            }
        }

        public List<Staff> Scouts
        {
            get
            {
                // A count of 200 or more returns null instead of a list, so callers must handle
                // null.
                if (NumberOfScouts < 200)
                {
                    List<Staff> scouts = new List<Staff>();
                    var numberOfScouts = NumberOfScouts;
                    var scoutsStart = ScoutListAddress;
                    for (int a = 0; a < numberOfScouts; a++)
                    {
                        var pointer = ProcessMemory.ReadInt32(scoutsStart + (a * 4));
                        var playerStaff = DataLoader.PlayerStaffs.Find(p => p.StaffAddress == pointer);
                        Staff s = null;
                        if (playerStaff == null)
                        {
                            s = new Staff(pointer);
                        }
                        else
                        {
                            s = new Staff(playerStaff.StaffAddress);
                        }
                        // An entry whose first name, last name and nickname are all empty is
                        // dropped, so the list can be shorter than NumberOfScouts.
                        if (s.FirstName != String.Empty || s.LastName != String.Empty || s.Nickname != String.Empty)
                        {
                            scouts.Add(s);
                        }
                    }
                    return scouts;
                }
                return null;
            }
        }

        public Staff Chairman
        {
            get
            {
                // The slot holds a manager address. The chairman is the loaded DataLoader.Staff
                // entry with that ManagerAddress, or null if no such entry is loaded.
                var ManagerAdd = ProcessMemory.ReadInt32(this.MemoryAddress + LayoutOffsets.layoutSlot21);
                return DataLoader.Staff.Find(s => s.ManagerAddress == ManagerAdd);
            }

            set
            {
                ProcessMemory.WriteInt32(value.ManagerAddress, this.MemoryAddress + LayoutOffsets.layoutSlot21);
            }
        }

        public short ChairmanStatus
        {
            get
            {
                // When layoutSlot31 is negative, the getter returns -2 without reading memory and
                // the setter writes nothing.
                if (LayoutOffsets.layoutSlot31 > -1)
                    return ProcessMemory.ReadInt16(this.MemoryAddress + LayoutOffsets.layoutSlot31);
                return -2;
            }

            set
            {
                if (LayoutOffsets.layoutSlot31 > -1)
                    ProcessMemory.WriteInt16(value, this.MemoryAddress + LayoutOffsets.layoutSlot31);
            }
        }

        public int YearFounded
        {
            get
            {
                return ProcessMemory.ReadInt16(this.MemoryAddress + LayoutOffsets.layoutSlot13);
            }

            set
            {
                ProcessMemory.WriteInt16(value, this.MemoryAddress + LayoutOffsets.layoutSlot13);
            }
        }

        private int FinanceAddress
        {
            get
            {
                return ProcessMemory.ReadInt32(this.MemoryAddress + LayoutOffsets.layoutSlot25);
            }

            set
            {
                ProcessMemory.WriteInt32(value, this.MemoryAddress + LayoutOffsets.layoutSlot25);
            }
        }

        private int NationAddress
        {
            get
            {
                // If the pointer at layoutSlot12 is zero, the pointer 8 bytes earlier is used
                // instead. The setter writes the primary slot whenever this resolved address is
                // positive, even if it came from the fallback, and writes the fallback slot
                // otherwise. E.g. primary 0 and fallback 0x1000: the getter returns 0x1000 and the
                // setter writes the primary slot.
                var n = ProcessMemory.ReadInt32(this.MemoryAddress + LayoutOffsets.layoutSlot12);
                if (n == 0)
                {
                    n = ProcessMemory.ReadInt32((this.MemoryAddress + LayoutOffsets.layoutSlot12) - 8);
                }
                return n;
            }

            set
            {
                if(NationAddress > 0)
                    ProcessMemory.WriteInt32(value, this.MemoryAddress + LayoutOffsets.layoutSlot12);
                else
                    ProcessMemory.WriteInt32(value, (this.MemoryAddress + LayoutOffsets.layoutSlot12) - 8);
            }
        }

        public Nation Nation
        {
            get
            {
                return new Nation(NationAddress);
            }

            set
            {
                this.NationAddress = value.MemoryAddress;
            }
        }

        public Finances Finances
        {
            get
            {
                // Returns the wrapper only when its IsValid check passes, and null otherwise.
                Finances finances = new Finances(this.FinanceAddress);
                if (finances.IsValid)
                {
                    return finances;
                }
                return null;
            }
        }

        public byte NumberOfSponsors
        {
            get
            {
                return (byte)(ProcessMemory.GetRecordCount(this.MemoryAddress + LayoutOffsets.layoutSlot27, 4));
            }
        }

        public int SponsorsAddress
        {
            get
            {
                return ProcessMemory.ReadInt32(this.MemoryAddress + LayoutOffsets.layoutSlot27);
            }
        }

        public virtual List<Sponsor> Sponsors
        {
            get
            {
                var num = NumberOfSponsors;
                // A list of 100 or more sponsors returns null. Below that, each pointer is read at
                // SponsorsAddress + 4*a.
                if (num < 100)
                {
                    var add = SponsorsAddress;
                    var sponsors = new List<Sponsor>();
                    for (int a = 0; a < num; a++)
                    {
                        sponsors.Add(new Sponsor(ProcessMemory.ReadInt32(add + (4 * a))));
                    }
                    return sponsors;
                }
                return null;
            }
        }

        public ClubStatus Status
        {
            get
            {
                return (ClubStatus)ProcessMemory.ReadByte(this.MemoryAddress + LayoutOffsets.layoutSlot17);
            }

            set
            {
                ProcessMemory.WriteByte((byte)value, this.MemoryAddress + LayoutOffsets.layoutSlot17);
            }
        }

        [GameObjects.InternationalizedName("Facilities")]
        public byte TrainingGround
        {
            get
            {
                return ProcessMemory.ReadByte(this.MemoryAddress + LayoutOffsets.layoutSlot28);
            }

            set
            {
                ProcessMemory.WriteByte(value, this.MemoryAddress + LayoutOffsets.layoutSlot28);
            }
        }

        public byte NumberOfPlayersClauses
        {
            get
            {
                // When layoutSlot24 is zero the count is 0 without any memory read, so
                // PlayersClauses returns an empty list.
                if (LayoutOffsets.layoutSlot24 != 0)
                    return (byte)(ProcessMemory.GetRecordCount(this.MemoryAddress + LayoutOffsets.layoutSlot24, 4));
                return 0;
            }
        }

        public List<PlayerClause> PlayersClauses
        {
            get
            {
                var num = NumberOfPlayersClauses;
                if (num < 100)
                {
                    // Resetting the three MemoryLayout indexes to -1 makes the condition below
                    // true, so the first pass always runs before the collecting pass. That pass
                    // builds each clause and reads its Type, then throws the value away, so
                    // whatever it contributes comes from the Type getter itself.
                    MemoryLayout.Index01 = -1;
                    MemoryLayout.Index02 = -1;
                    MemoryLayout.Index03 = -1;

                    var clauses = new List<PlayerClause>(num);
                    var add = ProcessMemory.ReadInt32(this.MemoryAddress + LayoutOffsets.layoutSlot24);

                    if (MemoryLayout.Index01 == -1 || MemoryLayout.Index02 == -1 || MemoryLayout.Index03 == -1)
                    {
                        //find flag
                        for (int i = 0; i < num; i++)
                        {
                            var clauseAdd = ProcessMemory.ReadInt32(add + (i * 4));
                            PlayerClause clause = new PlayerClause(clauseAdd);
                            ClauseType t = clause.Type;
                        }
                    }

                    for (int i = 0; i < num; i++)
                    {
                        var clauseAdd = ProcessMemory.ReadInt32(add + (i * 4));
                        PlayerClause c = new PlayerClause(clauseAdd);

                        // With DEBUG false, clauses of type Unknown are left out; PrintDebug sets
                        // DEBUG so that they are included.
                        if(DEBUG || c.Type != ClauseType.Unknown)
                        {
                            clauses.Add(c);
                        }
                    }

                    return clauses;
                }
                return null;
            }
        }

        public byte NumberOfLoans
        {
            get
            {
                // A layoutSlot35 of -1 gives 0 loans without reading memory.
                if (LayoutOffsets.layoutSlot35 == -1) return 0;

                return (byte)(ProcessMemory.GetCountFromBounds(this.MemoryAddress + LayoutOffsets.layoutSlot35, 4));

            }
        }

        public List<ClubDebt> Loans
        {
            get
            {
                List<ClubDebt> debts = new List<ClubDebt>();
                var num = NumberOfLoans;
                // The count is a byte, so it can be 200 to 255; those counts give an empty list,
                // not null as Sponsors and Scouts return.
                if (num < 200)
                {
                    var loanAddress = ProcessMemory.ReadInt32(this.MemoryAddress + LayoutOffsets.layoutSlot35);
                    for (int a = 0; a < num; a++)
                    {
                        ClubDebt cd = new ClubDebt(ProcessMemory.ReadInt32(loanAddress + (4 * a)));
                        debts.Add(cd);
                    }
                }
                return debts;
            }
        }

        public int NumberOfLinkedClubs
        {
            get
            {
                return (ProcessMemory.GetRecordCount(this.MemoryAddress + LayoutOffsets.layoutSlot01, 4));
            }
        }

        public List<Club> LinkedClubs
        {
            get
            {
                List<Club> ret = new List<Club>();
                var num = NumberOfLinkedClubs;
                // Ten or more linked clubs give an empty list.
                if (num < 10)
                {
                    var linkedListAdd = ProcessMemory.ReadInt32(this.MemoryAddress + LayoutOffsets.layoutSlot01);

                    for (int a = 0; a < num; a++)
                    {
                        ret.Add(new Club(ProcessMemory.ReadInt32(linkedListAdd + (4 * a))));
                    }
                }
                return ret;
            }
        }

        public virtual int NumberOfSeasonTicketHolders
        {
            get
            {
                // Read at the fixed offset 0x22C rather than at a LayoutOffsets slot; the property
                // is virtual, so subclasses can use another location.
                return (ProcessMemory.ReadInt32(this.MemoryAddress + 0x22C));
            }

            set
            {
                ProcessMemory.WriteInt32(value, this.MemoryAddress + 0x22C);
            }
        }
        #endregion

        internal override bool isValid()
        {
            if (base.isValid())
            {
                // The club is valid only if the base check passes, the founding year lies between
                // 0 and the current game date's year inclusive, and the resolved nation passes its
                // own isValid check. E.g. a founding year of 2031 with a game date in 2030 fails.
                int year = YearFounded;
                if (year >= 0 && year <= GameSession2.GetGameDate().Year)
                {
                    var nation = Nation;
                    if (nation.isValid())
                    {
                        return true;

                    }
                }
            }

            return false;
        }

        public int debug_financesFlag()
        {
            // Reads the first 32-bit value at the finances pointer; PrintDebug prints it in
            // binary.
            return ProcessMemory.ReadInt32(FinanceAddress);
        }

        /// <summary>
        /// Scans the physio pointer list for an entry whose value at teamOffset equals the source's
        /// StaffMarker and whose Staff has the original's ManagerAddress, then overwrites that slot
        /// with newOne's ManagerAddress. Only the first match is replaced. Returns true on a swap,
        /// and false when nothing matches or the count is 200 or more.
        /// </summary>
        public bool SwapPhysio(Staff original, Staff newOne)
        {
            int num = NumberOfPhysio;
            int add = PhysioListAddress;
            if (num < 200)
            {
                for (int i = 0; i < num; i++)
				{
					int pointer = ProcessMemory.ReadInt32(add + (i * 4));
                    if (ProcessMemory.ReadInt32(pointer + VersionOffsets.teamOffset) == GameSession2.GetInstance().GetSource().GetTypeInfo().StaffMarker)
					{					
						Staff s = new Staff(pointer);
						
                        if(s.ManagerAddress == original.ManagerAddress)
                        { 							
							ProcessMemory.WriteInt32(newOne.ManagerAddress, add + (i * 4));
							return true;
						}
					}
				}	
				return false;			
            }
            return false;
        }

        /// <summary>
        /// Same scan and replace as SwapPhysio, over the managing-director list.
        /// </summary>
        public bool SwapManDirectors(Staff original, Staff newOne)
        {
            int num = NumberOfManDirectors;
            int add = ManDirectorsListAddress;
            if (num < 200)
            {
                for (int i = 0; i < num; i++)
				{
					int pointer = ProcessMemory.ReadInt32(add + (i * 4));
                    if (ProcessMemory.ReadInt32(pointer + VersionOffsets.teamOffset) == GameSession2.GetInstance().GetSource().GetTypeInfo().StaffMarker)
					{					
						Staff s = new Staff(pointer);
						
                        if(s.ManagerAddress == original.ManagerAddress)
                        { 							
							ProcessMemory.WriteInt32(newOne.ManagerAddress, add + (i * 4));
							return true;
						}
					}
				}	
				return false;			
            }
            return false;
        }

        /// <summary>
        /// Same scan and replace as SwapPhysio, over the scout list at ScoutListAddress.
        /// </summary>
        public bool SwapScouts(Staff original, Staff newOne)
        {
            int num = NumberOfScouts;
            int add = ScoutListAddress;
            if (num < 200)
            {
                for (int i = 0; i < num; i++)
				{
					int pointer = ProcessMemory.ReadInt32(add + (i * 4));
                    if (ProcessMemory.ReadInt32(pointer + VersionOffsets.teamOffset) == GameSession2.GetInstance().GetSource().GetTypeInfo().StaffMarker)
					{					
						Staff s = new Staff(pointer);
						
                        if(s.ManagerAddress == original.ManagerAddress)
                        { 							
							ProcessMemory.WriteInt32(newOne.ManagerAddress, add + (i * 4));
							return true;
						}
					}
				}	
				return false;			
            }
            return false;
        }

        /// <summary>
        /// Same scan and replace as SwapPhysio, over the coach list.
        /// </summary>
        public bool SwapCoaches(Staff original, Staff newOne)
        {
            int num = NumberOfCoaches;
            int add = CoachesListAddress;
            if (num < 200)
            {
                for (int i = 0; i < num; i++)
				{
					int pointer = ProcessMemory.ReadInt32(add + (i * 4));
                    if (ProcessMemory.ReadInt32(pointer + VersionOffsets.teamOffset) == GameSession2.GetInstance().GetSource().GetTypeInfo().StaffMarker)
					{					
						Staff s = new Staff(pointer);
						
                        if(s.ManagerAddress == original.ManagerAddress)
                        { 							
							ProcessMemory.WriteInt32(newOne.ManagerAddress, add + (i * 4));
							return true;
						}
					}
				}	
				return false;			
            }
            return false;
        }

        public string PrintDebug()
        {
            // DEBUG stays true while PlayersClauses is read, so clauses of type Unknown are
            // included; it is set back to false before returning.
            DEBUG = true;

            var clauses2 = this.PlayersClauses;
            List<PlayerClause> clausesList = new List<PlayerClause>();
            foreach(PlayerClause clause in clauses2)
            {
                // Removes duplicates by ClauseId, keeping the first clause with each ID.
                if(clausesList.Find(p => p.ClauseId == clause.ClauseId) == null)
                {
                    clausesList.Add(clause);
                }
            }

            var sb = new System.Text.StringBuilder();
            if(this.Teams != null && this.Teams.Length > 0)
            {
                // When Teams has at least one entry, the header adds the first team's league name
                // and flag. Both flags are formatted with "b32" and padded on the left with zeros
                // to at least eight characters.
                sb.AppendLine($"{ToString()} ID:{ID} Fflag:{debug_financesFlag().ToString("b32").PadLeft(8, '0')} {Teams[0].League.Name} Lflag:{Teams[0].League.getFlag().ToString("b32").PadLeft(8, '0')}");
            }
            else
            {
                sb.AppendLine($"{ToString()} ID:{ID} Fflag:{debug_financesFlag().ToString("b32").PadLeft(8, '0')}");
            }
            sb.AppendLine($"Player Clauses {clausesList.Count}");
            foreach(PlayerClause p in clausesList)
            {
                sb.AppendLine(p.PRINT_DEBUG());
            }

            DEBUG = false;

            return sb.ToString();
        }
    }
}
