using System;

namespace ZalsaTia.GameObjects
{
    /// <summary>
    /// Award
    /// </summary>
    class Award : BaseObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Award"/> class.
        /// </summary>
        /// <param name="memoryAddress">The memory address.</param>
        public Award(Int32 memoryAddress)
            : base(memoryAddress)
        { }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The Name.</value>
        public string Name
        {
            get
            {
                return ProcessMemory.ReadString(MemoryAddress + ShortcutOffsets.OffsetB, null);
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
                return ProcessMemory.ReadString(MemoryAddress + ShortcutOffsets.OffsetC, null);
            }
        }

        /// <summary>
        /// Gets the words that represent this award.
        /// </summary>
        /// <value>
        /// The words that represent this award.
        /// </value>
        public string SearchableNames
        {
            get
            {
                // The text is built once and cached, so a later change is not reflected. An empty
                // result is rebuilt on every call.
                if (string.IsNullOrEmpty(_searchableNames))
                {
                    _searchableNames = this.Name + " - " + this.ShortName;
                    _searchableNames = Converters.StringUtilities.RemoveDiacritics(_searchableNames);
                }
                return _searchableNames;
            }
        }

        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <returns></returns>
        public int ID
        {
            get
            {
                // The layout matches a club's IDs: ID at the offset, RowID at +4 and ID2 at +8.
                return ProcessMemory.ReadInt32(MemoryAddress + ShortcutOffsets.OffsetA);
            }
        }

        /// <summary>
        /// Gets the id2.
        /// </summary>
        /// <returns></returns>
        public int ID2
        {
            get
            {
                return ProcessMemory.ReadInt32(MemoryAddress + ShortcutOffsets.OffsetA + 0x8);
            }
        }

        /// <summary>
        /// Gets the row_id.
        /// </summary>
        /// <returns></returns>
        public int RowID
        {
            get
            {
                return ProcessMemory.ReadInt32(MemoryAddress + ShortcutOffsets.OffsetA + 0x4);
            }
        }

        /// <summary>
        /// Gets the nation address.
        /// </summary>
        /// <value>
        /// The topleaguenation address.
        /// </value>
        public Nation Nation
        {
            get
            {
                // Nation, Continent and Competition hold raw addresses. Each setter stores the
                // given object's address and needs a non-null value.
                return new Nation(ProcessMemory.ReadInt32(MemoryAddress + ShortcutOffsets.OffsetE));
            }
            set 
            {
                ProcessMemory.WriteInt32(value.MemoryAddress, MemoryAddress + ShortcutOffsets.OffsetE);
            }
        }

        /// <summary>
        /// Gets the continent address.
        /// </summary>
        /// <value>
        /// The continent address.
        /// </value>
        public Continent Continent
        {
            get
            {
                return new Continent(ProcessMemory.ReadInt32(MemoryAddress + ShortcutOffsets.OffsetD));
            }
            set 
            {
                ProcessMemory.WriteInt32(value.MemoryAddress, MemoryAddress + ShortcutOffsets.OffsetD);
            }
        }

        /// <summary>
        /// Gets the competition address.
        /// </summary>
        /// <value>
        /// The competition address.
        /// </value>
        public League Competition
        {
            get
            {
                return new League(ProcessMemory.ReadInt32(MemoryAddress + ShortcutOffsets.OffsetF));
            }
            set 
            {
                ProcessMemory.WriteInt32(value.MemoryAddress, MemoryAddress + ShortcutOffsets.OffsetF);
            }
        }

        /// <summary>
        /// Gets the reputation.
        /// </summary>
        /// <value>The reputation.</value>
        public byte Reputation
        {
            get
            {
                // The reputations are single bytes. isValid accepts only a Reputation from 1 to
                // 30.
                return ProcessMemory.ReadByte(MemoryAddress + ShortcutOffsets.OffsetG);
            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + ShortcutOffsets.OffsetG);
            }
        }

        /// <summary>
        /// Gets the national reputation.
        /// </summary>
        /// <value>The alt reputation.</value>
        public byte NationalReputation
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + ShortcutOffsets.OffsetH);
            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + ShortcutOffsets.OffsetH);
            }
        }

        /// <summary>
        /// Gets the winner home reputation.
        /// </summary>
        /// <value>The winner home.</value>
        public byte WinnerHomeReputation
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + ShortcutOffsets.OffsetI);
            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + ShortcutOffsets.OffsetI);
            }
        }

        /// <summary>
        /// Gets the winner world reputation.
        /// </summary>
        /// <value>The winner world.</value>
        public byte WinnerWorldReputation
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress + ShortcutOffsets.OffsetJ);
            }
            set
            {
                ProcessMemory.WriteByte(value, MemoryAddress + ShortcutOffsets.OffsetJ);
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
            int rowId = this.RowID;
            int id2 = this.ID2;

            // A valid award needs four things: ID and RowID not negative, ID2 equal to ID, a name
            // that is non-blank and at most 80 characters once diacritics are removed, and a
            // Reputation from 1 to 30.
            if (id > -1 && id2 == id && rowId > -1)
            {
                // Validate name 
                string name = Converters.StringUtilities.RemoveDiacritics(this.Name);
                if (string.IsNullOrEmpty(name) || string.IsNullOrWhiteSpace(name) || name.Length > 80)
                    return false;

                // Validate reputation
                byte rep = this.Reputation;
                if (rep > 0 && rep <= 30)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Compares one object with other member.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>the string comparison.</returns>
        public override int CompareTo(object obj)
        {
            // obj must be an Award. Ordering uses Name only and is culture-sensitive.
            Award o = (Award)obj;
            return Name.CompareTo(o.Name);
        }
    }
}
