using System;
using System.Collections.Generic;
using ZalsaTia.Converters;

namespace ZalsaTia.GameObjects
{
    /// <summary>
    /// Agent
    /// </summary>
    [Serializable()]
    class Agent : BaseObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Agent"/> class.
        /// </summary>
        public Agent(Int32 memoryAddress)
            : base(memoryAddress)
        { }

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
                // The text is built once and cached, so later name edits are not reflected. An
                // empty result is rebuilt on every call.
                if (string.IsNullOrEmpty(_searchableNames))
                {
                    _searchableNames = this.FirstName + " - " + this.LastName + " - " + this.Nickname;
                    _searchableNames = Converters.StringUtilities.RemoveDiacritics(_searchableNames);
                }
                return _searchableNames;
            }
        }

        /// <summary>
        /// Gets the person's memory address.
        /// </summary>
        /// <value>
        /// The memory address.
        /// </value>
        public virtual Int32 PersonMemoryAddress
        {
            get
            {
                // This and AddressUsedInGame return the same inner address, OverrideOffset11 bytes
                // past MemoryAddress.
                return this.MemoryAddress + OverrideOffsets.OverrideOffset11;
            }
        }

        /// <summary>
        /// Gets the memory address used by game.
        /// </summary>
        /// <value>
        /// The address used in game.
        /// </value>
        public virtual Int32 AddressUsedInGame
        {
            get
            {
                return this.MemoryAddress + OverrideOffsets.OverrideOffset11;
            }
        }

        /// <summary>
        /// Gets or sets the first name address.
        /// </summary>
        /// <value>
        /// The first name address.
        /// </value>
        public virtual Int32 FirstNameAddress
        {
            get
            {
                // The name slots hold pointers. The string properties below read through the same
                // slots with a limit of 40.
                return ProcessMemory.ReadInt32(MemoryAddress + OverrideOffsets.OverrideOffset02);
            }
            set
            {
                ProcessMemory.WriteInt32(value, MemoryAddress + OverrideOffsets.OverrideOffset02);
            }
        }

        /// <summary>
        /// Gets or sets the last name address.
        /// </summary>
        /// <value>
        /// The last name address.
        /// </value>
        public virtual Int32 LastNameAddress
        {
            get
            {
                return ProcessMemory.ReadInt32(MemoryAddress + OverrideOffsets.OverrideOffset03);
            }
            set
            {
                ProcessMemory.WriteInt32(value, MemoryAddress + OverrideOffsets.OverrideOffset03);
            }
        }

        /// <summary>
        /// Gets or sets the nickname address.
        /// </summary>
        /// <value>
        /// The nickname address.
        /// </value>
        public virtual Int32 NickNameAddress
        {
            get
            {
              return ProcessMemory.ReadInt32(MemoryAddress + OverrideOffsets.OverrideOffset04);
            }
            set
            {
                ProcessMemory.WriteInt32(value, MemoryAddress + OverrideOffsets.OverrideOffset04);
            }
        }

        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <returns></returns>
        public virtual Int32 ID
        {
            get
            {
                return ProcessMemory.ReadInt32(MemoryAddress + OverrideOffsets.OverrideOffset12);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is regenerated.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is regenerated; otherwise, <c>false</c>.
        /// </value>
        public bool IsRegen
        {
            get
            {
                // Bit 30 of the ID marks a regen and all other bits are ignored. For example,
                // 0x40000005 is a regen and 0x00000005 is not.
                uint regenmask = 0x40000000;
                uint regen = (uint)ID & regenmask;
                if (regen == regenmask) return true;
                return false;
            }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string DisplayedName
        {
            get
            {
                // The nickname is used when set. Otherwise first and last name are joined by a
                // space, giving " " when both are empty.
                if (this.Nickname == string.Empty)
                    return this.FirstName + " " + this.LastName;
                else return this.Nickname;
            }
        }

        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        /// <value>
        /// The name of the first.
        /// </value>
        public string FirstName
        {
            get
            {
                return ProcessMemory.ReadString(MemoryAddress + OverrideOffsets.OverrideOffset02, 40);
            }
            set
            {
                // The club name rule applies. Nothing is written when the current value is empty,
                // and a shorter value is padded to the old length, e.g. "Jo" over "John" becomes
                // "Jo  ".
                int oldvaluelength = this.FirstName.Length;
                if (oldvaluelength > 0)
                {
                    value = value.PadRight(this.FirstName.Length);
                    ProcessMemory.WriteString(MemoryAddress + OverrideOffsets.OverrideOffset02, 40, value, oldvaluelength);
                }
            }
        }

        /// <summary>
        /// Gets or sets the last name.
        /// </summary>
        /// <value>
        /// The name of the last.
        /// </value>
        public string LastName
        {
            get
            {
                return ProcessMemory.ReadString(MemoryAddress + OverrideOffsets.OverrideOffset03, 40);
            }
            set
            {
                // Uses the same padding and empty-value rule as FirstName.
                int oldvaluelength = this.LastName.Length;
                if (oldvaluelength > 0)
                {
                    value = value.PadRight(this.LastName.Length);
                    ProcessMemory.WriteString(MemoryAddress + OverrideOffsets.OverrideOffset03, 40, value, oldvaluelength);
                }
            }
        }

        /// <summary>
        /// Gets or sets the nickname.
        /// </summary>
        /// <value>
        /// The nickname.
        /// </value>
        public string Nickname
        {
            get
            {
                return ProcessMemory.ReadString(MemoryAddress + OverrideOffsets.OverrideOffset04, 40);
            }
            set
            {
                // Uses the same padding and empty-value rule as FirstName.
                int oldvaluelength = this.Nickname.Length;
                if (oldvaluelength > 0)
                {
                    value = value.PadRight(this.Nickname.Length);
                    ProcessMemory.WriteString(MemoryAddress + OverrideOffsets.OverrideOffset04, 40, value, oldvaluelength);
                }
            }
        }

        /// <summary>
        /// Gets or sets the born date.
        /// </summary>
        /// <value>
        /// The born.
        /// </value>
        public DateTime Born
        {
            get
            {
                return ProcessMemory.ReadDate(MemoryAddress + OverrideOffsets.OverrideOffset01);
            }
            set
            {
                ProcessMemory.WriteDate(value, MemoryAddress + OverrideOffsets.OverrideOffset01);
            }
        }

        /// <summary>
        /// Age.
        /// </summary>
        /// <value>The age.</value>
        public Int32 Age
        {
            get
            {
                // Whole years are days divided by 365, ignoring leap days: 7300 days gives 20 and
                // 7299 gives 19. Age counts from the game date, not the system clock.
                var a = Convert.ToInt32(((GameSession2.GetGameDate() - this.Born).Days) / 365);
                return a;
            }
        }

        /// <summary>
        /// Gets the nationality address.
        /// </summary>
        /// <value>The nationality address.</value>
        private Int32 NationalityAddress
        {
            get
            {
                return ProcessMemory.ReadInt32(MemoryAddress + OverrideOffsets.OverrideOffset05);
            }
            set
            {
                // Can't use: WriteInt32 method because it can store a link on file.
                ProcessMemory.WriteInt32WithEndian(value, MemoryAddress + OverrideOffsets.OverrideOffset05, false);
            }
        }

        /// <summary>
        /// Gets the nationality.
        /// </summary>
        /// <value>The nationality.</value>
        public Nation Nation
        {
            get
            {
                return new Nation(this.NationalityAddress);
            }
            set
            {
                // value must not be null; only its address is stored.
                NationalityAddress = value.MemoryAddress;
            }
        }

        /// <summary>
        /// Gets the Based Address.
        /// </summary>
        /// <value>The based address.</value>
        private Int32 BasedAddress
        {
            get
            {
                return ProcessMemory.ReadInt32(MemoryAddress + OverrideOffsets.OverrideOffset07);
            }
            set
            {
                // Can't use: WriteInt32 method because it can store a link on file.
                ProcessMemory.WriteInt32WithEndian(value, MemoryAddress + OverrideOffsets.OverrideOffset07, false);
            }
        }

        public Nation Based
        {
            get
            {
                return new Nation(this.BasedAddress);
            }
            set
            {
                // value must not be null; only its address is stored.
                BasedAddress = value.MemoryAddress;
            }
        }


        /// <summary>
        /// Gets or sets the patience.
        /// </summary>
        /// <value>
        /// The patience.
        /// </value>
        public SByte Patience
        {
            get
            {
                return ProcessMemory.ReadSByte(MemoryAddress + OverrideOffsets.OverrideOffset08);
            }
            set
            {
                ProcessMemory.WriteSByte(value, MemoryAddress + OverrideOffsets.OverrideOffset08);
            }
        }

        /// <summary>
        /// Gets or sets the agent fee demands.
        /// </summary>
        /// <value>
        /// The agent fee demands.
        /// </value>
        public SByte AgentFeeDemands
        {
            get
            {
                return ProcessMemory.ReadSByte(MemoryAddress + OverrideOffsets.OverrideOffset09);
            }
            set
            {
                ProcessMemory.WriteSByte(value, MemoryAddress + OverrideOffsets.OverrideOffset09);
            }
        }

        /// <summary>
        /// Gets or sets the willingness to tout players.
        /// </summary>
        /// <value>
        /// The willingness to tout players.
        /// </value>
        public SByte WillingnessToToutPlayers
        {
            get
            {
                return ProcessMemory.ReadSByte(MemoryAddress + OverrideOffsets.OverrideOffset10);
            }
            set
            {
                ProcessMemory.WriteSByte(value, MemoryAddress + OverrideOffsets.OverrideOffset10);
            }
        }

        /// <summary>
        /// Gets the number of clients.
        /// </summary>
        /// <value>The number of clients.</value>
        public Byte NumberOfClients
        {
            get
            {
                // The count is cast to byte, so more than 255 clients wraps.
                return (Byte)(ProcessMemory.GetRecordCount(MemoryAddress + OverrideOffsets.OverrideOffset06, 4));
            }
        }

        /// <summary>
        /// Gets the clients.
        /// </summary>
        /// <value>The clients.</value>
        public List<Player> Clients
        {
            get
            {
                List<Player> clients = new List<Player>();
                // The client list holds 4-byte pointers. Each points to an object whose first 4
                // bytes are compared with a class link.
                int clientlinks_address = ProcessMemory.ReadInt32(MemoryAddress + OverrideOffsets.OverrideOffset06);

                int total_clients = this.NumberOfClients;

                for (int i = 0; i < total_clients; i++)
                {
                    int link_address = ProcessMemory.ReadInt32(clientlinks_address + 4 * i);
                    int link_class_address = ProcessMemory.ReadInt32(link_address);

                    if (link_class_address == GameSession2.GetInstance().GetSource().Assistant().Link)
                    {
                        // The stored pointer sits TableOffset23 bytes into the Player, so
                        // subtracting it gives the object start. Entries whose class link does not
                        // match are skipped.
                        Player p = new Player(link_address - OffsetTable4.TableOffset23);
                        if (p != null)
                            clients.Add(p);
                    }
                    else if (link_class_address == GameSession2.GetInstance().GetSource().Assistant().Link)
                    {
                        PlayerStaff ps = new PlayerStaff(link_address - ShortOffsetTable.Offset02);
                        if (ps != null)
                            clients.Add(ps);
                    }
                }
                return clients;
            }
        }

        /// <summary>
        /// Gets the relations address.
        /// </summary>
        /// <value>The relations address.</value>
        private int RelationsAddress
        {
            get
            {
                // The slot holds a pointer to the list header, and the header's first int is the
                // first record. The count, capacity and setter also go through that header.
                int relations_ref = ProcessMemory.ReadInt32(MemoryAddress + OverrideOffsets.OverrideOffset13);
                return ProcessMemory.ReadInt32(relations_ref);
            }
        }

        /// <summary>
        /// Gets or sets the relations total.
        /// </summary>
        /// <value>The relations total.</value>
        public virtual Byte RelationsTotal
        {
            get
            {
                int relations_ref = ProcessMemory.ReadInt32(MemoryAddress + OverrideOffsets.OverrideOffset13);
                return (Byte)ProcessMemory.GetRecordCount(relations_ref, 12);
            }
            set
            {
                int relations_ref = ProcessMemory.ReadInt32(MemoryAddress + OverrideOffsets.OverrideOffset13);
                // As with clubs, each assignment moves the end one 12-byte record past the current
                // count, whatever value is given.
                ProcessMemory.SetRecordPointer(relations_ref, this.RelationsTotal + 1, 12);
            }
        }

        /// <summary>
        /// Gets the maximum relations.
        /// </summary>
        /// <value>The maximum relations.</value>
        public virtual Byte MaxRelations
        {
            get
            {
                int relations_ref = ProcessMemory.ReadInt32(MemoryAddress + OverrideOffsets.OverrideOffset13);
                return (Byte)ProcessMemory.GetCountFromBounds(relations_ref, 12);
            }
        }

        /// <summary>
        /// Gets the relations.
        /// </summary>
        /// <value>The relations.</value>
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
                        // The stride of 12 matches the record size passed to GetRecordCount.
                        relations.Add(new Relation(relation_address_1 + 12 * i));
                    }
                    return relations;
                }
                else return null;
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            return DisplayedName;
        }

        /// <summary>
        /// Adds the new relation.
        /// </summary>
        /// <returns></returns>
        public virtual Relation AddNewRelation()
        {
            int total_relations = this.RelationsTotal;
            if (total_relations < this.MaxRelations)
            {
                int relation_address_1 = this.RelationsAddress;
                // The new slot follows the last record, spaced by FlagOffsets.FifthFlag.
                int relation_address_more = relation_address_1 + FlagOffsets.FifthFlag * total_relations;

                int flag = 0;
                Relation r = null;
                // Relations is rebuilt on every access. The flag comes from this agent's first
                // relation, or else from the first relation of any loaded agent that has one.
                if (this.Relations.Count > 0)
                {
                    r = this.Relations[0];
                    if (r != null)
                        flag = r.Flag;
                }
                else
                {
                    Agent anotherAgentWithRelations = DataLoader.Agents.Find(p => (p.Relations != null && p.Relations.Count > 0));
                    if (anotherAgentWithRelations != null)
                    {
                        r = anotherAgentWithRelations.Relations[0];
                        if (r != null)
                            flag = r.Flag;
                    }
                }

                // No relation is added unless a positive flag was found. The method then returns
                // null, as it does when the list is full.
                if (flag > 0)
                {
                    Relation newRel = new Relation(relation_address_more);
                    newRel.Type = RelationType.LikesPerson;
                    newRel.ObjectAddress = 0;
                    // All fields, including the copied flag, are set before the count grows.
                    newRel.Flag = flag;

                    this.RelationsTotal += 1;

                    return newRel;
                }
                else return null;
            }
            else return null;
        }
    }
}
