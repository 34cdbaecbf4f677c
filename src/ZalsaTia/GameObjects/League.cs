/*
 * Wraps a league record that lives at a fixed address in another process's memory. Every field is
 * read or written live through ProcessMemory at a StandingOffsets offset, and only the searchable
 * name is cached. Plain fields sit at MemoryAddress plus an offset. Stage data is reached through
 * a pointer at SecondaryOffsetA that leads to a table of per-stage pointers with a 4-byte stride.
 * StandingsAddress resolves one entry of that table, and CurrentStage, LeagueType, getFlag and
 * Standings all build on it. Reputation goes through a LeagueMemoryAccessor created in the
 * constructor.
 */
using ZalsaTia.Converters;
using System;
using System.Collections.Generic;

namespace ZalsaTia.GameObjects
{
    class League : BaseObject
    {
        /// <summary>
        /// The accessor receives this instance after the base constructor has set MemoryAddress;
        /// Reputation depends on it, so it must be created here before any Reputation access.
        /// </summary>
        public League(int memoryAddress) : base(memoryAddress) { tmp = new LeagueMemoryAccessor(this); }
        public int ID
        {
            get { return ProcessMemory.ReadInt32(this.MemoryAddress + StandingOffsets.PrimaryOffsetA); }
        }
        public string Name
        {
            get { return ProcessMemory.ReadString(this.MemoryAddress + StandingOffsets.PrimaryOffsetB); }
        }
        public string SearchableNames
        {
            // Builds the diacritic-stripped name on first use and keeps it in _searchableNames;
            // while Name is empty the cache stays empty, so Name is read again on every call.
            get
            {
                if (String.IsNullOrEmpty(_searchableNames))
                {
                    _searchableNames = this.Name;
                    _searchableNames = _searchableNames.RemoveDiacritics();
                }
                return _searchableNames;
            }
        }

        public Continent Continent
        {
            // A stored value of zero or less is replaced by -1: 0 gives Continent(-1), while 57
            // gives Continent(57).
            get
            {
                int a = ProcessMemory.ReadInt32(this.MemoryAddress + StandingOffsets.PrimaryOffsetC);
                if (a > 0)
                {
                    return new Continent(a);
                }
                else
                {
                    return new Continent(-1);
                }
            }
        }

        public Nation Nation
        {
            // Applies the same rule as Continent: any value that is not positive becomes
            // Nation(-1).
            get
            {
                int a = ProcessMemory.ReadInt32(this.MemoryAddress + StandingOffsets.PrimaryOffsetD);
                if (a > 0)
                {
                    return new Nation(a);
                }
                else
                {
                    return new Nation(-1);
                }
            }
        }

        /// <summary>
        /// A single byte; the Reputation setter also writes here.
        /// </summary>
        public byte PreviousReputation
        {
            get { return ProcessMemory.ReadByte(this.MemoryAddress + StandingOffsets.PrimaryOffsetF); }
            set { ProcessMemory.WriteByte(value, this.MemoryAddress + StandingOffsets.PrimaryOffsetF); }
        }
        private LeagueMemoryAccessor tmp = null;
        public short Reputation
        {
            get
            {
                return tmp.ReadLeagueValue();
            }
            // PreviousReputation receives the new value cast to byte before the accessor writes
            // the full short, so only the low 8 bits survive there: 300 stores 44, and 200 stores
            // 200.
            set
            {
                this.PreviousReputation = (byte)value;
                tmp.WriteLeagueValue(value);
            }
        }
            
        public byte CurrentStage
        {
            // The stage count is truncated to a byte. StandingsAddress(null) uses this same count
            // as its stage number, so the current stage is the last entry in the table.
            get 
            {
                int baseAddress = ProcessMemory.ReadInt32(this.MemoryAddress + StandingOffsets.SecondaryOffsetA);
                byte numb = (byte)ProcessMemory.GetRecordCount(baseAddress + StandingOffsets.SecondaryOffsetB, 4);
                return numb;
            }
        }

        public LeagueType LeagueType
        {
            // Compares the first int at the current stage's standings address with two marker
            // constants; any other value gives Unknown.
            get 
            {
                int a = this.StandingsAddress( null );
                int c = ProcessMemory.ReadInt32( a );
                if ( c == StandingOffsets.BaseAddressA )
                    return GameObjects.LeagueType.Groups;
                if ( c == StandingOffsets.BaseAddressB )
                    return GameObjects.LeagueType.Normal;
                return GameObjects.LeagueType.Unknown;
            }
        }
        public Color BackgroudColor
        {
            // The colour is stored as three consecutive bytes in B, G, R order, and the getter
            // reorders them into the R, G, B arguments of Color.FromRgb.
            get
            {
                byte b, g, r;
                b = ProcessMemory.ReadByte(this.MemoryAddress + StandingOffsets.TertiaryOffsetE);
                g = ProcessMemory.ReadByte(this.MemoryAddress + StandingOffsets.TertiaryOffsetE + 1);
                r = ProcessMemory.ReadByte(this.MemoryAddress + StandingOffsets.TertiaryOffsetE + 2);
                return Color.FromRgb(r, g, b);
            }
            set
            {
                // When the offset is not positive, the setter writes nothing.
                if (StandingOffsets.TertiaryOffsetE <= 0)
                {
                    return;
                }
                ProcessMemory.WriteByte(value.B, this.MemoryAddress + StandingOffsets.TertiaryOffsetE);
                ProcessMemory.WriteByte(value.G, this.MemoryAddress + StandingOffsets.TertiaryOffsetE + 1);
                ProcessMemory.WriteByte(value.R, this.MemoryAddress + StandingOffsets.TertiaryOffsetE + 2);
            }
        }
        /// <summary>
        /// Uses the same B, G, R byte layout and the same positive-offset guard on the setter as
        /// BackgroudColor, at TertiaryOffsetD.
        /// </summary>
        public Color ForegroundColor
        {
            get
            {
                byte b, g, r;
                b = ProcessMemory.ReadByte(this.MemoryAddress + StandingOffsets.TertiaryOffsetD);
                g = ProcessMemory.ReadByte(this.MemoryAddress + StandingOffsets.TertiaryOffsetD + 1);
                r = ProcessMemory.ReadByte(this.MemoryAddress + StandingOffsets.TertiaryOffsetD + 2);
                return Color.FromRgb(r, g, b);
            }
            set
            {
                if (StandingOffsets.TertiaryOffsetD <= 0)
                {
                    return;
                }
                ProcessMemory.WriteByte(value.B, this.MemoryAddress + StandingOffsets.TertiaryOffsetD);
                ProcessMemory.WriteByte(value.G, this.MemoryAddress + StandingOffsets.TertiaryOffsetD + 1);
                ProcessMemory.WriteByte(value.R, this.MemoryAddress + StandingOffsets.TertiaryOffsetD + 2);
            }
        }

        /// <summary>
        /// Uses the same three-byte layout and setter guard, at TertiaryOffsetF.
        /// </summary>
        public Color TrimColor
        {
            get
            {
                byte b, g, r;
                b = ProcessMemory.ReadByte(this.MemoryAddress + StandingOffsets.TertiaryOffsetF);
                g = ProcessMemory.ReadByte(this.MemoryAddress + StandingOffsets.TertiaryOffsetF + 1);
                r = ProcessMemory.ReadByte(this.MemoryAddress + StandingOffsets.TertiaryOffsetF + 2);
                return Color.FromRgb(r, g, b);
            }
            set
            {
                if (StandingOffsets.TertiaryOffsetF <= 0)
                {
                    return;
                }
                ProcessMemory.WriteByte(value.B, this.MemoryAddress + StandingOffsets.TertiaryOffsetF);
                ProcessMemory.WriteByte(value.G, this.MemoryAddress + StandingOffsets.TertiaryOffsetF + 1);
                ProcessMemory.WriteByte(value.R, this.MemoryAddress + StandingOffsets.TertiaryOffsetF + 2);
            }
        }

        /// <summary>
        /// Uses the same three-byte layout and setter guard, at TertiaryOffsetC.
        /// </summary>
        public Color WinterBallColor
        {
            get
            {
                byte b, g, r;
                b = ProcessMemory.ReadByte(this.MemoryAddress + StandingOffsets.TertiaryOffsetC);
                g = ProcessMemory.ReadByte(this.MemoryAddress + StandingOffsets.TertiaryOffsetC + 1);
                r = ProcessMemory.ReadByte(this.MemoryAddress + StandingOffsets.TertiaryOffsetC + 2);
                return Color.FromRgb(r, g, b);
            }
            set
            {
                if (StandingOffsets.TertiaryOffsetC <= 0)
                {
                    return;
                }
                ProcessMemory.WriteByte(value.B, this.MemoryAddress + StandingOffsets.TertiaryOffsetC);
                ProcessMemory.WriteByte(value.G, this.MemoryAddress + StandingOffsets.TertiaryOffsetC + 1);
                ProcessMemory.WriteByte(value.R, this.MemoryAddress + StandingOffsets.TertiaryOffsetC + 2);
            }
        }

        public DateTime WinterBallStartDate
        {
            get
            {
                // When TertiaryOffsetB is not positive, the getter returns a fixed placeholder
                // date and the setter writes nothing.
                if (StandingOffsets.TertiaryOffsetB <= 0)
                {
                    return new DateTime(1900, 1, 1);
                }
                return ProcessMemory.ReadDate(this.MemoryAddress + StandingOffsets.TertiaryOffsetB);
            }
            set
            {
                if (StandingOffsets.TertiaryOffsetB > 0)
                {
                    ProcessMemory.WriteDate(value, this.MemoryAddress + StandingOffsets.TertiaryOffsetB);
                }
            }
        }

        public DateTime WinterBallEndDate
        {
            // Guarded by the same TertiaryOffsetB check as the start date, but it reads and writes
            // at TertiaryOffsetA.
            get
            {
                if (StandingOffsets.TertiaryOffsetB <= 0)
                {
                    return new DateTime(1900, 1, 1);
                }

                return ProcessMemory.ReadDate(this.MemoryAddress + StandingOffsets.TertiaryOffsetA);
            }
            set
            {
                if (StandingOffsets.TertiaryOffsetB > 0)
                {
                    ProcessMemory.WriteDate(value, this.MemoryAddress + StandingOffsets.TertiaryOffsetA);
                }
            }
        }

        /// <summary>
        /// Both CompareTo overloads order leagues by Name, using string.CompareTo, which is
        /// culture-sensitive.
        /// </summary>
        public int CompareTo(League obj2)
        {
            return this.Name.CompareTo(obj2.Name);
        }

        public override int CompareTo(object obj)
        {
            // The argument is cast without a type check: a non-League argument throws
            // InvalidCastException, and a null argument throws NullReferenceException when
            // other.Name is read.
            League other = (League)obj;
            return this.Name.CompareTo(other.Name);
        }

        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// Resolves a stage's standings address in three reads: the pointer at SecondaryOffsetA,
        /// the table pointer at SecondaryOffsetB past that, and then the stage entry. Stages are
        /// 1-based, so stage 3 reads the int at table + 4*(3-1) = table + 8. A null argument uses
        /// the stage count, which selects the last entry.
        /// </summary>
        public int StandingsAddress( byte? selectStage )
        {
            int baseAddress = ProcessMemory.ReadInt32(this.MemoryAddress + StandingOffsets.SecondaryOffsetA);
            byte stageNumber = 1;
            if ( !selectStage.HasValue )
                stageNumber = (byte)ProcessMemory.GetRecordCount(baseAddress + StandingOffsets.SecondaryOffsetB, 4);
            else
                stageNumber = selectStage.Value;

            // The count above must be taken while baseAddress still holds the first pointer; this
            // line then overwrites it with the table pointer.
            baseAddress = ProcessMemory.ReadInt32(baseAddress + StandingOffsets.SecondaryOffsetB);
            baseAddress = ProcessMemory.ReadInt32(baseAddress + 4 * (stageNumber - 1));
            return baseAddress;
        }

        /// <summary>
        /// Returns the same marker value that LeagueType compares, for the stage given by
        /// CurrentStage.
        /// </summary>
        public int getFlag()
        {
            int baseAddress = this.StandingsAddress(this.CurrentStage);
            return ProcessMemory.ReadInt32(baseAddress);
        }

        /// <summary>
        /// Returns a List&lt;object&gt; that holds either Standing objects or Group objects,
        /// depending on which layout passes validation, or null. Callers must check the type of the
        /// elements. Any exception raised along the way also yields null.
        /// </summary>
        public List<object> Standings( byte? stage )
        {
            int baseAddress;
            List<object> standingsList;
            try
            {
                baseAddress = StandingsAddress( stage );
                int temp = baseAddress;
                // The result of this read is discarded; if the read throws, the catch returns null
                // before any list is built.
                ProcessMemory.ReadInt32(baseAddress);
                standingsList = null;
                // Stage numbers above 10 are rejected, but only after the address has already been
                // resolved.
                if ( stage.HasValue && stage.Value > 10 )
                   return null;
                bool failed = false;
                
                // Check if it is a valid list of standings
                int numberOfStandings = ProcessMemory.ReadByte(baseAddress + StandingOffsets.ListOffsetE);
                // The count byte is accepted only within 1..99; 0, or 100 and above, sends control
                // to the group layout.
                if (numberOfStandings > 0 && numberOfStandings < 100)
                {
                    baseAddress = ProcessMemory.ReadInt32(baseAddress + StandingOffsets.ListOffsetF);
                    standingsList = new List<object>(numberOfStandings);
                    for (int i = 0; i < numberOfStandings; i++)
                    {
                        // Records are contiguous: record i sits at the list pointer plus
                        // ListOffsetA*i.
                        Standing standing = new Standing(baseAddress + StandingOffsets.ListOffsetA * i);
                        // One invalid record abandons the whole standings attempt; the partial
                        // list is dropped and the group layout is tried.
                        if (!standing.IsValid(numberOfStandings))
                        {
                            failed = true;
                            break;
                        }
                        standingsList.Add(standing);
                    }
                    if (!failed)
                    {
                        return standingsList;
                    }
                }
                else
                {
                    failed = true;
                }
                // If it's not a list of standings; try to get a list of groups
                if (failed)
                {
                    // Restores the stage address saved in temp, because baseAddress was
                    // overwritten with the list pointer.
                    baseAddress = temp;
                    int numberOfGroups = ProcessMemory.GetRecordCount(baseAddress + StandingOffsets.ListOffsetD, 4);
                    // A group count of 0 to 50 is accepted, and a count of zero returns an empty
                    // list.
                    if (numberOfGroups > 50 || numberOfGroups < 0) return null;
                    baseAddress = ProcessMemory.ReadInt32(baseAddress + StandingOffsets.ListOffsetC);
                    standingsList = new List<object>(numberOfGroups);
                    for (int i = 0; i < numberOfGroups; i++)
                    {
                        // Each group takes two reads: entry i of the pointer array, then the int
                        // at that address plus ListOffsetB, which is the Group's address.
                        int b = ProcessMemory.ReadInt32(baseAddress + 4 * i);
                        b = ProcessMemory.ReadInt32(b + StandingOffsets.ListOffsetB);
                        Group group = new Group(b);
                        // A single group with a team count outside 1..30, or with null Standings,
                        // discards every group read so far and returns null.
                        if (group.NumberOfTeams <= 0 || group.NumberOfTeams > 30 || group.Standings == null) return null;
                        standingsList.Add(group);
                    }
                    return standingsList;
                }
                else
                return null;
            }
            catch( Exception )
            {
                return null;
            }
        }
    }
}
