/*
 * Wraps a club-like record that it reaches only through ProcessMemory, reading and writing each
 * property at MemoryAddress plus a layoutSlot offset on every access; the search string is the one
 * value kept between calls. Most list properties share one pattern: a pointer to a block plus a
 * record count, walked either as 4-byte pointer slots or, for relations, as inline records. Most
 * of them return null when the count is zero or passes a sanity cap. Team-level values such as
 * reputation and manager come from the first entry of Teams. Kit handling is the only part that
 * touches disk, writing or removing a kit.xml under data/csk/<ID> of a given folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ZalsaTia.GameObjects
{
    /// <summary>
    /// Abstract Club
    /// </summary>
    class AbstractClub : BaseObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractClub" /> class.
        /// </summary>
        /// <param name="memoryAddress">The memory address.</param>
        public AbstractClub(int memoryAddress) : base(memoryAddress) { }

        /// <summary>
        /// Gets or Sets the name.
        /// </summary>
        /// <value>
        /// the name.
        /// </value>
        public string Name
        {
            // A null read is mapped to an empty string, so ToString, CompareTo and the setter can
            // use Length and compare with string.Empty without a null check.
            get
            {
                var name = ProcessMemory.ReadString(MemoryAddress + LayoutOffsets.layoutSlot03, null);
                if (name == null) return string.Empty;
                else return name;
            }
            set
            {
                // This value can only be changed in memory, so we
                // need to fill it if the input is too short.
                int oldvaluelength = this.Name.Length;
                // When the stored name is empty nothing is written at all. Otherwise a shorter
                // value is space-padded to the old length, e.g. stored "Ajax" (4) and new "AZ"
                // become "AZ  ", and the old length is passed to WriteString alongside it.
                if (oldvaluelength > 0)
                {
                    value = value.PadRight(this.Name.Length);
                    ProcessMemory.WriteString(MemoryAddress + LayoutOffsets.layoutSlot03, null, value, oldvaluelength);
                }
            }
        }

        /// <summary>
        /// Gets the short name.
        /// </summary>
        /// <value>
        /// The short name.
        /// </value>
        public string ShortName
        {
            get
            {
                // Unlike Name, a null read is returned as is.
                return ProcessMemory.ReadString(MemoryAddress + LayoutOffsets.layoutSlot05, null);
            }
        }

        /// <summary>
        /// Gets the number of teams inside Abstract
        /// </summary>
        /// <value>
        /// the number of teams.
        /// </value>
        public byte NumberOfTeams
        {
            get
            {
                // The count comes from the list at layoutSlot08 with a 4-byte record size,
                // matching the stride Teams uses; the byte cast keeps only the low 8 bits, so a
                // count of 256 reads as 0.
                return (byte)ProcessMemory.GetRecordCount(MemoryAddress + LayoutOffsets.layoutSlot08, 4);
            }
        }

        /// <summary>
        /// Gets the teams list.
        /// </summary>
        /// <value>
        /// The teams list.
        /// </value>
        public int TeamsListAddress
        {
            get
            {
                // Base of the pointer array: entry i sits at this address + 4*i and itself holds a
                // team's address.
                return ProcessMemory.ReadInt32(MemoryAddress + LayoutOffsets.layoutSlot08);
            }
        }

        /// <summary>
        /// Gets the Teams.
        /// </summary>
        /// <value>
        /// The teams.
        /// </value>
        public Team[] Teams
        {
            get
            {
                // No teams gives null rather than an empty array, which is why Reputation and
                // FirstTeamManager test for null. Each NumberOfTeams access re-reads memory,
                // including the loop test on every pass.
                if (this.NumberOfTeams > 0)
                {
                    Team[] teams = new Team[this.NumberOfTeams];
                    for (int i = 0; NumberOfTeams > i; i++)
                    {
                        int teamlink_address = TeamsListAddress + i * 4;
                        // The slot is dereferenced to get the team's own address.
                        teams[i] = new Team(ProcessMemory.ReadInt32(teamlink_address));
                    }
                    return teams;
                }
                else return null;
            }
        }

        /// <summary>
        /// Gets or sets the number of Man Directors
        /// </summary>
        /// <value>
        /// The number of man directors.
        /// </value>
        public int NumberOfManDirectors
        {
            get
            {
                // Count of 4-byte pointer entries in the list at layoutSlot22; the setter casts to
                // byte, so values above 255 wrap before SetRecordPointer receives them.
                return ProcessMemory.GetRecordCount(MemoryAddress + LayoutOffsets.layoutSlot22, 4);
            }
            set
            {
                ProcessMemory.SetRecordPointer(this.MemoryAddress + LayoutOffsets.layoutSlot22, (byte)value, 4);
            }
        }

        /// <summary>
        /// Base of the director pointer array that ManDirectors walks with a 4-byte stride.
        /// </summary>
        public int ManDirectorsListAddress
        {
            get
            {
                return ProcessMemory.ReadInt32(MemoryAddress + LayoutOffsets.layoutSlot22);
            }
        }

        /// <summary>
        /// Gets the Man Directors.
        /// </summary>
        /// <value>
        /// The man directors.
        /// </value>
        public List<Staff> ManDirectors
        {
            get
            {
                // A count of 200 or more yields null; zero or a negative count gives an empty list
                // because the loop never runs.
                int total = this.NumberOfManDirectors;
                if (total < 200)
                {

                    List<Staff> MDsList = new List<Staff>();
                    int MDlinks_address = this.ManDirectorsListAddress;

                    for (int i = 0; i < total; i++)
                    {
                        int linkaddress = ProcessMemory.ReadInt32(MDlinks_address + i * 4);

                        PlayerStaff pstaff_known = DataLoader.PlayerStaffs.Find(p => p.StaffAddress == linkaddress);
                        Staff staff = null;
                        if (pstaff_known == null)
                            staff = new Staff(linkaddress);
                        else
                            staff = new Staff(pstaff_known.StaffAddress);

                        // Entries whose first, last and nick names are all empty are dropped, so
                        // the list can be shorter than NumberOfManDirectors.
                        if (staff.FirstName != string.Empty ||
                             staff.LastName != string.Empty ||
                             staff.Nickname != string.Empty)
                            MDsList.Add(staff);
                    }
                    return MDsList;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets or sets the number of Coaches
        /// </summary>
        /// <value>
        /// The number of coaches.
        /// </value>
        public int NumberOfCoaches
        {
            get
            {
                return ProcessMemory.GetRecordCount(MemoryAddress + LayoutOffsets.layoutSlot33, 4);
            }
            set
            {
                ProcessMemory.SetRecordPointer(this.MemoryAddress + LayoutOffsets.layoutSlot33, (byte)value, 4);
            }
        }
        /// <summary>
        /// Base of the coach pointer array read by Coaches.
        /// </summary>
        public int CoachesListAddress
        {
            get
            {
                return ProcessMemory.ReadInt32(MemoryAddress + LayoutOffsets.layoutSlot33);
            }
        }

        /// <summary>
        /// Gets the Coaches.
        /// </summary>
        /// <value>
        /// The coaches.
        /// </value>
        public List<Staff> Coaches
        {
            get
            {
               // Same walk as ManDirectors over the list at layoutSlot33: null at 200 or more,
               // 4-byte pointer slots, nameless entries dropped.
               int total = this.NumberOfCoaches;
                if (total < 200)
                {
                    List<Staff> CoachesList = new List<Staff>();
                    int CoachesRefs_address = this.CoachesListAddress;

                    for (int i = 0; i < total; i++)
                    {
                        int linkaddress = ProcessMemory.ReadInt32(CoachesRefs_address + i * 4);
                        PlayerStaff pstaff_known = DataLoader.PlayerStaffs.Find(p => p.StaffAddress == linkaddress);
                        Staff staff = null;
                        if (pstaff_known == null)
                            staff = new Staff(linkaddress);
                        else
                            staff = new Staff(pstaff_known.StaffAddress);

                        if (staff.FirstName != string.Empty ||
                             staff.LastName != string.Empty ||
                             staff.Nickname != string.Empty)
                            CoachesList.Add(staff);
                    }
                    return CoachesList;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the number of Physio
        /// </summary>
        /// <value>
        /// The number of physios.
        /// </value>
        public int NumberOfPhysio
        {
            get
            {
                return ProcessMemory.GetRecordCount(MemoryAddress + LayoutOffsets.layoutSlot32, 4);
            }
            set
            {
                ProcessMemory.SetRecordPointer(this.MemoryAddress + LayoutOffsets.layoutSlot32, (byte)value, 4);
            }
        }
        /// <summary>
        /// Base of the physio pointer array read by Physio.
        /// </summary>
        public int PhysioListAddress
        {
            get
            {
                return ProcessMemory.ReadInt32(MemoryAddress + LayoutOffsets.layoutSlot32);
            }
        }

        /// <summary>
        /// Gets the Physios.
        /// </summary>
        /// <value>
        /// The physios.
        /// </value>
        public List<Staff> Physio
        {
            get
            {
                // Same walk as ManDirectors over the list at layoutSlot32: null at 200 or more,
                // 4-byte pointer slots, nameless entries dropped.
                int total = this.NumberOfPhysio;
                if (total < 200)
                {

                    List<Staff> PhysioList = new List<Staff>();
                    int PhysioRefs_address = this.PhysioListAddress;

                    for (int i = 0; i < total; i++)
                    {
                        int linkaddress = ProcessMemory.ReadInt32(PhysioRefs_address + i * 4);
                        PlayerStaff pstaff_known = DataLoader.PlayerStaffs.Find(p => p.StaffAddress == linkaddress);
                        Staff staff = null;
                        if (pstaff_known == null)
                            staff = new Staff(linkaddress);
                        else
                            staff = new Staff(pstaff_known.StaffAddress);

                        if (staff.FirstName != string.Empty ||
                             staff.LastName != string.Empty ||
                             staff.Nickname != string.Empty)
                            PhysioList.Add(staff);
                    }
                    return PhysioList;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the number of kits and colours.
        /// </summary>
        /// <value>
        /// The number of kits and colours.
        /// </value>
        public byte NumberOfKitsAndColours
        {
            get
            {
                // Cast to byte like NumberOfTeams; KitsAndColours applies a lower cap of 100.
                return (byte)ProcessMemory.GetRecordCount(MemoryAddress + LayoutOffsets.layoutSlot10, 4);
            }
        }

        /// <summary>
        /// Gets the kits and colours.
        /// </summary>
        /// <value>
        /// The kits and colours.
        /// </value>
        public List<KitAndColours> KitsAndColours
        {
            get
            {
                byte TheNumberOfKitsAndColours = this.NumberOfKitsAndColours;
                // Counts of 100 or more give null. Unlike the staff lists, every entry is kept
                // with no name filter, and the list capacity is preset to the count.
                if (TheNumberOfKitsAndColours < 100)
                {
                    List<KitAndColours> kitscolours = new List<KitAndColours>(TheNumberOfKitsAndColours);
                    // The pointer array base is read directly here rather than through a separate
                    // address property.
                    int kitlinks_address = ProcessMemory.ReadInt32(MemoryAddress + LayoutOffsets.layoutSlot10);
                    for (int i = 0; TheNumberOfKitsAndColours > i; i++)
                    {
                        int kit_address = ProcessMemory.ReadInt32(kitlinks_address + i * 4);
                        kitscolours.Add(new KitAndColours(kit_address));
                    }
                    return kitscolours;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public override int ID
        {
            get
            {
                // ID, RowID and ID2 are three consecutive 32-bit values at layoutSlot02, +4 and
                // +8; isValid compares them.
                return ProcessMemory.ReadInt32(MemoryAddress + LayoutOffsets.layoutSlot02);
            }
        }

        /// <summary>
        /// Gets the row identifier.
        /// </summary>
        /// <value>
        /// The row identifier.
        /// </value>
        public int RowID
        {
            get
            {
                return ProcessMemory.ReadInt32(MemoryAddress + LayoutOffsets.layoutSlot02 + 4);
            }
        }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public int ID2
        {
            get
            {
                return ProcessMemory.ReadInt32(MemoryAddress + LayoutOffsets.layoutSlot02 + 8);
            }
        }

        /// <summary>
        /// Gets or sets the maximum attendance.
        /// </summary>
        /// <value>
        /// The maximum attendance.
        /// </value>
        [InternationalizedName("MaxAttend")]
        public int MaximumAttendance
        {
            get
            {
                return ProcessMemory.ReadInt32(MemoryAddress + LayoutOffsets.layoutSlot20);
            }
            set
            {
                // WriteInt32 takes the value first and the address second, the reverse order of
                // the read calls.
                ProcessMemory.WriteInt32(value, MemoryAddress + LayoutOffsets.layoutSlot20);
            }
        }

        /// <summary>
        /// Gets or sets the average attendance.
        /// </summary>
        /// <value>
        /// The average attendance.
        /// </value>
        [InternationalizedName("AvgAttend")]
        public int AverageAttendance
        {
            get
            {
                return ProcessMemory.ReadInt32(MemoryAddress + LayoutOffsets.layoutSlot18);
            }
            set
            {
                ProcessMemory.WriteInt32(value, MemoryAddress + LayoutOffsets.layoutSlot18);
            }
        }

        /// <summary>
        /// Gets or sets the minimum attendance.
        /// </summary>
        /// <value>
        /// The minimum attendance.
        /// </value>
        [InternationalizedName("MinAttend")]
        public int MinimumAttendance
        {
            get
            {
                return ProcessMemory.ReadInt32(MemoryAddress + LayoutOffsets.layoutSlot19);
            }
            set
            {
                ProcessMemory.WriteInt32(value, MemoryAddress + LayoutOffsets.layoutSlot19);
            }
        }

        /// <summary>
        /// Gets or sets the morale.
        /// </summary>
        /// <value>
        /// The morale.
        /// </value>
        public byte Morale
        {
            get
            {
                // A single-byte field: the byte type limits it to 0–255, with no further check.
                return ProcessMemory.ReadByte(MemoryAddress + LayoutOffsets.layoutSlot11);
            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + LayoutOffsets.layoutSlot11);
            }
        }

        /// <summary>
        /// Gets or sets the youth recruitment.
        /// </summary>
        /// <value>
        /// The youth recruitment.
        /// </value>
        public byte YouthRecruitment
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + LayoutOffsets.layoutSlot15);
            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + LayoutOffsets.layoutSlot15);
            }
        }

        /// <summary>
        /// Gets or sets the youth facilities.
        /// </summary>
        /// <value>
        /// The youth facilities.
        /// </value>
        [InternationalizedName("YouthFacilities")]
        public byte YouthSetup
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + LayoutOffsets.layoutSlot16);
            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + LayoutOffsets.layoutSlot16);
            }
        }

        /// <summary>
        /// Gets or sets the youth academy.
        /// </summary>
        /// <value>
        /// The youth academy.
        /// </value>
        public byte YouthAcademy
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + LayoutOffsets.layoutSlot14);
            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + LayoutOffsets.layoutSlot14);
            }
        }

        /// <summary>
        /// Gets the relations address.
        /// </summary>
        /// <value>
        /// The relations address.
        /// </value>
        private int RelationsAddress
        {
            get
            {
                // This base points at inline relation records, not at pointers to them; Relations
                // adds FlagOffsets.FifthFlag per index.
                return ProcessMemory.ReadInt32(MemoryAddress + LayoutOffsets.layoutSlot09);
            }
        }

        /// <summary>
        /// Gets or sets the relations total.
        /// </summary>
        /// <value>
        /// The relations total.
        /// </value>
        [ShowInGUI(false)]
        public virtual byte RelationsTotal
        {
            get
            {
                // Relation records are counted with a record size of 12.
                return (byte)ProcessMemory.GetRecordCount(MemoryAddress + LayoutOffsets.layoutSlot09, 12);
            }
            set
            {
                ProcessMemory.SetRecordPointer(MemoryAddress + LayoutOffsets.layoutSlot09, this.RelationsTotal + 1, 12);
            }
        }

        /// <summary>
        /// Gets the maximum relations.
        /// </summary>
        /// <value>
        /// The maximum relations.
        /// </value>
        public byte MaxRelations
        {
            get
            {
                // Capacity of the relation block, derived from its bounds with the same 12-byte
                // record size; AddNewRelation stops adding once RelationsTotal reaches it.
                return (byte)ProcessMemory.GetCountFromBounds(MemoryAddress + LayoutOffsets.layoutSlot09, 12);
            }
        }

        /// <summary>
        /// Gets the relations list
        /// </summary>
        /// <value>
        /// The relations.
        /// </value>
        public virtual List<Relation> Relations
        {
            get
            {
                int total_relations = this.RelationsTotal;
                // A count of 100 or more yields null.
                if (total_relations < 100)
                {
                    int relation_address_1 = this.RelationsAddress;
                    List<Relation> relations = new List<Relation>();
                    for (int i = 0; i < total_relations; i++)
                    {
                        // Records are inline, so record i is at base + FifthFlag*i with no
                        // dereference.
                        relations.Add(new Relation(relation_address_1 + FlagOffsets.FifthFlag * i));
                    }
                    return relations;
                }
                else return null;
            }
        }

        /// <summary>
        /// Gets the searchable words.
        /// </summary>
        /// <value>
        /// The searchable words.
        /// </value>
        public string SearchableNames
        {
            get
            {
                // Built on first use and kept in _searchableNames, so later name changes are not
                // reflected; an empty result is rebuilt on every call. The "Name - ShortName" text
                // passes through RemoveDiacritics before it is stored.
                if (string.IsNullOrEmpty(_searchableNames))
                {
                    _searchableNames = this.Name + " - " + this.ShortName;
                    _searchableNames = Converters.StringUtilities.RemoveDiacritics(_searchableNames);
                }
                return _searchableNames;
            }
        }

        /// <summary>
        /// Gets the age average.
        /// </summary>
        /// <value>
        /// The age average.
        /// </value>
        public int AgeAverage
        {
            get
            {
                // Computed only when NumberOfTeams is above 1, and only the players of Teams[0]
                // are averaged; otherwise, or with no players, the result is 0.
                if (this.NumberOfTeams > 1)
                {
                    double TotalAgesTeam1 = 0;
                    double TotalPlayers = this.Teams[0].Players.Count;
                    if (TotalPlayers > 0)
                    {
                        foreach (Player player in this.Teams[0].Players)
                            TotalAgesTeam1 += player.Age;
                        // Math.Round defaults to round-half-to-even: ages 20 and 21 give 41/2 =
                        // 20.5, which rounds to 20, while 21 and 22 give 21.5, which rounds to 22.
                        var season_age_average = Math.Round(TotalAgesTeam1 / TotalPlayers);
                        return (int)season_age_average;
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// Gets the matchpreparation.
        /// </summary>
        /// <value>
        /// The matchpreparation.
        /// </value>
        public List<TacticFamiliarity> MatchPreparation
        {
            get
            {
                List<TacticFamiliarity> tactics = new List<TacticFamiliarity>();
                // Nations take the first team's preparation, or an empty list when there is no
                // team.
                if (this is Nation)
                {
                    Team teamOfNation = null;
                    if (NumberOfTeams > 0)
                        teamOfNation = this.Teams[0];

                    if (teamOfNation != null)
                        return teamOfNation.MatchPreparation;
                    else
                        return tactics;
                }
                else
                {
                    // Other clubs read a list of tactic-row pointers at layoutSlot34; a count of
                    // 100 or more leaves the list empty rather than returning null.
                    int numberOfTactics = ProcessMemory.GetRecordCount(this.MemoryAddress + LayoutOffsets.layoutSlot34, 4);
                    if (numberOfTactics < 100)
                    {
                        int tacticaddress_0 = ProcessMemory.ReadInt32(this.MemoryAddress + LayoutOffsets.layoutSlot34);
                        for (int i = 0; i < numberOfTactics; i++)
                        {
                            int tacticRowaddress = ProcessMemory.ReadInt32(tacticaddress_0 + (4 * i));
                            // The first byte of each row is tested. Only rows where it is 0
                            // contribute, each adding one TacticFamiliarity per ScoutingReport
                            // value from 0 up to Experienced inclusive.
                            byte isPrepared = ProcessMemory.ReadByte(tacticRowaddress);
                            if (isPrepared == 0)
                            {
                                for (int j = 0; j <= (int)ScoutingReport.Experienced; j++)
                                {
                                    tactics.Add(new TacticFamiliarity(tacticRowaddress, j));
                                }
                            }
                        }
                    }
                }
                return tactics;
            }
        }

        /// <summary>
        /// Gets or sets the reputation.
        /// </summary>
        /// <value>
        /// The reputation.
        /// </value>
        public Int16 Reputation
        {
            get
            {
                // Teams is rebuilt on each access, so the team list is read twice here. With no
                // teams the getter gives 0 and the setter does nothing.
                var t = Teams;
                return (t != null && t.Length > 0) ? Teams[0].Reputation : (Int16)0;
            }
            set
            {
                var t = Teams;
                if (t != null && t.Length > 0)
                    Teams[0].Reputation = value;
            }
        }

        /// <summary>
        /// Gets or sets the first team manager.
        /// </summary>
        /// <value>
        /// The first team manager.
        /// </value>
        [ShowInGUI(false)]
        public Staff FirstTeamManager
        {
            get
            {
                // Null when there are no teams, otherwise the first team's Manager.
                var t = Teams;
                return (t == null || t.Length < 1) ? null : Teams[0].Manager;
            }
            set
            {
                // No need to implement...
            }
        }

        /// <summary>
        /// Gets the tactical attributes.
        /// </summary>
        /// <value>
        /// The tactical attributes.
        /// </value>
        public TacticalAttributes TacticalAttributes
        {
            get
            {
                // Returns a new wrapper over the block embedded at layoutSlot29; the address is
                // offset, not dereferenced, so each access gives a fresh live view.
                return new TacticalAttributes(this.MemoryAddress + LayoutOffsets.layoutSlot29);
            }
        }

        /// <summary>
        /// Gets the supporters profile.
        /// </summary>
        /// <value>
        /// The supporters profile.
        /// </value>
        [InternationalizedName("SupporterProfile")]
        public SupportersProfile SupportersProfile
        {
            get
            {
                // A fresh wrapper over the block embedded at layoutSlot30, built the same way as
                // TacticalAttributes.
                return new SupportersProfile(this.MemoryAddress + LayoutOffsets.layoutSlot30);
            }
        }

        /// <summary>
        /// Determines whether this instance is valid.
        /// </summary>
        /// <returns>
        ///     <c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </returns>
        internal virtual bool isValid()
        {
            int id = this.ID;
            int id2 = this.ID2;
            int rowId = this.RowID;

            int meanAttend = this.AverageAttendance;
            int minAttend = this.MinimumAttendance;
            int maxAttend = this.MaximumAttendance;

            // Attendance is checked before any ID rule, so a record failing here is rejected even
            // when the ID shortcut below would accept it.
            if (meanAttend < 0 || meanAttend < minAttend || meanAttend < maxAttend)
                return false;
            // Minimum and maximum must both be non-negative, with the minimum at most the maximum;
            // e.g. minimum 500 with maximum 300 fails.
            if (minAttend < 0 || minAttend > maxAttend || maxAttend < 0)
                return false;

            // ID shortcut: RowID -1 with ID2 0 and a positive ID is accepted, e.g. ID 5, ID2 0,
            // RowID -1 returns true here.
            if (rowId == -1 && id2 == 0 && id > 0)
                return true;

            // IDs that differ fail when ID is at or below zero, e.g. ID 0 with ID2 4; the next
            // check fails ID 7 with ID2 9. ID 0 with ID2 0 passes both and goes on to the RowID
            // test.
            if (id != id2 && id <= 0)
                return false;

            if (id2 > 0 && id != id2)
                return false;

            // RowID must be non-negative: ID 7, ID2 7, RowID 3 returns true, while the same IDs
            // with RowID -2 return false.
            if (rowId < 0)
                return false;

            return true;
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Name is never null, so the empty-string test works for it; ShortName is the
            // fallback.
            if (this.Name != string.Empty)
                return this.Name;

            if (this.ShortName != string.Empty)
                return this.ShortName;

            return string.Empty;
        }

        /// <summary>
        /// Compares one object with other member.
        /// </summary>
        /// <returns>the string comparison.</returns>
        public override int CompareTo(object obj)
        {
            // The direct cast throws InvalidCastException for a non-AbstractClub argument, and a
            // null argument throws at o.Name. This Name is compared, culture-sensitively, with the
            // other's Name, or with its ShortName when that Name is empty.
            AbstractClub o = (AbstractClub)obj;

            if (!string.IsNullOrEmpty(o.Name))
                return this.Name.CompareTo(o.Name);
            else
                return this.Name.CompareTo(o.ShortName);
        }

        /// <summary>
        /// Determines whether this instance is nation.
        /// </summary>
        /// <returns></returns>
        public bool IsNation()
        {
            // Decided by matching MemoryAddress in DataLoader.Nations, not by runtime type as
            // MatchPreparation does; a null list gives false.
            if (DataLoader.Nations != null)
            {
                Nation n = DataLoader.Nations.Find(c => c.MemoryAddress == this.MemoryAddress);
                if (n != null)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the custom kits XML status.
        /// </summary>
        /// <param name="filepath">The filepath.</param>
        /// <returns></returns>
        public CustomKitsStatus getCustomKitsXMLStatus(string filepath)
        {
            // The status depends only on <filepath>/data/csk/<ID>/kit.xml: a present file gives
            // the disabled value, and a missing file or folder gives the untouched value.
            string folderPath = Path.Combine(filepath, "data", "csk", this.ID.ToString());
            if (Directory.Exists(folderPath))
                if (File.Exists(Path.Combine(folderPath, "kit.xml")))
                    return CustomKitsStatus.DisabledByFMRTE;

            return CustomKitsStatus.UntouchedByFMRTE;
        }

        /// <summary>
        /// Sets the custom kits XML status.
        /// </summary>
        /// <param name="filepath">The filepath.</param>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        public void setCustomKitsXMLStatus(string filepath, bool enabled)
        {
            string csk = Path.Combine(filepath, "data", "csk", this.ID.ToString());
            string kitFilePath = Path.Combine(csk, "kit.xml");
            // Disabling returns early when no kit.xml exists, then deletes the file before its
            // folder; Directory.Delete without recursion throws if the folder still holds other
            // entries.
            if (enabled == false)
            {
                // Only try to remove if it's already disabled
                if (getCustomKitsXMLStatus(filepath) == CustomKitsStatus.UntouchedByFMRTE)
                    return;

                File.Delete(kitFilePath);
                Directory.Delete(csk);
            }
            else
            {
                // CreateDirectory does nothing when the folder exists, and the writer opens
                // kit.xml with append false, so an existing file is replaced; the text is written
                // as UTF-8.
                Directory.CreateDirectory(csk);
                using (StreamWriter outputFile = new StreamWriter(kitFilePath, false, Encoding.UTF8))
                {
                    #region CSKfile
                    outputFile.WriteLine(@"<Options xmlns=""http://www.passion-foot.be/CustomFM2012/kit""");
                    outputFile.WriteLine(@" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance""");
                    outputFile.WriteLine(@" xsi:schemaLocation=""http://www.passion-foot.be/CustomFM2012/kit .\kit.xsd"">");
                    outputFile.WriteLine(@"");
                    outputFile.WriteLine(@"  <Source dataClubId=""373"">");
                    outputFile.WriteLine(@"      <Textures>");
                    outputFile.WriteLine(@"        <SkinTexture yearSourceTexture=""2013""/>");
                    outputFile.WriteLine(@"      </Textures>");
                    outputFile.WriteLine(@"      <Logos source=""2013""/>");
                    outputFile.WriteLine(@"    </Source>");
                    outputFile.WriteLine(@"    ");
                    outputFile.WriteLine(@"    <!-- Available data by year. These lines are useful if you don’t want custom logo for a year. If you comment these lines, the same logos are used for all years !-->");
                    // The club's ID is inserted into each dataClubId attribute, which ties these
                    // lines to this club.
                    outputFile.WriteLine(@"    <Logos dataClubId=""" + this.ID + @""" year=""2011""/>");
                    outputFile.WriteLine(@"     <Logos dataClubId=""" + this.ID + @""" year=""2012""/>");
                    outputFile.WriteLine(@"     <Logos dataClubId=""" + this.ID + @""" year=""2013""/>");
                    outputFile.WriteLine(@"     <Logos dataClubId=""" + this.ID + @""" year=""2014""/>");
                    outputFile.WriteLine(@"     <Logos dataClubId=""" + this.ID + @""" year=""2015""/>");
                    outputFile.WriteLine(@"     <Logos dataClubId=""" + this.ID + @""" year=""2016""/>");
                    outputFile.WriteLine(@"     ");
                    outputFile.WriteLine(@"    <!-- <Player dataClubId=""373"" version=""new""/>-->");
                    outputFile.WriteLine(@"    ");
                    outputFile.WriteLine(@"    <!-- Available data by year. These lines are useful if you don’t want custom number position. If you comment these lines, the same number position are used for all years !-->");
                    // The loop runs 41 times, writing six elements per pass with this club's ID,
                    // 246 lines in all.
                    for (int y = 2000; y <= 2040; y++)
                    {
                        outputFile.WriteLine(@"    <Player dataClubId=""" + this.ID + @""" year=""" + y + @"""/>");
                        outputFile.WriteLine(@"    <Kit dataClubId=""" + this.ID + @""" year=""" + y + @"""/>");
                        outputFile.WriteLine(@"    <KitStyle dataClubId=""" + this.ID + @""" year=""" + y + @"""/>");
                        outputFile.WriteLine(@"    <ClubColour dataClubId=""" + this.ID + @""" year=""" + y + @"""/>");
                        outputFile.WriteLine(@"    <KitType dataClubId=""" + this.ID + @""" year=""" + y + @"""/>");
                        outputFile.WriteLine(@"    <KitColour dataClubId=""" + this.ID + @""" year=""" + y + @"""/>");
                    }
                    outputFile.WriteLine(@"    ");
                    outputFile.WriteLine(@"    <!-- <ClubColour argbPrimaryColour=""-16724824"" argbSecondaryColour=""-16777216""/> -->");
                    outputFile.WriteLine(@"    ");
                    outputFile.WriteLine(@"  </Options>");

                    outputFile.Close();
                    #endregion
                }
            }
        }

        /// <summary>
        /// Finds the player team.
        /// </summary>
        /// <param name="p">The p.</param>
        /// <returns></returns>
        public int FindPlayerTeam(Player p)
        {
            // Players are matched by MemoryAddress. The first team holding the player gives its
            // own address, and -1 means no team holds it.
            foreach (var team in Teams)
                foreach (var tplayer in team.Players)
                    if (p.MemoryAddress == tplayer.MemoryAddress)
                        return team.MemoryAddress;

            return -1;
        }

        /// <summary>
        /// Adds the new relation.
        /// </summary>
        /// <returns></returns>
        public virtual Relation AddNewRelation()
        {
            int total_relations = this.RelationsTotal;
            // Adds only while the count is below the block capacity, otherwise returns null.
            // Example: count 3 and capacity 5 write record index 3 at base + 3*FifthFlag, and the
            // count becomes 4.
            if (total_relations < this.MaxRelations)
            {
                int relation_address_1 = this.RelationsAddress;
                int relation_address_more = relation_address_1 + FlagOffsets.FifthFlag * total_relations;

                Relation r = new Relation(relation_address_more);
                // The new record gets its default values before the count grows, so it is already
                // filled in by the time it is counted.
                r.Type = RelationType.LikesPerson;
                r.ObjectAddress = 0;

                // Going through the RelationsTotal setter stores the current count plus one, using
                // the 12-byte record size.
                this.RelationsTotal += 1;

                return r;
            }
            else return null;
        }
    }
}
