/*
 * Wraps one staff record held in another process's memory and exposes its fields as properties.
 * Each property reads or writes that memory on every access, and nothing is cached in the object.
 * Most values sit at a VersionOffsets field added to MemoryAddress. When the instance is a Gamer,
 * several lookups switch to OffsetTable.ConfigOffset22, ConfigOffset24 or ConfigOffset25 instead.
 * Contracts are reached through an array of 4-byte pointers, which Contract, NationalTeamContract,
 * Job, HasContract and the swap methods rebuild on demand. The star-rating getters turn coaching
 * and mental attributes into a score from 1 to 7, and their setters write back values that read
 * back as the same star count.
 */
using System;
using System.Collections.Generic;
using ZalsaTia.Converters;

namespace ZalsaTia.GameObjects
{
    /// <summary>
    /// Derives from Person. The constructor shifts the address handed to Person, while every
    /// property in this class adds its offsets to the unshifted MemoryAddress.
    /// </summary>
    internal class Staff : Person
    {
        /// <summary>
        /// One-shot guard for FullSwapContracts. Once it is true, later calls on this instance
        /// return true without touching memory, and nothing in this class sets it back to false.
        /// Only the instance whose method runs is flagged; the other staff's flag is left alone.
        /// </summary>
        internal bool fullContractSwapDone = false;
        /// <summary>
        /// Same kind of one-shot guard, for SwapClubsContract. It is set on this instance before
        /// any pointer is read, so a swap that throws part way still leaves it true.
        /// </summary>
        internal bool clubContractSwapDone = false;
        /// <summary>
        /// One-shot guard for SwapNationsContract. It is separate from the club flag, so a nation
        /// swap can still run after a club swap on the same instance.
        /// </summary>
        internal bool nationContractSwapDone = false;

        /// <summary>
        /// Person receives memoryAddress plus VersionOffsets.teamOffset. The assignment below then
        /// puts the unshifted value in MemoryAddress, which is the origin for every offset used in
        /// this class.
        /// </summary>
        public Staff(int memoryAddress)
            : base(memoryAddress + VersionOffsets.teamOffset)
        {
            this.MemoryAddress = memoryAddress;
        }

        public string SearchableNames
        {
            // Joins first name, last name and nickname with Environment.NewLine, so a search can
            // match any one of them on its own line. A null part becomes an empty line, because
            // string concatenation treats null as empty.
            get { return this.FirstName + Environment.NewLine + this.LastName + Environment.NewLine + this.Nickname; }
        }

        /// <summary>
        /// Virtual, so a subtype can report a different address; here it is simply MemoryAddress.
        /// </summary>
        public virtual int ManagerAddress { get { return MemoryAddress; } }
        #region Contracts
        /// <summary>
        /// Gets or sets the amount of contracts this staff has.
        /// </summary>
        [ShowInGUI(false)]
        public byte NumberOfContracts
        {
            // Picks the contract-list base. Every non-Gamer uses VersionOffsets.historyOffset, and
            // so does a Gamer while OffsetTable.ConfigOffset22 is 0. Only a Gamer with a nonzero
            // ConfigOffset22 uses that value instead. The same test is repeated in every
            // contract-list accessor below, so changing the rule means changing all of them
            // together.
            get
            {
                int offset = 0;
                if (OffsetTable.ConfigOffset22 == 0 || !(this is Gamer))
                {
                    offset = VersionOffsets.historyOffset;
                }
                else
                {
                    offset = OffsetTable.ConfigOffset22;
                }
                // GetRecordCount gets the list base and 4, the same stride used when the entries
                // are read. The result is cast to byte, which keeps only its low 8 bits.
                return (byte)ProcessMemory.GetRecordCount(this.MemoryAddress + offset, 4);
            }
            // Only SetRecordPointer is called here, with the same base and stride 4 as the getter.
            // ContractsListAddress itself is not rewritten by this setter.
            set
            {
                int offset = 0;
                if (OffsetTable.ConfigOffset22 == 0 || !(this is Gamer))
                {
                    offset = VersionOffsets.historyOffset;
                }
                else
                {
                    offset = OffsetTable.ConfigOffset22;
                }
                ProcessMemory.SetRecordPointer(this.MemoryAddress + offset, value, 4);
            }
        }

        /// <summary>
        /// This is the first 32-bit word at the contract-list base. It holds the start of the
        /// pointer array that Contracts, SwapClubsContract and SwapNationsContract index in steps
        /// of 4 bytes.
        /// </summary>
        public int ContractsListAddress
        {
            get
            {
                int offset = 0;
                if (OffsetTable.ConfigOffset22 == 0 || !(this is Gamer))
                {
                    offset = VersionOffsets.historyOffset;
                }
                else
                {
                    offset = OffsetTable.ConfigOffset22;
                }
                return ProcessMemory.ReadInt32(this.MemoryAddress + ((int)offset));
            }
            set
            {
                int offset = 0;
                if (OffsetTable.ConfigOffset22 == 0 || !(this is Gamer))
                {
                    offset = VersionOffsets.historyOffset;
                }
                else
                {
                    offset = OffsetTable.ConfigOffset22;
                }
                // ProcessMemory.WriteInt32 takes the value first and the address second; every
                // write in this class uses that order.
                ProcessMemory.WriteInt32(value, this.MemoryAddress + ((int)offset));
            }
        }

        /// <summary>
        /// The second word of the same three-word block, 4 bytes past the list start.
        /// FullSwapContracts exchanges it together with the other two words, so each staff ends up
        /// with all three of the other's words.
        /// </summary>
        public int ContractsListAddress_Total
        {
            get
            {
                int offset = 0;
                if (OffsetTable.ConfigOffset22 == 0 || !(this is Gamer))
                {
                    offset = VersionOffsets.historyOffset;
                }
                else
                {
                    offset = OffsetTable.ConfigOffset22;
                }
                // The int cast applies only to offset; the 4 is added inside the parentheses,
                // which gives base plus 4.
                return ProcessMemory.ReadInt32(this.MemoryAddress + ((int)offset + 4));
            }
            set
            {
                int offset = 0;
                if (OffsetTable.ConfigOffset22 == 0 || !(this is Gamer))
                {
                    offset = VersionOffsets.historyOffset;
                }
                else
                {
                    offset = OffsetTable.ConfigOffset22;
                }
                ProcessMemory.WriteInt32(value, this.MemoryAddress + ((int)offset + 4));
            }
        }

        /// <summary>
        /// The third word, 8 bytes past the list start. In this class only FullSwapContracts reads
        /// or writes it.
        /// </summary>
        public int ContractsListAddress_PreAlloc
        {
            get
            {
                int offset = 0;
                if (OffsetTable.ConfigOffset22 == 0 || !(this is Gamer))
                {
                    offset = VersionOffsets.historyOffset;
                }
                else
                {
                    offset = OffsetTable.ConfigOffset22;
                }
                return ProcessMemory.ReadInt32(this.MemoryAddress + ((int)offset + 8));
            }
            set
            {
                int offset = 0;
                if (OffsetTable.ConfigOffset22 == 0 || !(this is Gamer))
                {
                    offset = VersionOffsets.historyOffset;
                }
                else
                {
                    offset = OffsetTable.ConfigOffset22;
                }
                ProcessMemory.WriteInt32(value, this.MemoryAddress + ((int)offset + 8));
            }
        }

        /// <summary>
        /// Gets the collection of contracts for this staff.
        /// </summary>
        public List<Contract> Contracts
        {
            // Builds a new list on each call: first the count, then the array start, then one
            // 4-byte pointer per entry. Nothing is cached, so two reads can differ if the target
            // process changed in between.
            get
            {
                int i;
                List<Contract> conts = new List<Contract>();
                int totalCount = this.NumberOfContracts;
                // Entries are read only when the count is below 5. A count of 5 or more yields an
                // empty list, never null, so Contract, HasContract and the swap loops then behave
                // as if there were no contracts.
                if (totalCount < 5)
                {
                    int offset = 0;
                    if (OffsetTable.ConfigOffset22 == 0 || !(this is Gamer))
                    {
                        offset = VersionOffsets.historyOffset;
                    }
                    else
                    {
                        offset = OffsetTable.ConfigOffset22;
                    }
                    // Same word as ContractsListAddress, read inline with the same offset rule.
                    int memAddy = ProcessMemory.ReadInt32(this.MemoryAddress + ((int)offset));
                    for (i = 0; i < totalCount; i++)
                    {
                        // Entry i sits at memAddy + i*4. For a count of 3 the pointers come from
                        // memAddy, memAddy+4 and memAddy+8, and each becomes a Contract wrapper.
                        conts.Add(new Contract(ProcessMemory.ReadInt32(memAddy + (i * 0x04))));
                    }
                }
                return conts;
            }
        }

        /// <summary>
        /// Gets the contract for this staff, if they don't have one, an empty contract is returned
        /// </summary>
        public Contract Contract
        {
            // Never returns null. With no national team, the first list entry wins. With a
            // national team, the first entry whose club is not a nation wins. If neither applies,
            // a Contract built from -1 is returned.
            get
            {
                List<Contract> list = this.Contracts;
                if (list != null && list.Count > 0)
                {
                    // NationalTeam is re-read from memory here. A zero pointer makes it null and
                    // skips the nation filter entirely, so whatever sits at index 0 is returned,
                    // whichever kind of club it has.
                    if (this.NationalTeam == null)
                    {
                        return list[0];
                    }
                    else
                    {
                        // Find returns the first match in list order. If there is none it returns
                        // null, which falls through to the -1 contract below.
                        Contract cont = list.Find((c) => { return !c.Club.IsNation(); });
                        if (cont != null)
                        {
                            return cont;
                        }
                    }

                }
                // HasContract tests IsNull on this fallback to decide whether the staff has a club
                // contract at all.
                return new Contract(-1);
            }
        }

        /// <summary>
        /// Gets the national team contract for this player, if he doesn't have one, null is returned
        /// </summary>
        public Contract NationalTeamContract
        {
            // Returns the first contract whose club reports IsNation() as true. It returns null
            // when the list is empty or holds no such contract; unlike Contract there is no
            // fallback object, so callers must check for null.
            get
            {
                List<Contract> list = this.Contracts;
                if (list != null && list.Count > 0)
                {
                    // tst is always true, so this matches exactly the contracts that Contract
                    // skips when a national team is set.
                    Contract cont = list.Find((c) => { bool tst = true; return c.Club.IsNation() == tst; });
                    if (cont != null)
                    {
                        return cont;
                    }
                }
                return null;
            }
        }
        #endregion
        /// <summary>
        /// Gets or sets the memory address for this staff's contract
        /// </summary>
        [ShowInGUI(false)]
        public int ContractAddress
        {
            // Reads the same word as ContractsListAddress, chosen by the same Gamer and
            // ConfigOffset22 test. The local named offset holds the value read from memory, not an
            // offset.
            get 
            {
                int offset = 0;
                if (OffsetTable.ConfigOffset22 == 0 || !(this is Gamer))
                {
                    offset = ProcessMemory.ReadInt32(this.MemoryAddress + VersionOffsets.historyOffset);
                }
                else
                {
                    offset = ProcessMemory.ReadInt32(this.MemoryAddress + OffsetTable.ConfigOffset22);
                }
                return offset;
            }
            // Writes straight to that word, so the value replaces the array start seen by every
            // contract reader in this class.
            set 
            { 
                if (OffsetTable.ConfigOffset22 == 0 || !(this is Gamer))
                {
                    ProcessMemory.WriteInt32(value, this.MemoryAddress + VersionOffsets.historyOffset);
                }
                else
                {
                    ProcessMemory.WriteInt32(value, this.MemoryAddress + OffsetTable.ConfigOffset22);
                }
            }
        }
        /// <summary>
        /// Gets or sets the team for this staff.
        /// </summary>
        public Team Team
        {
            // The base offset is VersionOffsets.traitOffset. For a Gamer it becomes traitOffset
            // plus ConfigOffset24 when ConfigOffset25 is 0, and ConfigOffset25 alone otherwise.
            // For example, with traitOffset 0x10, ConfigOffset24 8 and ConfigOffset25 0, a Gamer
            // reads at +0x18; a ConfigOffset25 of 0x40 would move it to +0x40.
            get 
            {
                int offset = VersionOffsets.traitOffset;
                if (this is Gamer)
                {
                    if (OffsetTable.ConfigOffset25 == 0)
                    {
                        offset += OffsetTable.ConfigOffset24;
                    }
                    else
                    {
                        offset = OffsetTable.ConfigOffset25;
                    }
                }
                // A zero pointer means there is no team and yields null. Otherwise the pointer is
                // read a second time to build the Team wrapper.
                int final = ProcessMemory.ReadInt32(this.MemoryAddress + offset);
                if (final != 0)
                {
                    return new Team(ProcessMemory.ReadInt32(this.MemoryAddress + offset));
                }
                return null; 
            }
            // Uses the same offset rule as the getter, so the getter reads back whatever this
            // setter writes.
            set 
            {
                int offset = VersionOffsets.traitOffset;
                if (this is Gamer)
                {
                    if (OffsetTable.ConfigOffset25 == 0)
                    {
                        offset += OffsetTable.ConfigOffset24;
                    }
                    else
                    {
                        offset = OffsetTable.ConfigOffset25;
                    }
                }
                // Null clears the slot with 0, which the getter then reports as null again.
                // Otherwise the team's MemoryAddress is stored as the pointer.
                if (value != null)
                {
                    ProcessMemory.WriteInt32(value.MemoryAddress, this.MemoryAddress + offset);
                }
                else
                {
                    ProcessMemory.WriteInt32(0, this.MemoryAddress + offset);
                }
            }
        }
        /// <summary>
        /// Gets or sets the national team for this Staff.
        /// </summary>
        public Team NationalTeam
        {
            // Unlike Team, a Gamer always adds ConfigOffset24 to VersionOffsets.languageOffset;
            // there is no ConfigOffset25-style replacement here.
            get 
            {
                int offset = VersionOffsets.languageOffset;
                if (this is Gamer)
                {
                    offset += OffsetTable.ConfigOffset24;
                }
                // Zero means there is no national team and gives null. Contract relies on this
                // null to decide whether to filter out nation contracts.
                int final = ProcessMemory.ReadInt32(this.MemoryAddress + offset);
                if (final != 0)
                {
                    return new Team(ProcessMemory.ReadInt32(this.MemoryAddress + offset));
                }
                return null; 
            }
            set 
            {
                int offset = VersionOffsets.languageOffset;
                if (this is Gamer)
                {
                    offset += OffsetTable.ConfigOffset24;
                }
                // Null writes 0, so after setting null the next read of Contract stops filtering
                // by nation.
                if (value != null)
                {
                    ProcessMemory.WriteInt32(value.MemoryAddress, this.MemoryAddress + offset);
                }
                else
                {
                    ProcessMemory.WriteInt32(0, this.MemoryAddress + offset);
                }
            }
        }
        /// <summary>
        /// Gets or sets the club job for this staff
        /// </summary>
        public JobType Job
        {
            // Returns Free when there is no contract or the chosen contract's club is a nation.
            // Every mention of this.Contract rebuilds the contract list from memory, so this
            // getter walks that list several times.
            get 
            {
                if (this.HasContract && this.Contract != null && !this.Contract.Club.IsNation())
                {
                    return this.Contract.JobType;
                }
                else
                {
                    return JobType.Free;
                }
            }
            // The write is silently dropped when there is no contract or the contract's club is a
            // nation, so setting Job on a staff without a club contract changes nothing.
            set 
            { 
                if (this.HasContract && !this.Contract.Club.IsNation())
                {
                    this.Contract.JobType = value; 
                }
            }
        }
        /// <summary>
        /// Gets the job at the team for this staff. Formats the contractjob properly
        /// </summary>
        public string TeamJob
        {
            get 
            {
                // Concatenating with String.Empty turns the enum into its member name, or into its
                // number when the value has no named member. The TryParse test below relies on
                // that difference.
                string job = String.Empty + Job;
                int test;
                // For a named value, the two candidates passed to StringStubs.SelectSecond are the
                // name wrapped in braces and the result of StringUtilities.UpperCaseSplit on the
                // name with Environment.NewLine.
                if (!Int32.TryParse(job, out test))
                {
                    job = StringStubs.SelectSecond("{" + job + "}", StringUtilities.UpperCaseSplit(job, Environment.NewLine));
                }
                else
                {
                    // For an unnamed numeric value, the first candidate comes from StringResolver
                    // instead; the second is built from the digits in the same way as above.
                    job = StringStubs.SelectSecond(StringResolver.ResolveString(982715118), StringUtilities.UpperCaseSplit(job, Environment.NewLine));
                }
                return job;
            }
        }
        /// <summary>
        /// Gets the job at the club for this staff. Calls the contract Job
        /// </summary>
        public string ContractJob
        {
            // With no contract this falls back to TeamJob, which then formats JobType.Free,
            // because Job returns Free in that case. With a contract, it returns the contract's
            // own Job text.
            get 
            {
                if (!this.HasContract)
                {
                    return TeamJob;
                }
                else
                {
                    return this.Contract.Job;
                }
            }
        }
        /// <summary>
        /// Gets or sets the national team job for this staff
        /// </summary>
        public JobType NationJob
        {
            // Free when there is no national team contract; otherwise that contract's JobType.
            get
            {
                Contract cont = this.NationalTeamContract;
                if (cont == null)
                {
                    return JobType.Free;
                }
                else
                {
                    return cont.JobType;
                }
            }
            // The write is dropped when NationalTeamContract is null; this setter never creates a
            // contract.
            set
            {
                Contract cont = this.NationalTeamContract;
                if (cont != null)
                {
                    cont.JobType = value;
                }
            }
        }
        /// <summary>
        /// Gets the national team job for this staff as a string. Formats the national team job properly
        /// </summary>
        public string NationalTeamJob
        {
            get
            {
                // Unlike TeamJob there is no numeric check here. The two candidates are the braced
                // enum name and the name prefixed with Staff, for example {Free} and StaffFree for
                // JobType.Free.
                string job = String.Empty + this.NationJob;
                return StringStubs.SelectSecond("{" + job + "}", "Staff" + job);
            }
        }
        /// <summary>
        /// determines whether the staff has a contract with a club
        /// </summary>
        public virtual bool HasContract
        {
            // True exactly when Contract is not judged IsNull, which is what the -1 fallback is
            // tested for. It is virtual, so a subtype may use a different test; Job and
            // ContractJob both depend on it.
            get 
            {
                if (!this.Contract.IsNull)
                {
                    return true;
                }
                return false; 
            }
        }
        /// <summary>
        /// determines whether the staff has a contract with a nation
        /// </summary>
        public virtual bool HasNationalTeamContract
        {
            // NationalTeamContract is fetched twice, and each fetch walks the contract list again.
            // A null result short-circuits before IsNull is read.
            get 
            {
                if (this.NationalTeamContract != null && !this.NationalTeamContract.IsNull)
                {
                    return true;
                }
                return false; 
            }
        }
        #region CA PA Reps
        /// <summary>
        /// Gets or sets the CA for this staff
        /// </summary>
        public virtual int CA
        {
            // CA is a signed 16-bit value at VersionOffsets.positionOffset. isValid accepts it
            // only from 0 to 200, or as 255 paired with a PA of 255.
            get { return ProcessMemory.ReadInt16(MemoryAddress + VersionOffsets.positionOffset); }
            // isValid reads this value back, so writing a CA above the current PA makes the record
            // fail validation.
            set { ProcessMemory.WriteInt16(value, MemoryAddress + VersionOffsets.positionOffset); }
        }
        /// <summary>
        /// Gets or sets the PA for this staff
        /// </summary>
        public virtual int PA
        {
            // PA sits at VersionOffsets.ageOffset. It must be at least CA for isValid to pass,
            // unless both are 255.
            get { return ProcessMemory.ReadInt16(MemoryAddress + VersionOffsets.ageOffset); }
            set { ProcessMemory.WriteInt16(value, MemoryAddress + VersionOffsets.ageOffset); }
        }
        /// <summary>
        /// Gets or sets the world reputation for this staff
        /// </summary>
        public virtual short WorldReputation
        {
            // The three reputations are 16-bit signed values at their own offsets. Unlike CA and
            // PA, isValid does not check them.
            get { return ProcessMemory.ReadInt16(MemoryAddress + VersionOffsets.contractOffset); }
            set { ProcessMemory.WriteInt16(value, MemoryAddress + VersionOffsets.contractOffset); }
        }
        /// <summary>
        /// Gets or sets the current reputation for this staff
        /// </summary>
        public virtual short CurrentReputation
        {
            get { return ProcessMemory.ReadInt16(MemoryAddress + VersionOffsets.clubOffset); }
            set { ProcessMemory.WriteInt16(value, MemoryAddress + VersionOffsets.clubOffset); }
        }

        /// <summary>
        /// Gets or sets the home reputation for this staff
        /// </summary>
        public virtual short HomeReputation
        {
            get { return ProcessMemory.ReadInt16(MemoryAddress + VersionOffsets.nationOffset); }
            set { ProcessMemory.WriteInt16(value, MemoryAddress + VersionOffsets.nationOffset); }
        }
        #endregion
        #region Chairman Attrs, Coaching Attrs
        /// <summary>
        /// Gets attributes for this staff as a chairman
        /// </summary>
        public ChairmanAttributes ChairmanAttributes
        {
            get
            {
                // Reads the pointer at MemoryAddress plus VersionOffsets.pointerSize and wraps it.
                // ChairmanAttributes, CoachingAttributes, StaffMentalAttributes,
                // NonTacticalAttributes and TacticalAttributes are all built from this same
                // pointer, as different wrapper types over one address.
                return new ChairmanAttributes(ProcessMemory.ReadInt32(MemoryAddress + VersionOffsets.pointerSize));
            }
        }
        /// <summary>
        /// Gets attributes on coaching for this staff
        /// </summary>
        public virtual CoachingAttributes CoachingAttributes
        {
            get
            {
                // A new wrapper is built on every access. The star setters, which write several
                // fields, therefore call this getter once per field and re-read the pointer each
                // time.
                return new CoachingAttributes(ProcessMemory.ReadInt32(MemoryAddress + VersionOffsets.pointerSize));
            }
        }
        /// <summary>
        /// Gets attributes related to mental staff attributes for this staff
        /// </summary>
        public StaffMentalAttributes StaffMentalAttributes
        {
            get
            {
                // Determination, Motivating and LevelOfDiscipline come from this wrapper and feed
                // every star rating below. Writing them through one star setter therefore changes
                // all the other ratings too.
                return new StaffMentalAttributes(ProcessMemory.ReadInt32(MemoryAddress + VersionOffsets.pointerSize));
            }
        }
        /// <summary>
        /// Gets personality info for this staff
        /// </summary>
        public PersonalityAttributes StaffPersonality
        {
            get
            {
                // Unlike the attribute wrappers above, this one is built from the pointer at
                // VersionOffsets.squadOffset.
                return new PersonalityAttributes(ProcessMemory.ReadInt32(MemoryAddress + VersionOffsets.squadOffset));
            }
        }
        /// <summary>
        /// Gets attributes related to non-tactical info for this staff
        /// </summary>
        public NonTacticalAttributes NonTacticalAttributes
        {
            get
            {
                // Also built from the pointer at VersionOffsets.pointerSize, as a new wrapper on
                // each call.
                return new NonTacticalAttributes(ProcessMemory.ReadInt32(MemoryAddress + VersionOffsets.pointerSize));
            }
        }
        /// <summary>
        /// Gets attributes related to roles for this staff
        /// </summary>
        public virtual RolesAttributes RolesAttributes
        {
            get
            {
                // Roles use their own pointer at VersionOffsets.attributeOffset. The property is
                // virtual, so a subtype can point elsewhere.
                return new RolesAttributes(ProcessMemory.ReadInt32(MemoryAddress + VersionOffsets.attributeOffset));
            }
        }
        /// <summary>
        /// Gets attributes related to manager-specific attributes for this staff
        /// </summary>
        public CoachTacticalAttributes TacticalAttributes
        {
            get
            {
                // Same pointer as the other pointerSize wrappers, wrapped here as
                // CoachTacticalAttributes.
                return new CoachTacticalAttributes(ProcessMemory.ReadInt32(MemoryAddress + VersionOffsets.pointerSize));
            }
        }
        #endregion
        #region Knowledge
        /// <summary>
        /// Gets the number of knowledge values for this staff
        /// </summary>
        public virtual byte KnowledgeTotal
        {
            get 
            {
                // Dereferences the knowledge pointer first, hands the result to GetRecordCount
                // with stride 4, then truncates the count to byte.
                int knowledgePtr = ProcessMemory.ReadInt32(MemoryAddress + VersionOffsets.nameOffset);
                return (byte)ProcessMemory.GetRecordCount(knowledgePtr, 4);
            }
        }
        public virtual int KnowledgeAddress
        {
            // The raw pointer stored at VersionOffsets.nameOffset; KnowledgeTotal dereferences
            // this same word.
            get { return ProcessMemory.ReadInt32(MemoryAddress + VersionOffsets.nameOffset); }
        }
        /// <summary>
        /// Gets a list of knowledge values for this staff
        /// </summary>
        public virtual List<Knowledge> Knowledge
        {
            get
            {
                int i;
                // Returns null rather than an empty list when the count reaches 100 or more, so
                // callers must check for null, unlike with Contracts.
                int totalCount = KnowledgeTotal;
                if (totalCount < 100)
                {
                    // The array start is read at KnowledgeAddress plus 4 minus
                    // VersionOffsets.intSize, so the exact word depends on that version value.
                    // Entries then follow in 4-byte steps.
                    int memAddy = ProcessMemory.ReadInt32(KnowledgeAddress + 4 - VersionOffsets.intSize);
                    List<Knowledge> conts = new List<Knowledge>();
                    for (i = 0; i < totalCount; i++)
                    {
                        // Each entry is a 4-byte pointer turned into a Knowledge wrapper.
                        conts.Add(new Knowledge(ProcessMemory.ReadInt32(memAddy + (i * 0x04))));
                    }
                    return conts;
                }
                return null;
            }
        }
        #endregion
        #region Stars Ratings
        /// <summary>
        /// Gets or sets the star rating for this staff in aerobics.
        /// Setting sets the fitness, determination, motivatingand lvlofdiscipline ratings as follows :
        ///
        /// eg. Stars= 3
        /// fitness goes to 10, 
        /// </summary>
        [ShowInGUI(false)]
        public byte Stars_Strength_Aerobics
        {
            get
            {
                // The score is Fitness times 9 plus twice the sum of Determination, Motivating and
                // LevelOfDiscipline. It is banded every 30 points, from 120 for 2 stars to 270 for
                // 7. With all values at 10 the score is 90 + 60 = 150, which is 3 stars.
                int mentalValues = this.StaffMentalAttributes.Determination + this.StaffMentalAttributes.Motivating + this.StaffMentalAttributes.LevelOfDiscipline;
                int val = this.CoachingAttributes.Fitness * 9 +
                    mentalValues * 2;
                // Bands are checked from the top, so the first threshold met wins. Anything under
                // 120 is 1 star, including a score of 0.
                if (val >= 270)
                {
                    return 7;
                }
                else if (val >= 240)
                {
                    return 6;
                }
                else if (val >= 210)
                {
                    return 5;
                }
                else if (val >= 180)
                {
                    return 4;
                }
                else if (val >= 150)
                {
                    return 3;
                }
                else if (val >= 120)
                {
                    return 2;
                }
                return 1;
            }
            // Writes only when no entry in DataLoader.binViewerBufferStaffs has this
            // MemoryAddress; for a staff found there the setter does nothing. A value outside 1 to
            // 7 matches no case and also writes nothing.
            set
            {
                Staff fromList = DataLoader.binViewerBufferStaffs.Find((m) => { return m.MemoryAddress == this.MemoryAddress; });
                if (fromList == null)
                {
                    // Each case sets Fitness and the three mental fields to one number, chosen so
                    // the getter lands exactly on a band edge. For example, 16 gives 16*9 + 48*2 =
                    // 240, which is 6 stars. Because the mental fields are shared, this also moves
                    // every other star rating.
                    switch (value)
                    {
                        case 7:
                            {
                                this.CoachingAttributes.Fitness = 20;
                                this.StaffMentalAttributes.Determination = 20;
                                this.StaffMentalAttributes.Motivating = 20;
                                this.StaffMentalAttributes.LevelOfDiscipline = 20;
                                break;
                            }
                        case 6:
                            {
                                this.CoachingAttributes.Fitness = 16;
                                this.StaffMentalAttributes.Determination = 16;
                                this.StaffMentalAttributes.Motivating = 16;
                                this.StaffMentalAttributes.LevelOfDiscipline = 16;
                                break;
                            }
                        case 5:
                            {
                                this.CoachingAttributes.Fitness = 14;
                                this.StaffMentalAttributes.Determination = 14;
                                this.StaffMentalAttributes.Motivating = 14;
                                this.StaffMentalAttributes.LevelOfDiscipline = 14;
                                break;
                            }
                        case 4:
                            {
                                this.CoachingAttributes.Fitness = 12;
                                this.StaffMentalAttributes.Determination = 12;
                                this.StaffMentalAttributes.Motivating = 12;
                                this.StaffMentalAttributes.LevelOfDiscipline = 12;
                                break;
                            }
                        case 3:
                            {
                                this.CoachingAttributes.Fitness = 10;
                                this.StaffMentalAttributes.Determination = 10;
                                this.StaffMentalAttributes.Motivating = 10;
                                this.StaffMentalAttributes.LevelOfDiscipline = 10;
                                break;
                            }
                        case 2:
                            {
                                this.CoachingAttributes.Fitness = 8;
                                this.StaffMentalAttributes.Determination = 8;
                                this.StaffMentalAttributes.Motivating = 8;
                                this.StaffMentalAttributes.LevelOfDiscipline = 8;
                                break;
                            }
                        case 1:
                            {
                                this.CoachingAttributes.Fitness = 6;
                                this.StaffMentalAttributes.Determination = 6;
                                this.StaffMentalAttributes.Motivating = 6;
                                this.StaffMentalAttributes.LevelOfDiscipline = 6;
                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the star rating for this staff in Goalkeeping.
        /// </summary>
        [ShowInGUI(false)]
        public byte Stars_Goalkeeper
        {
            get
            {
                // The score is twice Goalkeepers plus the three mental fields, banded every 10
                // points from 40 for 2 stars to 90 for 7. With all values at 12 the score is 24 +
                // 36 = 60, which is 4 stars.
                int mentalValues = this.StaffMentalAttributes.Determination + this.StaffMentalAttributes.Motivating + this.StaffMentalAttributes.LevelOfDiscipline;
                int val = this.CoachingAttributes.Goalkeepers * 2 +
                    mentalValues;
                // Checked from 90 down. A score under 40 falls through to 1 star, never 0.
                if (val >= 90)
                {
                    return 7;
                }
                else if (val >= 80)
                {
                    return 6;
                }
                else if (val >= 70)
                {
                    return 5;
                }
                else if (val >= 60)
                {
                    return 4;
                }
                else if (val >= 50)
                {
                    return 3;
                }
                else if (val >= 40)
                {
                    return 2;
                }
                return 1;
            }
            set
            {

                // Same guard as the other star setters: a staff found in
                // DataLoader.binViewerBufferStaffs is left untouched.
                Staff fromList = DataLoader.binViewerBufferStaffs.Find((m) => { return m.MemoryAddress == this.MemoryAddress; });
                if (fromList == null)
                {

                    // Every field moves to the same number, so the score is five times that
                    // number. For example, 14 gives 70 and reads back as 5 stars, and 6 gives 30
                    // and reads back as 1.
                    switch (value)
                    {
                        case 7:
                            {
                                this.CoachingAttributes.Goalkeepers = 20;
                                this.StaffMentalAttributes.Determination = 20;
                                this.StaffMentalAttributes.Motivating = 20;
                                this.StaffMentalAttributes.LevelOfDiscipline = 20;
                                break;
                            }
                        case 6:
                            {
                                this.CoachingAttributes.Goalkeepers = 16;
                                this.StaffMentalAttributes.Determination = 16;
                                this.StaffMentalAttributes.Motivating = 16;
                                this.StaffMentalAttributes.LevelOfDiscipline = 16;
                                break;
                            }
                        case 5:
                            {
                                this.CoachingAttributes.Goalkeepers = 14;
                                this.StaffMentalAttributes.Determination = 14;
                                this.StaffMentalAttributes.Motivating = 14;
                                this.StaffMentalAttributes.LevelOfDiscipline = 14;
                                break;
                            }
                        case 4:
                            {
                                this.CoachingAttributes.Goalkeepers = 12;
                                this.StaffMentalAttributes.Determination = 12;
                                this.StaffMentalAttributes.Motivating = 12;
                                this.StaffMentalAttributes.LevelOfDiscipline = 12;
                                break;
                            }
                        case 3:
                            {
                                this.CoachingAttributes.Goalkeepers = 10;
                                this.StaffMentalAttributes.Determination = 10;
                                this.StaffMentalAttributes.Motivating = 10;
                                this.StaffMentalAttributes.LevelOfDiscipline = 10;
                                break;
                            }
                        case 2:
                            {
                                this.CoachingAttributes.Goalkeepers = 8;
                                this.StaffMentalAttributes.Determination = 8;
                                this.StaffMentalAttributes.Motivating = 8;
                                this.StaffMentalAttributes.LevelOfDiscipline = 8;
                                break;
                            }
                        case 1:
                            {
                                this.CoachingAttributes.Goalkeepers = 6;
                                this.StaffMentalAttributes.Determination = 6;
                                this.StaffMentalAttributes.Motivating = 6;
                                this.StaffMentalAttributes.LevelOfDiscipline = 6;
                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the star rating for this staff in tactics
        /// </summary>
        [ShowInGUI(false)]
        public byte Stars_Tactics
        {
            get
            {
                // Same weights as goalkeeping, with Tactical in place of Goalkeepers. Tactical 20
                // with the mental fields at 10 gives 40 + 30 = 70, which is 5 stars.
                int mentalValues = this.StaffMentalAttributes.Determination + this.StaffMentalAttributes.Motivating + this.StaffMentalAttributes.LevelOfDiscipline;
                int val = this.CoachingAttributes.Tactical * 2 +
                    mentalValues;
                // The same 10-point bands as goalkeeping apply here.
                if (val >= 90)
                {
                    return 7;
                }
                else if (val >= 80)
                {
                    return 6;
                }
                else if (val >= 70)
                {
                    return 5;
                }
                else if (val >= 60)
                {
                    return 4;
                }
                else if (val >= 50)
                {
                    return 3;
                }
                else if (val >= 40)
                {
                    return 2;
                }
                return 1;
            }
            // Tactical is also read by Stars_Defense and Stars_Attack. Setting this rating
            // therefore shifts those two, as well as every rating that uses the mental fields.
            set
            {
                Staff fromList = DataLoader.binViewerBufferStaffs.Find((m) => { return m.MemoryAddress == this.MemoryAddress; });
                if (fromList == null)
                {
                    switch (value)
                    {
                        case 7:
                            {
                                this.CoachingAttributes.Tactical = 20;
                                this.StaffMentalAttributes.Determination = 20;
                                this.StaffMentalAttributes.Motivating = 20;
                                this.StaffMentalAttributes.LevelOfDiscipline = 20;
                                break;
                            }
                        case 6:
                            {
                                this.CoachingAttributes.Tactical = 16;
                                this.StaffMentalAttributes.Determination = 16;
                                this.StaffMentalAttributes.Motivating = 16;
                                this.StaffMentalAttributes.LevelOfDiscipline = 16;
                                break;
                            }
                        case 5:
                            {
                                this.CoachingAttributes.Tactical = 14;
                                this.StaffMentalAttributes.Determination = 14;
                                this.StaffMentalAttributes.Motivating = 14;
                                this.StaffMentalAttributes.LevelOfDiscipline = 14;
                                break;
                            }
                        case 4:
                            {
                                this.CoachingAttributes.Tactical = 12;
                                this.StaffMentalAttributes.Determination = 12;
                                this.StaffMentalAttributes.Motivating = 12;
                                this.StaffMentalAttributes.LevelOfDiscipline = 12;
                                break;
                            }
                        case 3:
                            {
                                this.CoachingAttributes.Tactical = 10;
                                this.StaffMentalAttributes.Determination = 10;
                                this.StaffMentalAttributes.Motivating = 10;
                                this.StaffMentalAttributes.LevelOfDiscipline = 10;
                                break;
                            }
                        case 2:
                            {
                                this.CoachingAttributes.Tactical = 8;
                                this.StaffMentalAttributes.Determination = 8;
                                this.StaffMentalAttributes.Motivating = 8;
                                this.StaffMentalAttributes.LevelOfDiscipline = 8;
                                break;
                            }
                        case 1:
                            {
                                this.CoachingAttributes.Tactical = 6;
                                this.StaffMentalAttributes.Determination = 6;
                                this.StaffMentalAttributes.Motivating = 6;
                                this.StaffMentalAttributes.LevelOfDiscipline = 6;
                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the star rating for this staff in ball-control
        /// </summary>
        [ShowInGUI(false)]
        public byte Stars_Ball_Control
        {
            get
            {
                // Technical counts 6 times, Mental 3 times and the mental sum twice. With all
                // fields equal, the score is 15 times that value, so 12 gives 180, which is 4
                // stars.
                int mentalValues = this.StaffMentalAttributes.Determination + this.StaffMentalAttributes.Motivating + this.StaffMentalAttributes.LevelOfDiscipline;
                int val = this.CoachingAttributes.Technical * 6 +
                    this.CoachingAttributes.Mental * 3 +
                    mentalValues * 2;
                // Same 30-point bands as Stars_Strength_Aerobics.
                if (val >= 270)
                {
                    return 7;
                }
                else if (val >= 240)
                {
                    return 6;
                }
                else if (val >= 210)
                {
                    return 5;
                }
                else if (val >= 180)
                {
                    return 4;
                }
                else if (val >= 150)
                {
                    return 3;
                }
                else if (val >= 120)
                {
                    return 2;
                }
                return 1;
            }
            // Also writes CoachingAttributes.Mental, which Stars_Set_Pieces reads, and Technical,
            // which Stars_Shooting and Stars_Set_Pieces read.
            set
            {
                Staff fromList = DataLoader.binViewerBufferStaffs.Find((m) => { return m.MemoryAddress == this.MemoryAddress; });
                if (fromList == null)
                {
                    switch (value)
                    {
                        case 7:
                            {
                                this.CoachingAttributes.Technical = 20;
                                this.CoachingAttributes.Mental = 20;
                                this.StaffMentalAttributes.Determination = 20;
                                this.StaffMentalAttributes.Motivating = 20;
                                this.StaffMentalAttributes.LevelOfDiscipline = 20;
                                break;
                            }
                        case 6:
                            {
                                this.CoachingAttributes.Technical = 16;
                                this.CoachingAttributes.Mental = 16;
                                this.StaffMentalAttributes.Determination = 16;
                                this.StaffMentalAttributes.Motivating = 16;
                                this.StaffMentalAttributes.LevelOfDiscipline = 16;
                                break;
                            }
                        case 5:
                            {
                                this.CoachingAttributes.Technical = 14;
                                this.CoachingAttributes.Mental = 14;
                                this.StaffMentalAttributes.Determination = 14;
                                this.StaffMentalAttributes.Motivating = 14;
                                this.StaffMentalAttributes.LevelOfDiscipline = 14;
                                break;
                            }
                        case 4:
                            {
                                this.CoachingAttributes.Technical = 12;
                                this.CoachingAttributes.Mental = 12;
                                this.StaffMentalAttributes.Determination = 12;
                                this.StaffMentalAttributes.Motivating = 12;
                                this.StaffMentalAttributes.LevelOfDiscipline = 12;
                                break;
                            }
                        case 3:
                            {
                                this.CoachingAttributes.Technical = 10;
                                this.CoachingAttributes.Mental = 10;
                                this.StaffMentalAttributes.Determination = 10;
                                this.StaffMentalAttributes.Motivating = 10;
                                this.StaffMentalAttributes.LevelOfDiscipline = 10;
                                break;
                            }
                        case 2:
                            {
                                this.CoachingAttributes.Technical = 8;
                                this.CoachingAttributes.Mental = 8;
                                this.StaffMentalAttributes.Determination = 8;
                                this.StaffMentalAttributes.Motivating = 8;
                                this.StaffMentalAttributes.LevelOfDiscipline = 8;
                                break;
                            }
                        case 1:
                            {
                                this.CoachingAttributes.Technical = 6;
                                this.CoachingAttributes.Mental = 6;
                                this.StaffMentalAttributes.Determination = 6;
                                this.StaffMentalAttributes.Motivating = 6;
                                this.StaffMentalAttributes.LevelOfDiscipline = 6;
                                break;
                            }
                    }
                }
            }
        }
        /// <summary>
        /// Gets or sets the star rating for this staff in defence
        /// </summary>
        [ShowInGUI(false)]
        public byte Stars_Defense
        {
            get
            {
                // Defending counts 8 times, and Tactical plus the mental sum count 3 times each.
                // The score is banded every 40 points, from 160 for 2 stars to 360 for 7. With all
                // fields at 10 the score is 80 + 120 = 200, which is 3 stars.
                int mentalValues = this.StaffMentalAttributes.Determination + this.StaffMentalAttributes.Motivating + this.StaffMentalAttributes.LevelOfDiscipline;
                int val = this.CoachingAttributes.Defending * 8 +
                    (this.CoachingAttributes.Tactical + mentalValues) * 3;
                // Bands are 40 apart here. The weights sum to 20 per attribute point, so that is
                // the same two-point step as the other ratings, whose weights sum to 15 or 5 per
                // point on 30- or 10-point bands.
                if (val >= 360)
                {
                    return 7;
                }
                else if (val >= 320)
                {
                    return 6;
                }
                else if (val >= 280)
                {
                    return 5;
                }
                else if (val >= 240)
                {
                    return 4;
                }
                else if (val >= 200)
                {
                    return 3;
                }
                else if (val >= 160)
                {
                    return 2;
                }
                return 1;
            }
            // With all five fields equal, the score is 20 times the value, so each case value hits
            // its band exactly. For example, 14 gives 280 and reads back as 5 stars.
            set
            {
                Staff fromList = DataLoader.binViewerBufferStaffs.Find((m) => { return m.MemoryAddress == this.MemoryAddress; });
                if (fromList == null)
                {
                    switch (value)
                    {
                        case 7:
                            {
                                this.CoachingAttributes.Defending = 20;
                                this.CoachingAttributes.Tactical = 20;
                                this.StaffMentalAttributes.Determination = 20;
                                this.StaffMentalAttributes.Motivating = 20;
                                this.StaffMentalAttributes.LevelOfDiscipline = 20;
                                break;
                            }
                        case 6:
                            {
                                this.CoachingAttributes.Defending = 16;
                                this.CoachingAttributes.Tactical = 16;
                                this.StaffMentalAttributes.Determination = 16;
                                this.StaffMentalAttributes.Motivating = 16;
                                this.StaffMentalAttributes.LevelOfDiscipline = 16;
                                break;
                            }
                        case 5:
                            {
                                this.CoachingAttributes.Defending = 14;
                                this.CoachingAttributes.Tactical = 14;
                                this.StaffMentalAttributes.Determination = 14;
                                this.StaffMentalAttributes.Motivating = 14;
                                this.StaffMentalAttributes.LevelOfDiscipline = 14;
                                break;
                            }
                        case 4:
                            {
                                this.CoachingAttributes.Defending = 12;
                                this.CoachingAttributes.Tactical = 12;
                                this.StaffMentalAttributes.Determination = 12;
                                this.StaffMentalAttributes.Motivating = 12;
                                this.StaffMentalAttributes.LevelOfDiscipline = 12;
                                break;
                            }
                        case 3:
                            {
                                this.CoachingAttributes.Defending = 10;
                                this.CoachingAttributes.Tactical = 10;
                                this.StaffMentalAttributes.Determination = 10;
                                this.StaffMentalAttributes.Motivating = 10;
                                this.StaffMentalAttributes.LevelOfDiscipline = 10;
                                break;
                            }
                        case 2:
                            {
                                this.CoachingAttributes.Defending = 8;
                                this.CoachingAttributes.Tactical = 8;
                                this.StaffMentalAttributes.Determination = 8;
                                this.StaffMentalAttributes.Motivating = 8;
                                this.StaffMentalAttributes.LevelOfDiscipline = 8;
                                break;
                            }
                        case 1:
                            {
                                this.CoachingAttributes.Defending = 6;
                                this.CoachingAttributes.Tactical = 6;
                                this.StaffMentalAttributes.Determination = 6;
                                this.StaffMentalAttributes.Motivating = 6;
                                this.StaffMentalAttributes.LevelOfDiscipline = 6;
                                break;
                            }
                    }
                }
            }
        }
        /// <summary>
        /// Gets or sets the star rating for this staff in attack
        /// </summary>
        [ShowInGUI(false)]
        public byte Stars_Attack
        {
            get
            {
                // Attacking counts 6 times, Tactical 3 times and the mental sum twice. With
                // Attacking 20, Tactical 10 and the mental fields at 10, the score is 120 + 30 +
                // 60 = 210, which is 5 stars.
                int mentalValues = this.StaffMentalAttributes.Determination + this.StaffMentalAttributes.Motivating + this.StaffMentalAttributes.LevelOfDiscipline;
                int val = this.CoachingAttributes.Attacking * 6 +
                    this.CoachingAttributes.Tactical * 3 +
                    mentalValues * 2;
                // Checked from 270 down on the same 30-point bands as ball control.
                if (val >= 270)
                {
                    return 7;
                }
                else if (val >= 240)
                {
                    return 6;
                }
                else if (val >= 210)
                {
                    return 5;
                }
                else if (val >= 180)
                {
                    return 4;
                }
                else if (val >= 150)
                {
                    return 3;
                }
                else if (val >= 120)
                {
                    return 2;
                }
                return 1;
            }
            // Writes Attacking and Tactical. Stars_Shooting, Stars_Set_Pieces, Stars_Tactics and
            // Stars_Defense also read those fields, so this setter moves those ratings too.
            set
            {
                Staff fromList = DataLoader.binViewerBufferStaffs.Find((m) => { return m.MemoryAddress == this.MemoryAddress; });
                if (fromList == null)
                {
                    switch (value)
                    {
                        case 7:
                            {
                                this.CoachingAttributes.Attacking = 20;
                                this.CoachingAttributes.Tactical = 20;
                                this.StaffMentalAttributes.Determination = 20;
                                this.StaffMentalAttributes.Motivating = 20;
                                this.StaffMentalAttributes.LevelOfDiscipline = 20;
                                break;
                            }
                        case 6:
                            {
                                this.CoachingAttributes.Attacking = 16;
                                this.CoachingAttributes.Tactical = 16;
                                this.StaffMentalAttributes.Determination = 16;
                                this.StaffMentalAttributes.Motivating = 16;
                                this.StaffMentalAttributes.LevelOfDiscipline = 16;
                                break;
                            }
                        case 5:
                            {
                                this.CoachingAttributes.Attacking = 14;
                                this.CoachingAttributes.Tactical = 14;
                                this.StaffMentalAttributes.Determination = 14;
                                this.StaffMentalAttributes.Motivating = 14;
                                this.StaffMentalAttributes.LevelOfDiscipline = 14;
                                break;
                            }
                        case 4:
                            {
                                this.CoachingAttributes.Attacking = 12;
                                this.CoachingAttributes.Tactical = 12;
                                this.StaffMentalAttributes.Determination = 12;
                                this.StaffMentalAttributes.Motivating = 12;
                                this.StaffMentalAttributes.LevelOfDiscipline = 12;
                                break;
                            }
                        case 3:
                            {
                                this.CoachingAttributes.Attacking = 10;
                                this.CoachingAttributes.Tactical = 10;
                                this.StaffMentalAttributes.Determination = 10;
                                this.StaffMentalAttributes.Motivating = 10;
                                this.StaffMentalAttributes.LevelOfDiscipline = 10;
                                break;
                            }
                        case 2:
                            {
                                this.CoachingAttributes.Attacking = 8;
                                this.CoachingAttributes.Tactical = 8;
                                this.StaffMentalAttributes.Determination = 8;
                                this.StaffMentalAttributes.Motivating = 8;
                                this.StaffMentalAttributes.LevelOfDiscipline = 8;
                                break;
                            }
                        case 1:
                            {
                                this.CoachingAttributes.Attacking = 6;
                                this.CoachingAttributes.Tactical = 6;
                                this.StaffMentalAttributes.Determination = 6;
                                this.StaffMentalAttributes.Motivating = 6;
                                this.StaffMentalAttributes.LevelOfDiscipline = 6;
                                break;
                            }
                    }
                }
            }
        }
        /// <summary>
        /// Gets or sets the star rating for this staff in shooting
        /// </summary>
        [ShowInGUI(false)]
        public byte Stars_Shooting
        {
            get
            {
                // Technical counts 6 times, Attacking 3 times and the mental sum twice. With
                // Technical 16, Attacking 8 and the mental fields at 12, the score is 96 + 24 + 72
                // = 192, which clears 180 for 4 stars.
                int mentalValues = this.StaffMentalAttributes.Determination + this.StaffMentalAttributes.Motivating + this.StaffMentalAttributes.LevelOfDiscipline;
                int val = this.CoachingAttributes.Technical * 6 +
                    this.CoachingAttributes.Attacking * 3 +
                    mentalValues * 2;
                if (val >= 270)
                {
                    return 7;
                }
                else if (val >= 240)
                {
                    return 6;
                }
                else if (val >= 210)
                {
                    return 5;
                }
                else if (val >= 180)
                {
                    return 4;
                }
                else if (val >= 150)
                {
                    return 3;
                }
                else if (val >= 120)
                {
                    return 2;
                }
                return 1;
            }
            // Same guard and case table as the other star setters, applied to Technical and
            // Attacking.
            set
            {
                Staff fromList = DataLoader.binViewerBufferStaffs.Find((m) => { return m.MemoryAddress == this.MemoryAddress; });
                if (fromList == null)
                {
                    switch (value)
                    {
                        case 7:
                            {
                                this.CoachingAttributes.Technical = 20;
                                this.CoachingAttributes.Attacking = 20;
                                this.StaffMentalAttributes.Determination = 20;
                                this.StaffMentalAttributes.Motivating = 20;
                                this.StaffMentalAttributes.LevelOfDiscipline = 20;
                                break;
                            }
                        case 6:
                            {
                                this.CoachingAttributes.Technical = 16;
                                this.CoachingAttributes.Attacking = 16;
                                this.StaffMentalAttributes.Determination = 16;
                                this.StaffMentalAttributes.Motivating = 16;
                                this.StaffMentalAttributes.LevelOfDiscipline = 16;
                                break;
                            }
                        case 5:
                            {
                                this.CoachingAttributes.Technical = 14;
                                this.CoachingAttributes.Attacking = 14;
                                this.StaffMentalAttributes.Determination = 14;
                                this.StaffMentalAttributes.Motivating = 14;
                                this.StaffMentalAttributes.LevelOfDiscipline = 14;
                                break;
                            }
                        case 4:
                            {
                                this.CoachingAttributes.Technical = 12;
                                this.CoachingAttributes.Attacking = 12;
                                this.StaffMentalAttributes.Determination = 12;
                                this.StaffMentalAttributes.Motivating = 12;
                                this.StaffMentalAttributes.LevelOfDiscipline = 12;
                                break;
                            }
                        case 3:
                            {
                                this.CoachingAttributes.Technical = 10;
                                this.CoachingAttributes.Attacking = 10;
                                this.StaffMentalAttributes.Determination = 10;
                                this.StaffMentalAttributes.Motivating = 10;
                                this.StaffMentalAttributes.LevelOfDiscipline = 10;
                                break;
                            }
                        case 2:
                            {
                                this.CoachingAttributes.Technical = 8;
                                this.CoachingAttributes.Attacking = 8;
                                this.StaffMentalAttributes.Determination = 8;
                                this.StaffMentalAttributes.Motivating = 8;
                                this.StaffMentalAttributes.LevelOfDiscipline = 8;
                                break;
                            }
                        case 1:
                            {
                                this.CoachingAttributes.Technical = 6;
                                this.CoachingAttributes.Attacking = 6;
                                this.StaffMentalAttributes.Determination = 6;
                                this.StaffMentalAttributes.Motivating = 6;
                                this.StaffMentalAttributes.LevelOfDiscipline = 6;
                                break;
                            }
                    }
                }
            }
        }
        /// <summary>
        /// Gets or sets the star rating for this staff in set-pieces
        /// </summary>
        [ShowInGUI(false)]
        public byte Stars_Set_Pieces
        {
            get
            {
                // Attacking, Mental and Technical are summed and tripled, and the mental sum is
                // doubled. With all six fields at 8 the score is 72 + 48 = 120, exactly the edge
                // for 2 stars.
                int mentalValues = this.StaffMentalAttributes.Determination + this.StaffMentalAttributes.Motivating + this.StaffMentalAttributes.LevelOfDiscipline;
                int val = (this.CoachingAttributes.Attacking +
                    this.CoachingAttributes.Mental +
                    this.CoachingAttributes.Technical) * 3 +
                    mentalValues * 2;
                if (val >= 270)
                {
                    return 7;
                }
                else if (val >= 240)
                {
                    return 6;
                }
                else if (val >= 210)
                {
                    return 5;
                }
                else if (val >= 180)
                {
                    return 4;
                }
                else if (val >= 150)
                {
                    return 3;
                }
                else if (val >= 120)
                {
                    return 2;
                }
                return 1;
            }
            set
            {

                // Looks up DataLoader.binViewerBufferStaffs by MemoryAddress. Only a staff absent
                // from that list gets its six fields written.
                Staff fromList = DataLoader.binViewerBufferStaffs.Find((m) => { return m.MemoryAddress == this.MemoryAddress; });

                if (fromList == null)
                {
                    switch (value)
                    {
                        case 7:
                            {
                                this.CoachingAttributes.Attacking = 20;
                                this.CoachingAttributes.Mental = 20;
                                this.CoachingAttributes.Technical = 20;
                                this.StaffMentalAttributes.Determination = 20;
                                this.StaffMentalAttributes.Motivating = 20;
                                this.StaffMentalAttributes.LevelOfDiscipline = 20;
                                break;
                            }
                        case 6:
                            {
                                this.CoachingAttributes.Attacking = 16;
                                this.CoachingAttributes.Mental = 16;
                                this.CoachingAttributes.Technical = 16;
                                this.StaffMentalAttributes.Determination = 16;
                                this.StaffMentalAttributes.Motivating = 16;
                                this.StaffMentalAttributes.LevelOfDiscipline = 16;
                                break;
                            }
                        case 5:
                            {
                                this.CoachingAttributes.Attacking = 14;
                                this.CoachingAttributes.Mental = 14;
                                this.CoachingAttributes.Technical = 14;
                                this.StaffMentalAttributes.Determination = 14;
                                this.StaffMentalAttributes.Motivating = 14;
                                this.StaffMentalAttributes.LevelOfDiscipline = 14;
                                break;
                            }
                        case 4:
                            {
                                this.CoachingAttributes.Attacking = 12;
                                this.CoachingAttributes.Mental = 12;
                                this.CoachingAttributes.Technical = 12;
                                this.StaffMentalAttributes.Determination = 12;
                                this.StaffMentalAttributes.Motivating = 12;
                                this.StaffMentalAttributes.LevelOfDiscipline = 12;
                                break;
                            }
                        case 3:
                            {
                                this.CoachingAttributes.Attacking = 10;
                                this.CoachingAttributes.Mental = 10;
                                this.CoachingAttributes.Technical = 10;
                                this.StaffMentalAttributes.Determination = 10;
                                this.StaffMentalAttributes.Motivating = 10;
                                this.StaffMentalAttributes.LevelOfDiscipline = 10;
                                break;
                            }
                        case 2:
                            {
                                this.CoachingAttributes.Attacking = 8;
                                this.CoachingAttributes.Mental = 8;
                                this.CoachingAttributes.Technical = 8;
                                this.StaffMentalAttributes.Determination = 8;
                                this.StaffMentalAttributes.Motivating = 8;
                                this.StaffMentalAttributes.LevelOfDiscipline = 8;
                                break;
                            }
                        case 1:
                            {
                                this.CoachingAttributes.Attacking = 6;
                                this.CoachingAttributes.Mental = 6;
                                this.CoachingAttributes.Technical = 6;
                                this.StaffMentalAttributes.Determination = 6;
                                this.StaffMentalAttributes.Motivating = 6;
                                this.StaffMentalAttributes.LevelOfDiscipline = 6;
                                break;
                            }
                    }
                }
            }
        }

        #endregion
        #region Formations
        /// <summary>
        /// Gets or sets the staff's preferred formation
        /// </summary>
        [InternationalizedName("PreferredFormation")]
        public virtual byte PreferedFormation
        {
            // Each formation is a single byte at its own VersionOffsets field. The setter writes
            // that byte as given, with no range check.
            get { return ProcessMemory.ReadByte(MemoryAddress + VersionOffsets.roleOffset); }
            set { ProcessMemory.WriteByte(value, MemoryAddress + VersionOffsets.roleOffset); }
        }
        /// <summary>
        /// Gets or sets the staff's second preferred formation
        /// </summary>
        [InternationalizedName("SecondPreferredFormation")]
        public virtual byte SecondPreferedFormation
        {
            get { return ProcessMemory.ReadByte(MemoryAddress + VersionOffsets.skillOffset); }
            set { ProcessMemory.WriteByte(value, MemoryAddress + VersionOffsets.skillOffset); }
        }
        /// <summary>
        /// Gets or sets the staff's defensive formation
        /// </summary>
        [InternationalizedName("DefensiveFormation")]
        public virtual byte DefensiveFormation
        {
            get { return ProcessMemory.ReadByte(MemoryAddress + VersionOffsets.moodOffset); }
            set { ProcessMemory.WriteByte(value, MemoryAddress + VersionOffsets.moodOffset); }
        }
        /// <summary>
        /// Gets or sets the staff's attacking formation
        /// </summary>
        [InternationalizedName("AttackingFormation")]
        public virtual byte AttackingFormation
        {
            get { return ProcessMemory.ReadByte(MemoryAddress + VersionOffsets.formOffset); }
            set { ProcessMemory.WriteByte(value, MemoryAddress + VersionOffsets.formOffset); }
        }
        #endregion
        #region Tendencies
        /// <summary>
        /// Gets a list of tendencies for this staff. Formats automatically
        /// </summary>
        public virtual List<Tendency> Tendencies
        {
            get
            {
                int i;
                // Reads the tendency pointer at VersionOffsets.statusOffset and counts records
                // from it with stride 4. It then reads the array start from that same pointer,
                // whereas Knowledge reads its array start at a version-adjusted address.
                int memAddress = ProcessMemory.ReadInt32(MemoryAddress + VersionOffsets.statusOffset);
                byte totalCount = (byte)ProcessMemory.GetRecordCount(memAddress, 4);
                // A count of 100 or more returns null rather than an empty list. Since the count
                // is a byte, values from 100 to 255 take that path.
                if (totalCount < 100)
                {
                    int memAddy = ProcessMemory.ReadInt32(memAddress);
                    List<Tendency> conts = new List<Tendency>();
                    for (i = 0; i < totalCount; i++)
                    {
                        // Each 4-byte entry at memAddy + i*4 is a pointer, wrapped as a Tendency.
                        conts.Add(new Tendency(ProcessMemory.ReadInt32(memAddy + (i * 0x04))));
                    }
                    return conts;
                }
                return null;
            }
        }
        #endregion
        /// <summary>
        /// A record passes only if the base check passes and either CA and PA are both in 0 to 200
        /// with CA not above PA, or both are exactly 255.
        /// </summary>
        internal override bool isValid()
        {
            if (base.isValid())
            {
                int ca = this.CA;
                int pa = this.PA;
                // && binds tighter than ||, so this reads as (both ranges and CA <= PA) or (both
                // 255). CA 150 with PA 180 passes, CA 190 with PA 170 fails, 255 with 255 passes,
                // and 255 with 200 fails.
                if ((ca >= 0 && ca <= 200) && (pa >= 0 && pa <= 200) && ca <= pa || (ca == 255 && pa == 255))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Performs an in-game swapping of contracts between two people. Swaps the contracts pointed to between the two staff members 
        /// </summary>
        /// <param name="otherPlayer">the other staff you want to swap contracts with</param>
        /// <param name="swapTypeA">the type of swap for this staff</param>
        /// <param name="swapTypeB">the type of swap for the other staff</param>
        /// <returns>true if successful, otherwise false</returns>
        public bool SwapContracts(Staff otherPlayer, ContractKind swapTypeA, ContractKind swapTypeB)
        {
            // Starts false and becomes true once dispatch finishes without an exception escaping
            // this try block. The helpers catch their own exceptions and their bool results are
            // not read, so this still becomes true when a helper returns false.
            bool retVal = false;

            try
            {
                // These reads walk both contract lists before dispatch. An exception here, such as
                // the one a null otherPlayer causes, is caught below and the method returns false.
                List<Contract> conts = this.Contracts;
                List<Contract> oconts = otherPlayer.Contracts;

                Contract clubonethis = this.Contract;
                Contract clubtwothis = this.NationalTeamContract; //could be null

                Contract clubonethat = otherPlayer.Contract;
                Contract clubtwothat = otherPlayer.NationalTeamContract; //could be null

                int countone = conts.Count;
                int counttwo = oconts.Count;

                // All on either side wins over everything else. Otherwise swapTypeA picks the
                // helper and swapTypeB says which of otherPlayer's contracts takes part. If
                // swapTypeA is neither Club nor Nation and neither side is All, nothing is done
                // and the method still returns true.
                if (swapTypeA == ContractKind.All || swapTypeB == ContractKind.All)
                {
                    // Only this instance's fullContractSwapDone is set. Calling again on the same
                    // instance does nothing, but calling from otherPlayer, whose flag is still
                    // false, swaps the blocks back.
                    FullSwapContracts(otherPlayer);
                }
                else if (swapTypeA == ContractKind.Club)
                {
                    SwapClubsContract(otherPlayer, swapTypeB);
                }
                else if (swapTypeA == ContractKind.Nation)
                {
                    SwapNationsContract(otherPlayer, swapTypeB);
                }
                // Reached only when no exception escaped the calls above.
                retVal = true;
            }
            catch (Exception) { }
            return retVal;
        }
        /// <summary>
        /// Replaces both contract arrays/lists of this staff and the other staff with the other staffs
        /// </summary>
        /// <param name="otherPlayer">the other person to swap contracts with</param>
        private bool FullSwapContracts(Staff otherPlayer)
        {
            bool retVal = false;
            try
            {
                // Returns true without writing anything if this instance has already done a full
                // swap.
                if (this.fullContractSwapDone)
                {
                    return true;
                }
                // Set before any read, so an exception below still leaves the guard on for this
                // instance.
                this.fullContractSwapDone = true;
                // All six words are read before any is written; reading after the first write
                // would pick up the other staff's value and leave both with the same list. Each
                // side applies its own Gamer and ConfigOffset22 test, so the two bases may sit at
                // different offsets.
                int address = this.ContractsListAddress;
                int address_total = this.ContractsListAddress_Total;
                int address_prealloc = this.ContractsListAddress_PreAlloc;
                int oaddress = otherPlayer.ContractsListAddress;
                int oaddress_total = otherPlayer.ContractsListAddress_Total;
                int oaddress_prealloc = otherPlayer.ContractsListAddress_PreAlloc;

                // Exchanges the whole three-word block. If this staff's list was at P and the
                // other's at Q, afterwards this staff reads Q and the other reads P. The contracts
                // themselves are not touched, so their PersonPointer values still name the
                // previous owners.
                this.ContractsListAddress = oaddress;
                this.ContractsListAddress_Total = oaddress_total;
                this.ContractsListAddress_PreAlloc = oaddress_prealloc;
                otherPlayer.ContractsListAddress = address;
                otherPlayer.ContractsListAddress_Total = address_total;
                otherPlayer.ContractsListAddress_PreAlloc = address_prealloc;

                retVal = true;
            }
            catch (Exception e)
            {
                // Unlike the club and nation helpers, this one logs the exception through
                // ErrorLogger before returning false.
                ErrorLogger.createErrorLog(e);
                retVal = false;
            }
            return retVal;
        }
        /// <summary>
        /// Replaces this staffs contract for the other staffs contract, and the others with this contract
        /// </summary>
        /// <param name="otherPlayer">the other person to swap contracts with</param>
        /// <param name="swapTypeB">which contract of the other person is swapped</param>
        private bool SwapClubsContract(Staff otherPlayer, ContractKind swapTypeB)
        {
            bool retVal = false;
            try
            {
                // One-shot per instance, checked before anything is read.
                if (this.clubContractSwapDone)
                {
                    return true;
                }
                this.clubContractSwapDone = true;
                int address = this.ContractsListAddress;
                int oaddress = otherPlayer.ContractsListAddress;

                // This staff's side is always the contract that Contract picks, which is the -1
                // fallback when no suitable entry exists.
                Contract contThiscont = this.Contract;

                Contract otherPlayerCont = null;

                // swapTypeB chooses which of otherPlayer's contracts is traded. Any other value
                // leaves it null, and the loops below then throw as soon as they touch its
                // MemoryAddress, which ends in false.
                if (swapTypeB == ContractKind.Club)
                {
                    // Club uses the same rule as this staff's side, so a staff with a national
                    // team trades its first non-nation contract.
                    otherPlayerCont = otherPlayer.Contract;
                }
                else if (swapTypeB == ContractKind.Nation)
                {
                    // Nation trades otherPlayer's first nation contract, or null when it has none.
                    otherPlayerCont = otherPlayer.NationalTeamContract;
                }

                // The counts come from the Contracts property, which yields an empty list for 5 or
                // more entries; a staff with that many slots is then skipped by its loop.
                int thiscont = Contracts.Count;
                int othercont = otherPlayer.Contracts.Count;

                // Replaces every slot that points at this staff's contract with the other staff's
                // contract pointer. For example, with this list [A, N] and the other [B], a
                // club-for-club swap leaves this list as [B, N] and the other as [A].
                for (int i = 0; i < thiscont; i++)
                {
                    int memInd = ProcessMemory.ReadInt32(address + (i * 0x04));
                    if (memInd == contThiscont.MemoryAddress)
                    {
                        // Writes the other contract's pointer in place. The count and the array
                        // start stay the same; only the contract held in that slot changes.
                        ProcessMemory.WriteInt32(otherPlayerCont.MemoryAddress, address + (i * 0x04));
                    }
                }
                // Mirror pass over the other staff's array. It compares against otherPlayerCont,
                // which the first pass did not change, so the order of the two passes does not
                // affect the outcome.
                for (int i = 0; i < othercont; i++)
                {
                    int memInd = ProcessMemory.ReadInt32(oaddress + (i * 0x04));
                    if (memInd == otherPlayerCont.MemoryAddress)
                    {
                        ProcessMemory.WriteInt32(contThiscont.MemoryAddress, oaddress + (i * 0x04));
                    }
                }
                // True means both loops ran to the end; it does not say whether any slot matched.
                retVal = true;
            }
            catch (Exception)
            {
                retVal = false;
            }
            return retVal;
        }
        /// <summary>
        /// Same steps as SwapClubsContract, except that this staff's side is its national team
        /// contract. When it has none, contThiscont is null and the loops throw as soon as they
        /// touch its MemoryAddress, which returns false.
        /// </summary>
        private bool SwapNationsContract(Staff otherPlayer, ContractKind swapTypeB)
        {
            bool retVal = false;
            try
            {

                // A separate guard from the club swap, so each kind can run once on the same
                // instance.
                if (this.nationContractSwapDone)
                {
                    return true;
                }
                this.nationContractSwapDone = true;
                int address = this.ContractsListAddress;
                int oaddress = otherPlayer.ContractsListAddress;

                // Uses the first nation contract in this staff's list, or null when there is none.
                Contract contThiscont = this.NationalTeamContract;

                Contract otherPlayerCont = null;
                if (swapTypeB == ContractKind.Club)
                {
                    otherPlayerCont = otherPlayer.Contract;
                }
                else if (swapTypeB == ContractKind.Nation)
                {
                    otherPlayerCont = otherPlayer.NationalTeamContract;
                }

                int thiscont = Contracts.Count;
                int othercont = otherPlayer.Contracts.Count;

                // For example, with this list [A, N] and the other [M], a nation-for-nation swap
                // ends with this list as [A, M] and the other as [N].
                for (int i = 0; i < thiscont; i++)
                {
                    int memInd = ProcessMemory.ReadInt32(address + (i * 0x04));
                    if (memInd == contThiscont.MemoryAddress)
                    {
                        // Any slot holding this staff's national contract gets the other's
                        // pointer; club slots are left alone.
                        ProcessMemory.WriteInt32(otherPlayerCont.MemoryAddress, address + (i * 0x04));
                    }
                }
                for (int i = 0; i < othercont; i++)
                {
                    int memInd = ProcessMemory.ReadInt32(oaddress + (i * 0x04));
                    if (memInd == otherPlayerCont.MemoryAddress)
                    {
                        ProcessMemory.WriteInt32(contThiscont.MemoryAddress, oaddress + (i * 0x04));
                    }
                }
                retVal = true;
            }
            catch (Exception)
            {
                retVal = false;
            }
            return retVal;
        }
        /// <summary>
        /// This function updates a contracts pointer to point to the proper person
        /// (example: if you use swap all contracts, then the contract pointer is wrong)
        /// </summary>
        public void FixContracts()
        {
            // The getter shown never returns null. An empty list, including the case of 5 or more
            // entries, leaves nothing to update.
            var conts = this.Contracts;

            if (conts != null)
            {
                foreach (Contract cont in conts)
                {
                    // The contract's PersonPointer receives PersonMemoryAddress, not
                    // MemoryAddress. After FullSwapContracts both staff hold each other's lists,
                    // so both need this call.
                    cont.PersonPointer = this.PersonMemoryAddress;
                }
            }
        }
        public override string ToString()
        {
            // Returns DisplayedName, so any display that relies on ToString shows that name.
            return this.DisplayedName;
        }
    }
}
