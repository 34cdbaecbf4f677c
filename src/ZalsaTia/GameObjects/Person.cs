/*
 * Reads and writes one person record that lives in another process's memory, going to memory on
 * every access rather than holding copies. Almost every field is addressed as PersonMemoryAddress
 * plus an offset that FieldOffsets resolves for this instance, and ProcessMemory does the reading
 * and writing. The only cached value is _searchableNames, which every name setter clears so that
 * SearchableNames rebuilds it on the next read. Derived values such as DisplayedName, Age, IsRegen
 * and isValid are built from the raw accessors. Relations are a counted array of 12-byte records,
 * found through the AltOffset pointer, or through MemoryAddress + OffsetTable.ConfigOffset23 for a
 * Gamer when that offset is nonzero.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using ZalsaTia.Converters;
using ZalsaTia.Lib;

namespace ZalsaTia.GameObjects
{
    class Person : BaseObject
    {
        /// <summary>
        /// This is the base address for all field offsets in this class; the relations lookup for a
        /// Gamer uses the base class's MemoryAddress instead. NonSerialized keeps the field out of
        /// binary serialization.
        /// </summary>
        [NonSerialized]
        public int PersonMemoryAddress = 0;
        public Person(int memoryAddress)
            : base(memoryAddress)
        {
            PersonMemoryAddress = memoryAddress;
        }

        /// <summary>
        /// The record header is three 32-bit words after HeaderLength: ID at +0, PlayerSID at +4
        /// and ID2 at +8; isValid checks the same three words.
        /// </summary>
        public override Int32 ID
        {
            get
            {
                return ProcessMemory.ReadInt32(PersonMemoryAddress + FieldOffsets.HeaderLength.Resolve(this));
            }
        }

        public Int32 ID2
        {
            get
            {
                return ProcessMemory.ReadInt32(PersonMemoryAddress + FieldOffsets.HeaderLength.Resolve(this) + 8);
            }
        }

        public Int32 PlayerSID
        {
            get
            {
                return ProcessMemory.ReadInt32(PersonMemoryAddress + FieldOffsets.HeaderLength.Resolve(this) + 4);
            }

        }

        /// <summary>
        /// A non-empty nickname always wins. Otherwise the first and last names are joined with a
        /// space, or whichever one is non-empty is used. For example, nick "" with first "Ana" and
        /// last "" gives "Ana"; when all three are empty the result is the empty last name. Each
        /// call reads three strings from memory.
        /// </summary>
        public string DisplayedName
        {
            get
            {
                string nick = Nickname;
                string lastname = LastName;
                string firstname = FirstName;

                if (nick == string.Empty)
                {
                    if (firstname == string.Empty)
                    {
                        return lastname;
                    }
                    else if (lastname == string.Empty)
                    {
                        return firstname;
                    }
                    else
                    {
                        return firstname + " " + lastname;
                    }
                }
                else
                {
                    return nick;
                }
            }
        }


        /// <summary>
        /// Reads the 32-bit word at the same location that FirstName passes to ReadString.
        /// LastNameAddress uses TypeOffset, NickNameAddress uses SizeOffset and FullNameAddress
        /// uses FlagsOffset, matching their string properties. These are hidden from the GUI.
        /// </summary>
        [ReadOnly(true)]
        [ShowInGUI(false)]
        public int FirstNameAddress
        {
            get
            {
                return ProcessMemory.ReadInt32(PersonMemoryAddress + FieldOffsets.NameOffset.Resolve(this));
            }
            set
            {
                ProcessMemory.WriteInt32(value, PersonMemoryAddress + FieldOffsets.NameOffset.Resolve(this));
            }
        }

        [ShowInGUI(false)]
        [ReadOnly(true)]
        public int LastNameAddress
        {
            get
            {
                return ProcessMemory.ReadInt32(PersonMemoryAddress + FieldOffsets.TypeOffset.Resolve(this));
            }
            set
            {
                ProcessMemory.WriteInt32(value, PersonMemoryAddress + FieldOffsets.TypeOffset.Resolve(this));
            }
        }

        [ShowInGUI(false)]
        [ReadOnly(true)]
        public int NickNameAddress
        {
            get
            {
                return ProcessMemory.ReadInt32(PersonMemoryAddress + FieldOffsets.SizeOffset.Resolve(this));
            }
            set
            {
                ProcessMemory.WriteInt32(value, PersonMemoryAddress + FieldOffsets.SizeOffset.Resolve(this));
            }
        }

        [ShowInGUI(false)]
        [ReadOnly(true)]
        public int FullNameAddress
        {
            get
            {
                return ProcessMemory.ReadInt32(PersonMemoryAddress + FieldOffsets.FlagsOffset.Resolve(this));
            }
            set
            {
                ProcessMemory.WriteInt32(value, PersonMemoryAddress + FieldOffsets.FlagsOffset.Resolve(this));
            }
        }


        #region editable
        /// <summary>
        /// Reads with a limit of 40. The setter does nothing when the current name is empty.
        /// Otherwise it pads the new text with spaces to the current length and passes that length
        /// to WriteString. For example, current "Ana" with new "Al" writes "Al ". LastName,
        /// Nickname and FullName follow the same rule at their own offsets.
        /// </summary>
        public string FirstName
        {
            get
            {
                return ProcessMemory.ReadString(PersonMemoryAddress + FieldOffsets.NameOffset.Resolve(this), 40);
            }
            set
            {
                int i = FirstName.Length;
                if (i > 0)
                {
                    value = value.PadRight(FirstName.Length);
                    ProcessMemory.WriteString(PersonMemoryAddress + FieldOffsets.NameOffset.Resolve(this), 40, value, i);
                    // Clearing the cache makes the next SearchableNames read rebuild it from
                    // memory with the new name.
                    _searchableNames = string.Empty;
                }
            }
        }

        public string LastName
        {
            get
            {
                return ProcessMemory.ReadString(PersonMemoryAddress + FieldOffsets.TypeOffset.Resolve(this), 40);
            }
            set
            {
                int i = LastName.Length;
                if (i > 0)
                {
                    value = value.PadRight(LastName.Length);
                    ProcessMemory.WriteString(PersonMemoryAddress + FieldOffsets.TypeOffset.Resolve(this), 40, value, i);
                    _searchableNames = string.Empty;
                }
            }
        }

        public string Nickname
        {
            get
            {
                return ProcessMemory.ReadString(PersonMemoryAddress + FieldOffsets.SizeOffset.Resolve(this), 40);
            }
            set
            {
                int i = Nickname.Length;
                if (i > 0)
                {
                    value = value.PadRight(Nickname.Length);
                    ProcessMemory.WriteString(PersonMemoryAddress + FieldOffsets.SizeOffset.Resolve(this), 40, value, i);
                    _searchableNames = string.Empty;
                }

            }
        }

        public string FullName
        {
            get
            {
                return ProcessMemory.ReadString(PersonMemoryAddress + FieldOffsets.FlagsOffset.Resolve(this), 40);
            }
            set
            {
                int i = FullName.Length;
                if (i > 0)
                {
                    value = value.PadRight(FullName.Length);
                    ProcessMemory.WriteString(PersonMemoryAddress + FieldOffsets.FlagsOffset.Resolve(this), 40, value, i);
                    _searchableNames = string.Empty;
                }

            }
        }

        /// <summary>
        /// Built lazily as first, last and nick names joined by spaces, with diacritics removed, so
        /// searches can match unaccented text. Even all-empty names give "  ", which is non-empty
        /// and so stays cached. Only this object's name setters clear the cache; changes made to
        /// memory by any other route are not seen.
        /// </summary>
        public string SearchableNames
        {
            get
            {
                if (string.IsNullOrEmpty(_searchableNames))
                {
                    _searchableNames = FirstName + " " + LastName + " " + Nickname;
                    _searchableNames = ZalsaTia.Converters.StringUtilities.RemoveDiacritics(_searchableNames);
                }
                return _searchableNames;
            }
        }

        /// <summary>
        /// Unlike the other fields, this is an ordinary auto-property and never reads or writes
        /// process memory.
        /// </summary>
        public PersonSex Sex { get; set; }

        /// <summary>
        /// A single byte cast to the enum; a byte with no matching enum member still passes through
        /// as that number.
        /// </summary>
        public Ethnicity Ethnicity
        {
            get
            {
                return (Ethnicity)ProcessMemory.ReadByte(PersonMemoryAddress + FieldOffsets.ValueOffset.Resolve(this));
            }
            set
            {
                ProcessMemory.WriteByte((byte)value, PersonMemoryAddress + FieldOffsets.ValueOffset.Resolve(this));
            }
        }

        public byte SkinColour
        {
            get
            {
                return ProcessMemory.ReadByte(PersonMemoryAddress + FieldOffsets.ExtraOffset.Resolve(this));
            }
            set
            {
                ProcessMemory.WriteByte(value, PersonMemoryAddress + FieldOffsets.ExtraOffset.Resolve(this));
            }
        }

        public HairColour HairColour
        {
            get
            {
                return (HairColour)ProcessMemory.ReadByte(PersonMemoryAddress + FieldOffsets.TailOffset.Resolve(this));
            }
            set
            {
                ProcessMemory.WriteByte((byte)value, PersonMemoryAddress + FieldOffsets.TailOffset.Resolve(this));
            }
        }

        public DateTime Born
        {
            get
            {
                return ProcessMemory.ReadDate(PersonMemoryAddress + FieldOffsets.ContentOffset.Resolve(this));
            }
            set
            {
                ProcessMemory.WriteDate(value, PersonMemoryAddress + FieldOffsets.ContentOffset.Resolve(this));
            }
        }

        /// <summary>
        /// Subtracts Born from the game date and turns the elapsed ticks into a DateTime counted
        /// from year 1, so Year - 1 is the number of whole years. For example, born 2000-01-01 with
        /// a game date of 2025-07-01 lands in year 26, giving 25. A span of zero or less (born on
        /// or after the game date) gives 0.
        /// </summary>
        public int Age
        {
            get
            {
                DateTime date = Born;
                if ((date.Ticks < DateTime.MinValue.Ticks) || (date.Ticks > DateTime.MaxValue.Ticks))
                {
                    return 0;
                }
                DateTime currentDate = GameSession2.GetGameDate();
                TimeSpan age = currentDate - Born;
                if (age.Ticks > 0)
                {
                    DateTime timeTaken = new DateTime(age.Ticks);
                    return timeTaken.Year - 1;
                }
                else
                {
                    return 0;
                }
            }
            // Keeps the stored month and day and sets the year to the game year minus value,
            // clamping the day to the month's length. For example, birthday 2000-02-29 with game
            // year 2025 and value 30 becomes 1995-02-28. Reading Age back can give value or value
            // - 1, depending on whether that birthday has passed in the game year. A year below 1
            // makes DaysInMonth throw.
            set
            {
                DateTime birthday = ProcessMemory.ReadDate(PersonMemoryAddress + FieldOffsets.ContentOffset.Resolve(this));
                int i = GameSession2.GetGameDate().Year - value;
                int day = Math.Min(birthday.Day, DateTime.DaysInMonth(i, birthday.Month));
                birthday = new DateTime(i, birthday.Month, day);
                ProcessMemory.WriteDate(birthday, PersonMemoryAddress + FieldOffsets.ContentOffset.Resolve(this));
            }
        }

        /// <summary>
        /// A pointer of zero or less means no city and returns null; otherwise a new City wrapper
        /// is created on every read. The setter dereferences value, so assigning null throws.
        /// </summary>
        public City CityOfBirth
        {
            get
            {
                int address = ProcessMemory.ReadInt32(PersonMemoryAddress + FieldOffsets.EndOffset.Resolve(this));
                if (address > 0)
                {
                    return new City(address);
                }
                else
                {
                    return null;
                }
            }
            set
            {
                ProcessMemory.WriteInt32(value.MemoryAddress, PersonMemoryAddress + FieldOffsets.EndOffset.Resolve(this));
            }
        }

        [ReadOnly(true)]
        [ShowInGUI(false)]
        protected int NationAddress
        {
            get
            {
                return ProcessMemory.ReadInt32(PersonMemoryAddress + FieldOffsets.LinkOffset.Resolve(this));
            }
            set
            {
                ProcessMemory.WriteInt32(value, PersonMemoryAddress + FieldOffsets.LinkOffset.Resolve(this));
            }
        }

        /// <summary>
        /// The getter returns null for a zero pointer. The setter only stores a nation found in
        /// DataLoader.Nations with the same ID, and it writes that loaded object's MemoryAddress. A
        /// null value, an unloaded list or an unknown ID leaves memory unchanged without any error.
        /// </summary>
        public Nation Nation
        {
            get
            {

                if (NationAddress == 0) { return null; }
                return new Nation(NationAddress);

            }
            set
            {
                Nation found = null;
                if (value != null && DataLoader.Nations != null)
                {
                    found = DataLoader.Nations.Find(delegate(Nation c) { return c.ID == value.ID; });
                }
                if (found != null)
                {
                    NationAddress = found.MemoryAddress;
                }
            }
        }

        /// <summary>
        /// True when bit 30 of ID is set. For example, ID 0x40000123 gives true and 0x123 gives
        /// false.
        /// </summary>
        public bool IsRegen
        {
            get
            {
                uint mask = 0x40000000;
                uint r = (uint)ID & mask;
                if (r == mask)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Each international count is a single byte. Caps use MarkOffsetA, goals use MarkOffsetC,
        /// U21 caps use MarkOffsetB and U21 goals use MarkOffsetD.
        /// </summary>
        public byte IntCaps
        {
            get
            {
                return ProcessMemory.ReadByte(PersonMemoryAddress + FieldOffsets.MarkOffsetA.Resolve(this));
            }
            set
            {
                ProcessMemory.WriteByte(value, PersonMemoryAddress + FieldOffsets.MarkOffsetA.Resolve(this));
            }
        }

        public byte IntGoals
        {
            get
            {
                return ProcessMemory.ReadByte(PersonMemoryAddress + FieldOffsets.MarkOffsetC.Resolve(this));
            }
            set
            {
                ProcessMemory.WriteByte(value, PersonMemoryAddress + FieldOffsets.MarkOffsetC.Resolve(this));
            }
        }

        public byte U21Caps
        {
            get
            {
                return ProcessMemory.ReadByte(PersonMemoryAddress + FieldOffsets.MarkOffsetB.Resolve(this));
            }
            set
            {
                ProcessMemory.WriteByte(value, PersonMemoryAddress + FieldOffsets.MarkOffsetB.Resolve(this));
            }
        }

        public byte U21Goals
        {
            get
            {
                return ProcessMemory.ReadByte(PersonMemoryAddress + FieldOffsets.MarkOffsetD.Resolve(this));
            }
            set
            {
                ProcessMemory.WriteByte(value, PersonMemoryAddress + FieldOffsets.MarkOffsetD.Resolve(this));
            }
        }

        /// <summary>
        /// An offset that resolves to 0 means this object has no language list, so 0 is returned
        /// without reading memory. Otherwise the count comes from GetRecordCount with 4-byte
        /// entries.
        /// </summary>
        [ShowInGUI(false)]
        public Int32 NumberOfLanguagesSpoken
        {
            get
            {
                if (FieldOffsets.CountOffset.Resolve(this) != 0)
                {
                    return ProcessMemory.GetRecordCount(PersonMemoryAddress + FieldOffsets.CountOffset.Resolve(this), 0x4);
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// A count of 100 or more is treated as unreadable and gives an empty list. Otherwise the
        /// array pointer at CountOffset is read, and each 4-byte entry is wrapped as a
        /// LanguageSpoken. A new list is built on every read.
        /// </summary>
        public List<LanguageSpoken> Languages
        {
            get
            {
                List<LanguageSpoken> _languages = new List<LanguageSpoken>();
                Int32 _num = NumberOfLanguagesSpoken;
                if (_num < 100)
                {
                    Int32 _Address = ProcessMemory.ReadInt32(PersonMemoryAddress + FieldOffsets.CountOffset.Resolve(this));
                    for (int i = 0; i < _num; i++)
                    {
                        _languages.Add(new LanguageSpoken(ProcessMemory.ReadInt32(_Address + (i * 0x4))));
                    }
                }
                return _languages;
            }
        }

        /// <summary>
        /// An IndexOffset of 0 means the flag does not exist: the getter returns false and the
        /// setter does nothing. Only a stored byte of exactly 1 reads as true. The setter writes 1
        /// or 0.
        /// </summary>
        public bool IsRetiring
        {
            get
            {
                if (FieldOffsets.IndexOffset.Resolve(this) == 0)
                {
                    return false;
                }
                else
                {
                    byte value = ProcessMemory.ReadByte(PersonMemoryAddress + FieldOffsets.IndexOffset.Resolve(this));
                    if (value == 1)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            set
            {
                if (FieldOffsets.IndexOffset.Resolve(this) == 0)
                {
                    return;
                }
                else
                {
                    byte v = 0;
                    if (value)
                    {
                        v = 1;
                    }
                    ProcessMemory.WriteByte(v, PersonMemoryAddress + FieldOffsets.IndexOffset.Resolve(this));

                }
            }
        }

        /// <summary>
        /// Reads the same header word (+4) as PlayerSID.
        /// </summary>
        public int ItemRowNumber
        {
            get
            {
                return ProcessMemory.ReadInt32(PersonMemoryAddress + FieldOffsets.HeaderLength.Resolve(this) + 4);
            }
        }

        /// <summary>
        /// Returns the first entry in DataLoader.Retirements whose PlayerSID equals ItemRowNumber,
        /// but only when its date year is 1900 or later; otherwise it returns null.
        /// </summary>
        [ShowInGUI(false)]
        public Retire RetireDate
        {
            get
            {
                if (DataLoader.Retirements != null)
                {
                    Retire found = DataLoader.Retirements.Find(p => p.PlayerSID == ItemRowNumber);
                    if (found != null)
                    {
                        if (found.Date.Year >= 1900)
                        {
                            return found;
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Chooses the container pointer the same way as RelationsTotal and MaxRelations do, then
        /// dereferences it once more to get the start of the 12-byte relation records.
        /// RelationsTotal and MaxRelations pass the container address itself to ProcessMemory
        /// instead.
        /// </summary>
        private int RelationsAddress
        {
            get
            {
                int address = 0;
                if (OffsetTable.ConfigOffset23 == 0 || !(this is Gamer))
                {
                    address = ProcessMemory.ReadInt32(PersonMemoryAddress + FieldOffsets.AltOffset.Resolve(this));
                }
                else
                {
                    address = ProcessMemory.ReadInt32(MemoryAddress + OffsetTable.ConfigOffset23);
                }
                return ProcessMemory.ReadInt32(address);
            }
        }

        /// <summary>
        /// The record count is truncated to a byte. The setter ignores value and always sets the
        /// end to one record beyond the current count, so any assignment, such as the ++ in
        /// AddNewRelation, appends exactly one 12-byte slot.
        /// </summary>
        [ShowInGUI(false)]
        public Byte RelationsTotal
        {
            get
            {
                int address = 0;
                if (OffsetTable.ConfigOffset23 == 0 || !(this is Gamer))
                {
                    address = ProcessMemory.ReadInt32(PersonMemoryAddress + FieldOffsets.AltOffset.Resolve(this));
                }
                else
                {
                    address = ProcessMemory.ReadInt32(MemoryAddress + OffsetTable.ConfigOffset23);
                }
                return (byte)ProcessMemory.GetRecordCount(address, 12);
            }
            set
            {
                int address = 0;
                if (OffsetTable.ConfigOffset23 == 0 || !(this is Gamer))
                {
                    address = ProcessMemory.ReadInt32(PersonMemoryAddress + FieldOffsets.AltOffset.Resolve(this));
                }
                else
                {
                    address = ProcessMemory.ReadInt32(MemoryAddress + OffsetTable.ConfigOffset23);
                }
                ProcessMemory.SetRecordPointer(address, RelationsTotal + 1, 12);
            }
        }

        /// <summary>
        /// The capacity comes from the container's bounds with 12-byte elements, truncated to a
        /// byte; AddNewRelation will not grow past it.
        /// </summary>
        public byte MaxRelations
        {
            get
            {
                int address = 0;
                if (OffsetTable.ConfigOffset23 == 0 || !(this is Gamer))
                {
                    address = ProcessMemory.ReadInt32(PersonMemoryAddress + FieldOffsets.AltOffset.Resolve(this));
                }
                else
                {
                    address = ProcessMemory.ReadInt32(MemoryAddress + OffsetTable.ConfigOffset23);
                }
                return (byte)ProcessMemory.GetCountFromBounds(address, 12);
            }
        }

        /// <summary>
        /// Wraps each 12-byte slot from RelationsAddress as a Relation. A count of 100 or more
        /// returns null, whereas Languages returns an empty list in that case. Callers must handle
        /// null.
        /// </summary>
        public virtual List<Relation> Relations
        {
            get
            {
                int n = RelationsTotal;
                if (n < 100)
                {
                    int alias = RelationsAddress;
                    List<Relation> _relations = new List<Relation>();
                    for (int i = 0; i < n; i++)
                    {
                        _relations.Add(new Relation(alias + (i * 12)));
                    }
                    return _relations;
                }
                else
                {
                    return null;
                }
            }
        }
        #endregion editable
        
        /// <summary>
        /// A header of rne -1, id2 0 and a positive id1 is accepted before any other check,
        /// including age. Otherwise the record needs an age from 10 to 100, a positive id1 unless
        /// it equals id2, id2 equal to id1 whenever id2 is positive, and a non-negative rne. For
        /// example, 5/3/5 at age 25 passes, while id1 5 with id2 7 fails.
        /// </summary>
        internal virtual bool isValid()
        {
            Int32 id1 = ProcessMemory.ReadInt32(PersonMemoryAddress + FieldOffsets.HeaderLength.Resolve(this));
            Int32 rne = ProcessMemory.ReadInt32(PersonMemoryAddress + FieldOffsets.HeaderLength.Resolve(this) + 4);
            Int32 id2 = ProcessMemory.ReadInt32(PersonMemoryAddress + FieldOffsets.HeaderLength.Resolve(this) + 8);

            if (rne == -1 && id2 == 0 && id1 > 0)
            {
                // Full SID with no ID records.
                return true;
            }

            if (Age < 10 || Age > 100)
            {
                return false;
            }

            if ((id1 != id2) && id1 <= 0)
            {
                return false;
            }

            if (id2 > 0 && id1 != id2)
            {
                return false;
            }

            if (rne < 0)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Only adds a relation while the count is below the capacity, and returns null when full.
        /// The new slot's address uses FlagOffsets.FifthFlag as the stride. Its Type and
        /// ObjectAddress are written before the count is raised, so the slot is set up before it is
        /// counted.
        /// </summary>
        public virtual Relation AddNewRelation()
        {
            int n = RelationsTotal;
            if (n < MaxRelations)
            {
                int alias = RelationsAddress;
                int address = alias + (FlagOffsets.FifthFlag * n);
                Relation _relation = new Relation(address);
                _relation.Type = RelationType.LikesPerson;
                _relation.ObjectAddress = 0;
                RelationsTotal++;
                return _relation;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Lists and GUI controls that call ToString show the displayed name.
        /// </summary>
        public override string ToString()
        {
            return DisplayedName;
        }
    }

}
