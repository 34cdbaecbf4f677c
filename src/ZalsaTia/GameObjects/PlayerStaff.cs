/*
 * Reuses the Player model for staff records by overriding its memory-backed properties with
 * offsets from ShortOffsetTable, measured from the staff record's raw address. The person part of
 * the record begins at Offset02 and is passed to the base class. The relations array is reached
 * through two pointer reads and holds 12-byte entries. Number looks for the squad number in a
 * league-registration relation first and then in the contracts. Coaching blocks are read through
 * pointers placed after StaffAddress, and the Stars_ properties combine them into ratings from 1
 * to 7. Some Player features, such as interested clubs and declaring for a nation, return fixed
 * values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ZalsaTia.Converters;

namespace ZalsaTia.GameObjects
{
    /// <summary>
    ///     Represents FM Staff Members structure in memory
    /// </summary>
    internal class PlayerStaff : Player
    {
        #region Constructors (1)

        public PlayerStaff(int memoryAddress)
            : base(memoryAddress + ShortOffsetTable.Offset02)
        {
            // MemoryAddress is assigned after the base constructor has run, so the raw staff
            // address given here is the one the overrides below measure from. PersonMemoryAddress
            // keeps the shifted address of the person part.
            PersonMemoryAddress = memoryAddress + ShortOffsetTable.Offset02;
            MemoryAddress = memoryAddress;
        }

        #endregion Constructors

        #region Properties

        public override bool IsPlayer
        {
            get
            {
                // The word at Offset02 is compared with the team_id of the player being edited. A
                // team_id of -1 means no team filter, so every staff member passes.
                var tid = ProcessMemory.ReadInt32(MemoryAddress + ShortOffsetTable.Offset02);
                var gtid = GameSession2.GetInstance().GetSource().GetPlayerInEdit().team_id;

                if (gtid == -1 || tid == gtid)
                {
                    return true;
                }
                return false;
            }
        }

        public int StaffAddress
        {
            // This is the base address for the coaching and personality pointers read further
            // down.
            get { return (MemoryAddress + ShortOffsetTable.Offset01); }
        }

        public override DateTime JoinedCountry
        {
            get
            {
                // An Offset37 of zero or less means the offset is not available. The getter then
                // returns a fixed default date, and the setter writes nothing.
                if (ShortOffsetTable.Offset37 <= 0)
                    return new DateTime(1900, 1, 1);

                return ProcessMemory.ReadDate(MemoryAddress + ShortOffsetTable.Offset37);
            }
            set
            {
                if (ShortOffsetTable.Offset37 > 0)
                {
                    ProcessMemory.WriteDate(value, MemoryAddress + ShortOffsetTable.Offset37);
                }
            }
        }

        public override DateTime JoinedClubDate
        {
            get
            {
                // This follows the same rule as JoinedCountry, with Offset40 deciding whether the
                // field can be read or written.
                if (ShortOffsetTable.Offset40 <= 0)
                    return new DateTime(1900, 1, 1);

                return ProcessMemory.ReadDate(MemoryAddress + ShortOffsetTable.Offset40);
            }
            set
            {
                if (ShortOffsetTable.Offset40 > 0)
                {
                    ProcessMemory.WriteDate(value, MemoryAddress + ShortOffsetTable.Offset40);
                }
            }
        }

        public override bool DeclaredForNation
        {
            // Staff never declare for a nation, and assignments are ignored.
            get { return false; }
            set
            {
            }
        }

        public override sbyte Number
        {
            get
            {
                // Lookup order: a league-registration relation whose object is the current team,
                // then the loan contract, then the permanent contract. The value is -2 when there
                // is no team or none of these gives a number.
                int teamAdd = TeamAddress;

                if (teamAdd > 0)
                {
                    if (Relations != null && RelationsTotal > 0)
                    {
                        foreach (Relation R in Relations)
                        {
                            if (R.Type == RelationType.LeagueRegistration && R.ObjectAddress == teamAdd)
                            {
                                // The relation value is a byte, so values above 127 come back
                                // negative after this cast.
                                return (sbyte) R.Value;
                            }
                        }
                    }

                    if (HasLoanContract && !LoanContract.IsNull)
                        return LoanContract.SquadNumber;

                    if (HasContract && !Contract.IsNull)
                        return Contract.SquadNumber;

                    return -2;
                }
                
                return -2;
            }
            set
            {
                // The setter writes every source, not just the first one that matches. That means
                // both contracts and the relation for this team, when each exists.
                int teamAdd = TeamAddress;

                if (teamAdd > 0)
                {
                    if (HasLoanContract && !LoanContract.IsNull)
                        LoanContract.SquadNumber = value;

                    if (HasContract && !Contract.IsNull)
                        Contract.SquadNumber = value;

                    if (Relations != null && RelationsTotal > 0)
                    {
                        Relation target =
                            Relations.Find(p => p.ObjectAddress == teamAdd && p.Type == RelationType.LeagueRegistration);
                        if (target != null)
                        {
                            // The value is narrowed to a byte without a range check, so an
                            // assigned -2 is stored as 254.
                            target.Value = (byte) value;
                        }
                        else
                        {
                            // When no relation exists for this team, the first league-registration
                            // relation is moved to it, but only if teamAdd is above 1000.
                            // Otherwise the number is stored only in the contracts.
                            target = Relations.Find(p => p.Type == RelationType.LeagueRegistration);

                            if (target != null && teamAdd > 1000)
                            {
                                target.ObjectAddress = teamAdd;
                                target.Value = (byte) value;
                            }
                        }
                    }
                }
                else
                    return;
            }
        }

        // Relations
        public override List<Relation> Relations
        {
            get
            {
                // Each call builds a new list of Relation wrappers spaced 12 bytes apart. Adding
                // or removing list items therefore never changes the array in memory.
                int rTotal = RelationsTotal;
                // A count of 100 or more returns null instead of a list, so callers have to handle
                // null.
                if (rTotal < 100)
                {
                    int rAdd = RelationsAddress;
                    var rList = new List<Relation>();
                    for (var i = 0; i < rTotal; i++)
                    {
                        rList.Add(new Relation(rAdd + (12*i)));
                    }
                    return rList;
                }
                return null;
            }
        }

        private int RelationsAddress
        {
            get
            {
                // The pointer at Offset33 leads to a header, and the first word of that header is
                // the start of the relations array.
                int absAddress = ProcessMemory.ReadInt32(MemoryAddress + ShortOffsetTable.Offset33);
                return ProcessMemory.ReadInt32(absAddress);
            }
        }

        public override byte RelationsTotal
        {
            get
            {
                int absAddress = ProcessMemory.ReadInt32(MemoryAddress + ShortOffsetTable.Offset33);

                // The count is derived from the same header using a record size of 12 and then
                // narrowed to a byte.
                return (byte) ProcessMemory.GetRecordCount(absAddress, 12);
            }
            set
            {
                int absAddress = ProcessMemory.ReadInt32(MemoryAddress + ShortOffsetTable.Offset33);
                // The assigned value is not used: the setter always moves the end pointer to one
                // record past the current count. An assignment of any value therefore grows the
                // array by exactly one entry.
                ProcessMemory.SetRecordPointer(absAddress, RelationsTotal + 1, 12);
            }
        }

        public override byte MaxRelations
        {
            get
            {
                int absAddress = ProcessMemory.ReadInt32(MemoryAddress + ShortOffsetTable.Offset33);
                // Capacity is read from the bounds held in the same header. AddNewRelation
                // compares the current count against it.
                return (byte) ProcessMemory.GetCountFromBounds(absAddress, 12);
            }
        }

        public override long PreferedMoves
        {
            get
            {
                // An Offset38 of 0 means the offset is not available, and the getter returns -1.
                // The setter writes only when the offset is positive.
                if (ShortOffsetTable.Offset38 == 0)
                    return -1L;

                return ProcessMemory.ReadInt64(MemoryAddress + ShortOffsetTable.Offset38);
            }
            set
            {
                if (ShortOffsetTable.Offset38 > 0)
                {
                    ProcessMemory.WriteInt64(value, MemoryAddress + ShortOffsetTable.Offset38);
                }
            }
        }

        public override int TeamAddress
        {
            // This is a raw pointer. Number treats a value of 0 or less as meaning the staff
            // member has no team.
            get { return ProcessMemory.ReadInt32(MemoryAddress + ShortOffsetTable.Offset39); }
            set { ProcessMemory.WriteInt32(value, MemoryAddress + ShortOffsetTable.Offset39); }
        }

        [ReadOnly(true)]
        [ShowInGUI(false)]
        public override int NationalTeamAddress
        {
            // The national team pointer sits 4 bytes before the club team pointer.
            get { return ProcessMemory.ReadInt32(MemoryAddress + ShortOffsetTable.Offset39 - 4); }
            set { ProcessMemory.WriteInt32(value, MemoryAddress + ShortOffsetTable.Offset39 - 4); }
        }

        protected int NationAddress
        {
            get { return ProcessMemory.ReadInt32(MemoryAddress + ShortOffsetTable.Offset23); }
            set { ProcessMemory.WriteInt32(value, MemoryAddress + ShortOffsetTable.Offset23); }
        }

        public override int Value
        {
            get
            {
                // An offset of -1 means the field is not available: the getter returns -1 and the
                // setter skips the write. Otherwise the raw amount is converted between game
                // currency and the currency in use.
                if (ShortOffsetTable.Offset05 == -1)
                    return -1;
                return CurrencyConverter.ConvertToUsedCurrency(ProcessMemory.ReadInt32(MemoryAddress + ShortOffsetTable.Offset05), false);
            }
            set
            {
                if (ShortOffsetTable.Offset05 != -1)
                {
                    ProcessMemory.WriteInt32(CurrencyConverter.ConvertToGameCurrency(value, false), MemoryAddress + ShortOffsetTable.Offset05);
                }
            }
        }

        public override int AskValue
        {
            get
            {
                // This uses the same sentinel rule and currency conversion as Value, at Offset04.
                if (ShortOffsetTable.Offset04 == -1)
                    return -1;
                return CurrencyConverter.ConvertToUsedCurrency(ProcessMemory.ReadInt32(MemoryAddress + ShortOffsetTable.Offset04), false);
            }
            set
            {
                if (ShortOffsetTable.Offset04 != -1)
                {
                    ProcessMemory.WriteInt32(CurrencyConverter.ConvertToGameCurrency(value, false), MemoryAddress + ShortOffsetTable.Offset04);
                }
            }
        }

        public override short Fitness
        {
            // Fitness, Condition and Jadeness are 16-bit fields at their own offsets.
            get { return ProcessMemory.ReadInt16(MemoryAddress + ShortOffsetTable.Offset08); }
            set { ProcessMemory.WriteInt16(value, MemoryAddress + ShortOffsetTable.Offset08); }
        }

        public override short Condition
        {
            get { return ProcessMemory.ReadInt16(MemoryAddress + ShortOffsetTable.Offset07); }
            set { ProcessMemory.WriteInt16(value, MemoryAddress + ShortOffsetTable.Offset07); }
        }

        public override short Jadeness
        {
            get { return ProcessMemory.ReadInt16(MemoryAddress + ShortOffsetTable.Offset06); }
            set { ProcessMemory.WriteInt16(value, MemoryAddress + ShortOffsetTable.Offset06); }
        }

        public override byte Height
        {
            // Height, Weight and Morale are single unsigned bytes.
            get { return ProcessMemory.ReadByte(MemoryAddress + ShortOffsetTable.Offset15); }
            set { ProcessMemory.WriteByte(value, MemoryAddress + ShortOffsetTable.Offset15); }
        }

        public override byte Weight
        {
            get { return ProcessMemory.ReadByte(MemoryAddress + ShortOffsetTable.Offset14); }
            set { ProcessMemory.WriteByte(value, MemoryAddress + ShortOffsetTable.Offset14); }
        }

        public override byte Morale
        {
            get { return ProcessMemory.ReadByte(MemoryAddress + ShortOffsetTable.Offset16); }
            set { ProcessMemory.WriteByte(value, MemoryAddress + ShortOffsetTable.Offset16); }
        }

        public override short WorldReputation
        {
            // The three reputations are 16-bit fields at Offset09 to Offset11.
            get { return ProcessMemory.ReadInt16(MemoryAddress + ShortOffsetTable.Offset11); }
            set { ProcessMemory.WriteInt16(value, MemoryAddress + ShortOffsetTable.Offset11); }
        }

        public override short CurrentReputation
        {
            get { return ProcessMemory.ReadInt16(MemoryAddress + ShortOffsetTable.Offset10); }
            set { ProcessMemory.WriteInt16(value, MemoryAddress + ShortOffsetTable.Offset10); }
        }

        public override short HomeReputation
        {
            get { return ProcessMemory.ReadInt16(MemoryAddress + ShortOffsetTable.Offset09); }
            set { ProcessMemory.WriteInt16(value, MemoryAddress + ShortOffsetTable.Offset09); }
        }

        private int AttributesAddress
        {
            // All six player attribute wrappers below are built on this one pointer. Personality
            // uses a separate pointer at Offset24.
            get { return ProcessMemory.ReadInt32(MemoryAddress + ShortOffsetTable.Offset03); }
        }

        private int PersonalityAddress
        {
            get { return ProcessMemory.ReadInt32(MemoryAddress + ShortOffsetTable.Offset24); }
        }

        public override GoalKeeperAttributes GoalKeeperAttributes
        {
            // Each access reads the pointer again and creates a new wrapper, so a wrapper always
            // reflects the pointer as it was when it was created.
            get { return new GoalKeeperAttributes(AttributesAddress); }
        }

        public override MentalAttributes MentalAttributes
        {
            get { return new MentalAttributes(AttributesAddress); }
        }

        public override PhysicalAttributes PhysicalAttributes
        {
            get { return new PhysicalAttributes(AttributesAddress); }
        }

        public override HiddenAttributes HiddenAttributes
        {
            get { return new HiddenAttributes(AttributesAddress); }
        }

        public override TechnicalAttributes TechnicalAttributes
        {
            get { return new TechnicalAttributes(AttributesAddress); }
        }

        public override Positions Positions
        {
            get { return new Positions(AttributesAddress); }
        }

        public override PersonalityAttributes PersonalityAttributes
        {
            get { return new PersonalityAttributes(PersonalityAddress); }
        }

        public ChairmanAttributes ChairmanAttributes
        {
            // Chairman, coaching, staff mental, non-tactical and tactical attributes all wrap the
            // same pointer at StaffAddress plus pointerSize.
            get { return new ChairmanAttributes(ProcessMemory.ReadInt32(StaffAddress + VersionOffsets.pointerSize)); }
        }

        public CoachingAttributes CoachingAttributes
        {
            get { return new CoachingAttributes(ProcessMemory.ReadInt32(StaffAddress + VersionOffsets.pointerSize)); }
        }

        public StaffMentalAttributes StaffMentalAttributes
        {
            get { return new StaffMentalAttributes(ProcessMemory.ReadInt32(StaffAddress + VersionOffsets.pointerSize)); }
        }

        public PersonalityAttributes StaffPersonality
        {
            // Staff personality and roles each use a different slot after StaffAddress, at
            // squadOffset and attributeOffset.
            get { return new PersonalityAttributes(ProcessMemory.ReadInt32(StaffAddress + VersionOffsets.squadOffset)); }
        }

        public NonTacticalAttributes NonTacticalAttributes
        {
            get { return new NonTacticalAttributes(ProcessMemory.ReadInt32(StaffAddress + VersionOffsets.pointerSize)); }
        }

        public RolesAttributes RolesAttributes
        {
            get { return new RolesAttributes(ProcessMemory.ReadInt32(StaffAddress + VersionOffsets.attributeOffset)); }
        }

        public CoachTacticalAttributes TacticalAttributes
        {
            get { return new CoachTacticalAttributes(ProcessMemory.ReadInt32(StaffAddress + VersionOffsets.pointerSize)); }
        }

        public byte Stars_Strength_Aerobics
        {
            get
            {
                // The sum of determination, motivating and discipline is also used by every other
                // star rating. Each property reads StaffMentalAttributes again for each of the
                // three terms.
                int mental_soma = StaffMentalAttributes.Determination + StaffMentalAttributes.Motivating +
                                  StaffMentalAttributes.LevelOfDiscipline;

                // This is fitness times 9 plus the mental sum times 2, graded in steps of 30 from
                // 120 upwards. For example, fitness 15 with a mental sum of 30 gives 135 + 60 =
                // 195, which is 4 stars.
                int localeval = (((CoachingAttributes.Fitness*9) + (mental_soma*2)));

                if (localeval >= 270)
                {
                    return 7;
                }

                if (localeval >= 240)
                {
                    return 6;
                }

                if (localeval >= 210)
                {
                    return 5;
                }

                if (localeval >= 180)
                {
                    return 4;
                }

                if (localeval >= 150)
                {
                    return 3;
                }

                if (localeval >= 120)
                {
                    return 2;
                }

                return 1;
            }
        }

        public byte Stars_Goalkeeper
        {
            get
            {
                int mental_soma = StaffMentalAttributes.Determination + StaffMentalAttributes.Motivating +
                                  StaffMentalAttributes.LevelOfDiscipline;

                // This is goalkeeping times 2 plus the mental sum, graded in steps of 10 from 40
                // upwards. For example, 14 × 2 + 30 = 58, which is 3 stars.
                int localeval = ((CoachingAttributes.Goalkeepers*2) + mental_soma);

                if (localeval >= 90)
                {
                    return 7;
                }

                if (localeval >= 80)
                {
                    return 6;
                }

                if (localeval >= 70)
                {
                    return 5;
                }

                if (localeval >= 60)
                {
                    return 4;
                }

                if (localeval >= 50)
                {
                    return 3;
                }

                if (localeval >= 40)
                {
                    return 2;
                }

                return 1;
            }
        }

        public byte Stars_Tactics
        {
            get
            {
                int mental_soma = StaffMentalAttributes.Determination + StaffMentalAttributes.Motivating +
                                  StaffMentalAttributes.LevelOfDiscipline;

                // This uses the same scale as the goalkeeper rating with tactical in place of
                // goalkeeping. For example, 18 × 2 + 30 = 66, which is 4 stars.
                int localeval = ((CoachingAttributes.Tactical*2) + mental_soma);

                if (localeval >= 90)
                {
                    return 7;
                }

                if (localeval >= 80)
                {
                    return 6;
                }

                if (localeval >= 70)
                {
                    return 5;
                }

                if (localeval >= 60)
                {
                    return 4;
                }

                if (localeval >= 50)
                {
                    return 3;
                }

                if (localeval >= 40)
                {
                    return 2;
                }

                return 1;
            }
        }

        public byte Stars_Ball_Control
        {
            get
            {
                int mental_soma = StaffMentalAttributes.Determination + StaffMentalAttributes.Motivating +
                                  StaffMentalAttributes.LevelOfDiscipline;

                // This is technical × 6 + mental × 3 + the mental sum × 2, graded from 120 to 270.
                // For example, 15 × 6 + 12 × 3 + 60 = 186, which is 4 stars.
                int localeval = ((CoachingAttributes.Technical*6) + (CoachingAttributes.Mental*3) + (mental_soma*2));

                if (localeval >= 270)
                {
                    return 7;
                }

                if (localeval >= 240)
                {
                    return 6;
                }

                if (localeval >= 210)
                {
                    return 5;
                }

                if (localeval >= 180)
                {
                    return 4;
                }

                if (localeval >= 150)
                {
                    return 3;
                }

                if (localeval >= 120)
                {
                    return 2;
                }

                return 1;
            }
        }

        public byte Stars_Defense
        {
            get
            {
                int mental_soma = StaffMentalAttributes.Determination + StaffMentalAttributes.Motivating +
                                  StaffMentalAttributes.LevelOfDiscipline;

                // This is defending × 8 plus (tactical + the mental sum) × 3, graded in steps of
                // 40 from 160 to 360. For example, 120 + (12 + 30) × 3 = 246, which is 4 stars.
                int localeval = ((CoachingAttributes.Defending*8) + ((CoachingAttributes.Tactical + mental_soma)*3));

                if (localeval >= 360)
                {
                    return 7;
                }

                if (localeval >= 320)
                {
                    return 6;
                }

                if (localeval >= 280)
                {
                    return 5;
                }

                if (localeval >= 240)
                {
                    return 4;
                }

                if (localeval >= 200)
                {
                    return 3;
                }

                if (localeval >= 160)
                {
                    return 2;
                }

                return 1;
            }
        }

        public byte Stars_Attack
        {
            get
            {
                int mental_soma = StaffMentalAttributes.Determination + StaffMentalAttributes.Motivating +
                                  StaffMentalAttributes.LevelOfDiscipline;

                // This is attacking × 6 + tactical × 3 + the mental sum × 2, on the same 120 to
                // 270 scale. For example, 96 + 45 + 60 = 201, which is 4 stars.
                int localeval = ((CoachingAttributes.Attacking*6) + (CoachingAttributes.Tactical*3) + (mental_soma*2));

                if (localeval >= 270)
                {
                    return 7;
                }

                if (localeval >= 240)
                {
                    return 6;
                }

                if (localeval >= 210)
                {
                    return 5;
                }

                if (localeval >= 180)
                {
                    return 4;
                }

                if (localeval >= 150)
                {
                    return 3;
                }

                if (localeval >= 120)
                {
                    return 2;
                }

                return 1;
            }
        }

        public byte Stars_Shooting
        {
            get
            {
                int mental_soma = StaffMentalAttributes.Determination + StaffMentalAttributes.Motivating +
                                  StaffMentalAttributes.LevelOfDiscipline;

                // This uses the same weights as ball control, except that attacking takes the
                // place of mental in the ×3 term.
                int localeval = ((CoachingAttributes.Technical*6) + (CoachingAttributes.Attacking*3) + (mental_soma*2));

                if (localeval >= 270)
                {
                    return 7;
                }

                if (localeval >= 240)
                {
                    return 6;
                }

                if (localeval >= 210)
                {
                    return 5;
                }

                if (localeval >= 180)
                {
                    return 4;
                }

                if (localeval >= 150)
                {
                    return 3;
                }

                if (localeval >= 120)
                {
                    return 2;
                }

                return 1;
            }
        }

        public byte Stars_Set_Pieces
        {
            get
            {
                int mental_soma = StaffMentalAttributes.Determination + StaffMentalAttributes.Motivating +
                                  StaffMentalAttributes.LevelOfDiscipline;

                // The three coaching skills are summed and tripled. For example, (16 + 12 + 14) ×
                // 3 + 60 = 186, which is 4 stars.
                int localeval = ((CoachingAttributes.Attacking + CoachingAttributes.Mental + CoachingAttributes.Technical)*3) + (mental_soma*2);

                if (localeval >= 270)
                {
                    return 7;
                }

                if (localeval >= 240)
                {
                    return 6;
                }

                if (localeval >= 210)
                {
                    return 5;
                }

                if (localeval >= 180)
                {
                    return 4;
                }

                if (localeval >= 150)
                {
                    return 3;
                }

                if (localeval >= 120)
                {
                    return 2;
                }

                return 1;
            }
        }

        public override List<Club> InterestedClubs
        {
            // A new empty list is returned on every read, and NumberOfInterestedClubs matches it
            // with 0.
            get { return new List<Club>(); }
        }

        public override int NumberOfInterestedClubs
        {
            get { return 0; }
        }

        #endregion Properties

        #region Methods (2)

        // Public Methods (2) 

        /// <summary>
        ///     Adds a new Relation to the staff
        /// </summary>
        /// <returns>The new relation that was added</returns>
        public override Relation AddNewRelation()
        {
            // Nothing is added once the count has reached the capacity reported by MaxRelations.
            int rTotal = RelationsTotal;
            if (rTotal < MaxRelations)
            {
                int fPosition;
                Relation rTest;

                int rAdd = RelationsAddress;
                // The new record goes directly after the last existing one, at a stride of
                // FlagOffsets.FifthFlag.
                int position = rAdd + (FlagOffsets.FifthFlag*rTotal);

                fPosition = 0;
                rTest = null;

                // The new record copies its Flag from this staff member's first relation. If there
                // is none, it copies from the first loaded player that has any relations.
                if (Relations.Count > 0 && (rTest = Relations[0]) != null)
                {
                    fPosition = rTest.Flag;
                }
                else
                {
                    var xTarget = DataLoader.Players.Find(p => p.Relations != null && p.Relations.Count > 0);
                    if (xTarget != null)
                    {
                        if ((rTest = xTarget.Relations[0]) != null)
                        {
                            fPosition = rTest.Flag;
                        }
                    }
                }

                // When no positive flag can be found, the method returns null and the count stays
                // the same.
                if (fPosition > 0)
                {
                    // The fields are written into the new slot before the count grows, giving the
                    // record a LikesPerson type and a zero object.
                    var nRelation = new Relation(position)
                    {
                        Type = RelationType.LikesPerson,
                        ObjectAddress = 0,
                        Flag = fPosition
                    };
                    // The RelationsTotal setter ignores the value and grows the array by one, so
                    // this adds exactly one entry.
                    RelationsTotal += 1;
                    return nRelation;
                }
                return null;
            }
            return null;
        }

        public override bool isClubInterested(int cOtherID)
        {
            // Staff never show club interest, whatever club id is passed in.
            return false;
        }

        #endregion Methods
    }
}
