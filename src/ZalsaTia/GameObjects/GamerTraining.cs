/*
 * Wraps one record in the game process's memory, located by MemoryAddress, and exposes its fields
 * as properties that read or write ProcessMemory at OverrideOffsets slots on every access. Only
 * the searchable-name string is cached, so every other get shows current memory and every set
 * takes effect at once. Names, birth date, nation pointers and sbyte ratings map to fixed slots.
 * Clients and relations are lists reached through a pointer to a header holding a start address
 * and a count byte. AddNewRelation grows the relations list in place, borrowing a flag value from
 * an existing relation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalsaTia.Converters;

namespace ZalsaTia.GameObjects
{
    [Serializable]
    class GamerTraining : BaseObject
    {
        public GamerTraining(int memoryAddress) : base(memoryAddress) { }

        /// <summary>
        /// Builds "First Last Nickname" with diacritics removed only when _searchableNames is
        /// empty, then reuses it, so later name edits do not change the cached value.
        /// </summary>
        public string SearchableNames
        {
            get
            {
                if (string.IsNullOrEmpty(_searchableNames))
                {
                    _searchableNames = FirstName + " " + LastName + " " + Nickname;
                    _searchableNames = StringUtilities.RemoveDiacritics(_searchableNames);
                }

                return _searchableNames;
            }
        }

        /// <summary>
        /// Plain address arithmetic; no memory is read.
        /// </summary>
        public virtual int AddressUsedInGame { get { return MemoryAddress + OverrideOffsets.OverrideOffset11; } }

        public virtual int FirstNameAddress { get { return ProcessMemory.ReadInt32(MemoryAddress + OverrideOffsets.OverrideOffset02); } set { ProcessMemory.WriteInt32(value, MemoryAddress + OverrideOffsets.OverrideOffset02); } }
        public virtual int LastNameAddress { get { return ProcessMemory.ReadInt32(MemoryAddress + OverrideOffsets.OverrideOffset03); } set { ProcessMemory.WriteInt32(value, MemoryAddress + OverrideOffsets.OverrideOffset03); } }
        public virtual int NickNameAddress { get { return ProcessMemory.ReadInt32(MemoryAddress + OverrideOffsets.OverrideOffset04); } set { ProcessMemory.WriteInt32(value, MemoryAddress + OverrideOffsets.OverrideOffset04); } }
        public virtual int ID { get { return ProcessMemory.ReadInt32(MemoryAddress + OverrideOffsets.OverrideOffset12); } }
        /// <summary>
        /// True when bit 30 of ID is set: ID 0x40000005 masked with 0x40000000 gives the mask back,
        /// so true, while 0x00000005 gives 0 and so false.
        /// </summary>
        public bool IsRegen
        {
            get
            {
                uint _mask = 1 << 30;
                uint _bitResult = (uint)ID & _mask; 
                if (_bitResult == _mask) return true;
                return false;
            }
        }
        
        /// <summary>
        /// Nickname when it is non-empty, otherwise first and last name joined by one space.
        /// </summary>
        public string DisplayedName
        {
            get
            {
                if (Nickname == string.Empty) return FirstName + " " + LastName;
                return Nickname;
            }
        }

        public string FirstName
        {
            get { return ProcessMemory.ReadString(MemoryAddress + OverrideOffsets.OverrideOffset02, 32); }
            // The write happens only when the current first name is non-empty; otherwise the
            // assignment is dropped. The new value is right-padded with spaces to the current
            // length, which is also passed as the write length: current "Ana" and new "Bo" writes
            // "Bo ".
            set
            {
                int length = FirstName.Length;
                if (length > 0) // Could be the first saving
                {
                    value = value.PadRight(FirstName.Length);
                    ProcessMemory.WriteString(MemoryAddress + OverrideOffsets.OverrideOffset02, 32, value, length);
                }
            }
        }

        public string LastName
        {
            get { return ProcessMemory.ReadString(MemoryAddress + OverrideOffsets.OverrideOffset03, 32); }
            // Same rule as FirstName: skipped when the current last name is empty, padded to and
            // written with the current length.
            set
            {
                int length = LastName.Length;
                if (length > 0) // Could be the first saving
                {
                    value = value.PadRight(LastName.Length);
                    ProcessMemory.WriteString(MemoryAddress + OverrideOffsets.OverrideOffset03, 32, value, length);
                }
            }
        }

        public string Nickname
        {
            get { return ProcessMemory.ReadString(MemoryAddress + OverrideOffsets.OverrideOffset04, 32); }
            // Same rule as FirstName, on the nickname slot.
            set
            {
                int length = Nickname.Length;
                if (length > 0) // Could be the first saving
                {
                    value = value.PadRight(Nickname.Length);
                    ProcessMemory.WriteString(MemoryAddress + OverrideOffsets.OverrideOffset04, 32, value, length);
                }
            }
        }

        public DateTime Born { get { return ProcessMemory.ReadDate(MemoryAddress + OverrideOffsets.OverrideOffset01); } set { ProcessMemory.WriteDate(value, MemoryAddress + OverrideOffsets.OverrideOffset01); } }

        /// <summary>
        /// Whole years since Born at the game date, by integer division of the day difference by
        /// 365: 7300 days gives 20 and 7299 gives 19, with no separate leap-day handling.
        /// </summary>
        public int Age
        {
            get
            {
                TimeSpan difference = GameSession2.GetGameDate() - Born;
                int age = Convert.ToInt32(difference.Days / 365);
                return age;
            }
        }

        /// <summary>
        /// The setter writes with WriteInt32WithEndian and a false flag, while the getter uses
        /// plain ReadInt32.
        /// </summary>
        private int NationalityAddress { get { return ProcessMemory.ReadInt32(MemoryAddress + OverrideOffsets.OverrideOffset05); } set { ProcessMemory.WriteInt32WithEndian(value, MemoryAddress + OverrideOffsets.OverrideOffset05, false); } }
        /// <summary>
        /// Each get wraps the stored pointer in a new Nation; the setter stores the given nation's
        /// MemoryAddress.
        /// </summary>
        public Nation Nation { get { return new Nation(NationalityAddress); } set { NationalityAddress = value.MemoryAddress; } }

        private int BasedAddress { get { return ProcessMemory.ReadInt32(MemoryAddress + OverrideOffsets.OverrideOffset07); } set { ProcessMemory.WriteInt32WithEndian(value, MemoryAddress + OverrideOffsets.OverrideOffset07, false); } }
        /// <summary>
        /// Same pointer scheme as Nation, on its own slot.
        /// </summary>
        public Nation Based { get { return new Nation(BasedAddress); } set { BasedAddress = value.MemoryAddress; } }

        public sbyte Patience { get { return ProcessMemory.ReadSByte(MemoryAddress + OverrideOffsets.OverrideOffset08); } set { ProcessMemory.WriteSByte(value, MemoryAddress + OverrideOffsets.OverrideOffset08); } }

        public sbyte AgentFeeDemands { get { return (sbyte)ProcessMemory.ReadSByte(MemoryAddress + OverrideOffsets.OverrideOffset09); } set { ProcessMemory.WriteSByte(value, MemoryAddress + OverrideOffsets.OverrideOffset09); } }

        public sbyte WillingnessToToutPlayers { get { return (sbyte)ProcessMemory.ReadSByte(MemoryAddress + OverrideOffsets.OverrideOffset10); } set { ProcessMemory.WriteSByte(value, MemoryAddress + OverrideOffsets.OverrideOffset10); } }

        /// <summary>
        /// Same count byte that Clients reads, four bytes after the client-array pointer.
        /// </summary>
        public byte NumberOfClients
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + OverrideOffsets.OverrideOffset06 + 4);
            }
        }

        public List<Player> Clients
        {
            get
            {
                List<Player> result = new List<Player>();

                // firstClient points to an array of 4-byte pointers, one per client, with the
                // count byte beside it.
                int firstClient = ProcessMemory.ReadInt32(MemoryAddress + OverrideOffsets.OverrideOffset06);
                byte number = ProcessMemory.ReadByte(MemoryAddress + OverrideOffsets.OverrideOffset06 + 4);
                for (int i = 0; i < (int)number; i++)
                {
                    int clientEntry = ProcessMemory.ReadInt32(firstClient + 4 * i);
                    // The first int of each entry tells player from staff; it is compared with the
                    // codigoDoJogador of the session source's player and staff objects, and
                    // entries matching neither are skipped.
                    int code = ProcessMemory.ReadInt32(clientEntry);
                    if (code == GameSession2.GetInstance().GetSource().GetPlayer().codigoDoJogador) // Player
                    {
                        // Entries point inside the object, so TableOffset23 is subtracted to reach
                        // the Player base; staff entries subtract ShortOffsetTable.Offset02
                        // instead.
                        Player aPlayer = new Player(clientEntry - OffsetTable4.TableOffset23);
                        if (aPlayer != null) result.Add(aPlayer);
                    }
                    else if (code == GameSession2.GetInstance().GetSource().GetPlayerStaff().codigoDoJogador) // Player Staff
                    {
                        PlayerStaff staff = new PlayerStaff(clientEntry - ShortOffsetTable.Offset02);
                        if (staff != null) result.Add(staff);
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// The pointer at OverrideOffset13 leads to a header: first int is the address of the first
        /// relation entry, the byte at +4 the count and the byte at +5 the capacity.
        /// </summary>
        private int RelationsAddress { get { int firstArrayEntry = ProcessMemory.ReadInt32(MemoryAddress + OverrideOffsets.OverrideOffset13); return ProcessMemory.ReadInt32(firstArrayEntry); } }

        public virtual byte RelationsTotal
        {
            get
            {
                int firstArrayEntry = ProcessMemory.ReadInt32(MemoryAddress + OverrideOffsets.OverrideOffset13);
                return ProcessMemory.ReadByte(firstArrayEntry + 4);
            }
            // Writes the count byte directly; AddNewRelation relies on this to make a newly filled
            // slot visible.
            set
            {
                int firstArrayEntry = ProcessMemory.ReadInt32(MemoryAddress + OverrideOffsets.OverrideOffset13);
                ProcessMemory.WriteByte(value, firstArrayEntry + 4);
            }
        }

        public virtual byte MaxRelations
        {
            get
            {
                int firstArrayEntry = ProcessMemory.ReadInt32(MemoryAddress + OverrideOffsets.OverrideOffset13);
                return ProcessMemory.ReadByte(firstArrayEntry + 5);
            }           
        }

        /// <summary>
        /// Returns null when the count byte is 100 or more. Otherwise it builds one Relation per
        /// 12-byte slot from the first entry: count 3 at 0x1000 gives entries at 0x1000, 0x100C and
        /// 0x1018.
        /// </summary>
        public virtual List<Relation> Relations
        {
            get
            {
                int _total = RelationsTotal;
                if (_total < 100)
                {
                    int _relAddress = RelationsAddress;
                    List<Relation> _sr = new List<Relation>();
                    for (int i = 0; i < _total; i++)
                    {
                        _sr.Add(new Relation(_relAddress + i * 12));
                    }

                    return _sr;
                }
                else return null;
            }
        }

        public override string ToString()
        {
            return DisplayedName;
        }

        /// <summary>
        /// Fills the next free relation slot with a LikesPerson entry pointing at no object and
        /// returns it, or returns null without writing anything.
        /// </summary>
        public virtual Relation AddNewRelation()
        {
            byte _total = RelationsTotal;
            // Nothing is written when the count has reached MaxRelations.
            if (_total >= MaxRelations) return null; // Unable to add a new Relation because the entries have reached it's limit

            int _firstRelAddress = RelationsAddress;
            // The new slot follows the last used one: with count 2 it is the first entry plus 2 *
            // FifthFlag.
            int _newRelAddress = _firstRelAddress + (FlagOffsets.FifthFlag * _total);
            int _flagValue = 0;

            Relation _otherRelation = null;

            // The Flag is copied from this object's first relation. When there is none, it comes
            // from the first agent in DataLoader.Agents that has at least one relation.
            if (Relations.Count > 0)
            {
                if ((_otherRelation = Relations.First()) != null)
                {
                    _flagValue = _otherRelation.Flag;
                }
            }
            else
            {
                Agent _lastAgent = DataLoader.Agents.Find(p => p.Relations != null && p.Relations.Count > 0);
                if (_lastAgent != null)
                {
                    if ((_otherRelation = _lastAgent.Relations.First()) != null)
                    {
                        _flagValue = _otherRelation.Flag;
                    }
                }
            }

            // A zero flag, whether nothing was found or the found relation holds 0, leaves memory
            // untouched and returns null.
            if (_flagValue > 0) // We were able to get the Flag value both in this object bond, or checking the loaded Agents
            {
                Relation newRelation = new Relation(_newRelAddress);
                newRelation.Type = RelationType.LikesPerson;
                newRelation.ObjectAddress = 0;
                newRelation.Flag = _flagValue;

                // The count grows only after the entry's fields are written, so Relations lists
                // the new slot only once it is filled.
                RelationsTotal += 1;

                return newRelation;
            }
            else
            {
                return null;
            }

        }
    }
}
