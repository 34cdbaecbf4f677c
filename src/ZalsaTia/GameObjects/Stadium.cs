/*
 * Presents one stadium record in the game's memory as properties, each reading or writing the live
 * process at an ExtraOffsets offset from MemoryAddress. Scalar fields go through ProcessMemory
 * directly. The four capacity figures go through a StadiumMemoryAccessor built for this instance
 * in the constructor. Linked objects (city, nearby stadium, owning club) are stored as 32-bit
 * addresses and wrapped anew on each read. The roof and heating switches share one flags byte that
 * is edited read-modify-write, and only the search name is cached.
 */
using System;
using ZalsaTia.Converters;

namespace ZalsaTia.GameObjects
{
    internal class Stadium : BaseObject
    {
        /// <summary>
        /// Created once per Stadium in the constructor and handed this instance; the capacity
        /// properties call it and depend on it being set before they are used.
        /// </summary>
        private StadiumMemoryAccessor impl = null;
        
        public Stadium(int memoryAddress) : base(memoryAddress)
        {
            impl = new StadiumMemoryAccessor(this);
        }

        /// <summary>
        /// Stadium ID
        /// </summary>
        public int ID
        {
            get
            {
                // A zero or negative address means there is no record to read, so -1 is returned
                // without touching memory; Name uses this value in its placeholder.
                if (MemoryAddress > 0)
                    return ProcessMemory.ReadInt32(MemoryAddress + ExtraOffsets.shirtOffset);

                return -1;
            }
        }

        /// <summary>
        /// Stadium Location
        /// </summary>
        public City Location
        {
            get
            {
                // The field holds the address of a City record; a positive value is wrapped as a
                // new City, while zero or a negative value means no location and gives null.
                int pointer = ProcessMemory.ReadInt32(MemoryAddress + ExtraOffsets.reputationOffset);
                if (pointer > 0)
                    return new City(pointer);

                return null;
            }
            set
            {
                // A null value is ignored rather than written as zero, so this setter cannot clear
                // an existing link.
                if (value != null)
                    ProcessMemory.WriteInt32(value.MemoryAddress, MemoryAddress + ExtraOffsets.reputationOffset);
            }
        }

        /// <summary>
        /// Stadium Build Date
        /// </summary>
        public virtual DateTime BuildDate
        {
            // Virtual so that a derived type can change how the build date is read or written.
            get => ProcessMemory.ReadDate(MemoryAddress + ExtraOffsets.buildDateOffset);
            set => ProcessMemory.WriteDate(value, MemoryAddress + ExtraOffsets.buildDateOffset);
        }

        /// <summary>
        /// PitchLength NOT AVAILABLE
        /// </summary>
        public byte PitchLength
        {
            get => 0;
            set { }
        }

        /// <summary>
        /// PitchWidth NOT AVAILABLE
        /// </summary>
        public byte PitchWidth
        {
            get => 0;
            set { }
        }

        /// <summary>
        /// MaxPitchLength NOT AVAILABLE
        /// </summary>
        public byte MaxPitchLength
        {
            get => 0;
            set { }
        }

        /// <summary>
        /// MaxPitchWidth NOT AVAILABLE
        /// </summary>
        public byte MaxPitchWidth
        {
            get => 0;
            set { }
        }

        /// <summary>
        /// Stadium Capacity
        /// </summary>
        public int Capacity
        {
            get
            {
                int offset = ExtraOffsets.sponsorOffset;
                // Capacity figures go through the accessor's ReadCode and WriteCode with the
                // offset instead of a direct ProcessMemory call; the other three capacity
                // properties follow the same pattern, each with its own offset.
                return impl.ReadCode(offset);
            }
            set
            {
                int offset = ExtraOffsets.sponsorOffset;
                impl.WriteCode(offset, value);
            }
        }

        /// <summary>
        /// Stadium SeatingCapacity
        /// </summary>
        public int SeatingCapacity
        {
            get
            {
                int offset = ExtraOffsets.kitOffset;
                return impl.ReadCode(offset);
            }
            set
            {
                int offset = ExtraOffsets.kitOffset;
                impl.WriteCode(offset, value);
            }
        }

        /// <summary>
        /// Stadium CapacityAllSeaterCompetitions
        /// </summary>
        public int CapacityAllSeaterCompetitions
        {
            get
            {
                int offset = ExtraOffsets.trainingOffset;
                return impl.ReadCode(offset);
            }
            set
            {
                int offset = ExtraOffsets.trainingOffset;
                impl.WriteCode(offset, value);
            }
        }

        /// <summary>
        /// Stadium ExpansionCapacity
        /// </summary>
        public int ExpansionCapacity
        {
            get
            {
                int offset = ExtraOffsets.capacityOffset;
                return impl.ReadCode(offset);
            }
            set
            {
                int offset = ExtraOffsets.capacityOffset;
                impl.WriteCode(offset, value);
            }
        }

        /// <summary>
        /// Stadium UsedCapacity
        /// </summary>
        public int UsedCapacity
        {
            get
            {
                int offset = ExtraOffsets.stadiumOffset;
                return impl.ReadCode(offset);
            }
            set
            {
                int offset = ExtraOffsets.stadiumOffset;
                impl.WriteCode(offset, value);
            }
        }

        /// <summary>
        /// Searchable Name of the Stadium for search filter
        /// </summary>
        public string SearchableNames
        {
            get
            {
                // The search name is built on first use from Name with diacritics removed and then
                // kept, so a later rename is not picked up; an empty result is rebuilt on every
                // call because the cache test treats empty as missing.
                if (String.IsNullOrEmpty(this._searchableNames))
                {
                    this._searchableNames = this.Name;
                    this._searchableNames = this._searchableNames.RemoveDiacritics();
                }
                return this._searchableNames;
            }
        }

        /// <summary>
        /// Stadium Name.
        /// </summary>
        public string Name
        {
            get
            {
                // A zero pointer at this offset means the name string is absent, so a placeholder
                // built from ID is returned (ID 42 gives "Stadium 42"); otherwise the string is
                // read from the same field address.
                int pointer = ProcessMemory.ReadInt32(MemoryAddress + ExtraOffsets.contractSizeOffset);
                if (pointer == 0)
                    return $"Stadium {ID}";

                return ProcessMemory.ReadString(MemoryAddress + ExtraOffsets.contractSizeOffset, null);
            }
            set
            {
                int pointer = ProcessMemory.ReadInt32(MemoryAddress + ExtraOffsets.contractSizeOffset);
                // With no name string there is nothing to overwrite, so the setter returns without
                // writing.
                if (pointer == 0)
                    return;

                // The new name is fitted to the current one: it is padded with spaces to the
                // current length, and that length is passed to WriteString. Replacing "Old Park"
                // (8 characters) with "Ark" writes "Ark" followed by five spaces. Name is read
                // from memory again each time it is used here, and a current length of zero writes
                // nothing.
                int length = Name.Length;
                if (length > 0)
                {
                    value = value.PadRight(Name.Length);
                    ProcessMemory.WriteString(MemoryAddress + ExtraOffsets.contractSizeOffset, null, value, length);
                }
            }
        }

        /// <summary>
        /// StadiumExtras
        /// </summary>
        private StadiumExtras Extras
        {
            // Private flags byte behind IsCovered, HasRetractableRoof and HasUndersoilHeating;
            // each access reads or writes memory directly.
            get => (StadiumExtras)ProcessMemory.ReadByte(MemoryAddress + ExtraOffsets.coachOffset);
            set => ProcessMemory.WriteByte((byte)value, MemoryAddress + ExtraOffsets.coachOffset);
        }

        /// <summary>
        /// Stadium is covered (fixed roof)
        /// </summary>
        public bool IsCovered
        {
            get
            {
                return Extras.HasFlag(StadiumExtras.IsCovered);
            }
            set
            {
                // Setting ORs the flag into the current byte, so the other flags keep their state;
                // clearing writes back the byte as returned by Remove for this flag. Both branches
                // work on the live value, not a cached copy.
                if (value == true)
                    Extras |= StadiumExtras.IsCovered;
                else
                    Extras = Extras.Remove(StadiumExtras.IsCovered);
            }
        }

        /// <summary>
        /// Stadium has retractable roof
        /// </summary>
        public bool HasRetractableRoof
        {
            get
            {
                return Extras.HasFlag(StadiumExtras.RetractableRoof);
            }
            set
            {
                if (value == true)
                    Extras |= StadiumExtras.RetractableRoof;
                else
                    Extras = Extras.Remove(StadiumExtras.RetractableRoof);
            }
        }

        /// <summary>
        /// Stadium has undersoil heating
        /// </summary>
        public bool HasUndersoilHeating
        {
            get
            {
                return Extras.HasFlag(StadiumExtras.UndersoilHeating);
            }
            set
            {
                if (value == true)
                    Extras |= StadiumExtras.UndersoilHeating;
                else
                    Extras = Extras.Remove(StadiumExtras.UndersoilHeating);
            }
        }

        /// <summary>
        /// Pitch Type
        /// </summary>
        public PitchType PitchType
        {
            // The stored byte is cast to the enum without validation, as it is for State,
            // PitchDeteriorationRate and the two StadiumMatches fields, so an undefined number
            // comes back as an unnamed enum value.
            get => (PitchType)ProcessMemory.ReadByte(MemoryAddress + ExtraOffsets.flagOffset);
            set => ProcessMemory.WriteByte((byte)value, MemoryAddress + ExtraOffsets.flagOffset);
        }

        /// <summary>
        /// Pitch Condition
        /// </summary>
        public byte PitchCondition
        {
            get => ProcessMemory.ReadByte(MemoryAddress + ExtraOffsets.agentOffset);
            set => ProcessMemory.WriteByte(value, MemoryAddress + ExtraOffsets.agentOffset);
        }

        /// <summary>
        /// NearbyStadium
        /// </summary>
        public Stadium NearbyStadium
        {
            get
            {
                // Uses the same pointer scheme as Location: a positive address becomes a new
                // Stadium wrapper, anything else gives null, and a null assignment is ignored.
                int pointer = ProcessMemory.ReadInt32(MemoryAddress + ExtraOffsets.leagueOffset);
                if (pointer > 0)
                    return new Stadium(pointer);

                return null;
            }
            set
            {
                if (value != null)
                    ProcessMemory.WriteInt32(value.MemoryAddress, MemoryAddress + ExtraOffsets.leagueOffset);
            }
        }

        /// <summary>
        /// Stadium Owner
        /// </summary>
        public AbstractClub Owner
        {
            get
            {
                // The owner is stored as the address of a club record and wrapped as a new
                // AbstractClub on each read; a non-positive address means no owner.
                int pointer = ProcessMemory.ReadInt32(MemoryAddress + ExtraOffsets.squadCountOffset);
                if (pointer > 0)
                    return new AbstractClub(pointer);

                return null;
            }
            set
            {
                if (value != null)
                    ProcessMemory.WriteInt32(value.MemoryAddress, MemoryAddress + ExtraOffsets.squadCountOffset);
            }
        }

        /// <summary>
        /// Stadium Decay
        /// </summary>
        public byte Decay
        {
            // Decay, PitchCondition and PitchRecoveryRate are raw bytes from 0 to 255, passed
            // through with no scaling.
            get => ProcessMemory.ReadByte(MemoryAddress + ExtraOffsets.ratingOffset);
            set => ProcessMemory.WriteByte(value, MemoryAddress + ExtraOffsets.ratingOffset);
        }

        /// <summary>
        /// Stadium Latitude
        /// </summary>
        public float Latitude
        {
            // Coordinates are 32-bit floats, read and written as stored with no range check.
            get => ProcessMemory.ReadSingle(MemoryAddress + ExtraOffsets.valueOffset);
            set => ProcessMemory.WriteSingle(value, MemoryAddress + ExtraOffsets.valueOffset);
        }

        /// <summary>
        /// Stadium Longitude
        /// </summary>
        public float Longitude
        {
            get => ProcessMemory.ReadSingle(MemoryAddress + ExtraOffsets.wageOffset);
            set => ProcessMemory.WriteSingle(value, MemoryAddress + ExtraOffsets.wageOffset);
        }

        /// <summary>
        /// Stadium Extinct
        /// </summary>
        public bool Extinct
        {
            get
            {
                byte extinct = ProcessMemory.ReadByte(MemoryAddress + ExtraOffsets.fitnessOffset);
                // Only a stored 1 counts as extinct; 0 or any other value, such as 2, reads as
                // false. The setter always writes exactly 1 or 0.
                if (extinct == 1)
                    return true;

                return false;
            }

            set
            {
                byte extinct = 0;
                if (value == true)
                    extinct = 1;

                ProcessMemory.WriteByte(extinct, MemoryAddress + ExtraOffsets.fitnessOffset);
            }
        }

        /// <summary>
        /// Used as training ground if 1
        /// </summary>
        public byte IsTrainingGround
        {
            // Exposed as the raw byte, so values other than 0 and 1 pass through unchanged.
            get => ProcessMemory.ReadByte(MemoryAddress + ExtraOffsets.injuryOffset);
            set => ProcessMemory.WriteByte(value, MemoryAddress + ExtraOffsets.injuryOffset);
        }

        /// <summary>
        /// Pitch Deterioration Rates
        /// </summary>
        public PitchDeteriorationRate PitchDeteriorationRate
        {
            get => (PitchDeteriorationRate)ProcessMemory.ReadByte(MemoryAddress + ExtraOffsets.bonusOffset);
            set => ProcessMemory.WriteByte((byte)value, MemoryAddress + ExtraOffsets.bonusOffset);
        }

        /// <summary>
        /// Stadium PitchRecoveryRate
        /// </summary>
        public byte PitchRecoveryRate
        {
            get => ProcessMemory.ReadByte(MemoryAddress + ExtraOffsets.moraleOffset);
            set => ProcessMemory.WriteByte(value, MemoryAddress + ExtraOffsets.moraleOffset);
        }

        /// <summary>
        /// Stadium state
        /// </summary>
        public StadiumState State
        {
            get => (StadiumState)ProcessMemory.ReadByte(MemoryAddress + ExtraOffsets.suspensionOffset);
            set => ProcessMemory.WriteByte((byte)value, MemoryAddress + ExtraOffsets.suspensionOffset);
        }

        /// <summary>
        /// Stadium UsedByNationalTeam
        /// </summary>
        public StadiumMatches UsedByNationalTeam
        {
            get => (StadiumMatches)ProcessMemory.ReadByte(MemoryAddress + ExtraOffsets.chemistryOffset);
            set => ProcessMemory.WriteByte((byte)value, MemoryAddress + ExtraOffsets.chemistryOffset);
        }

        /// <summary>
        /// Stadium UsedByNationalU21Team
        /// </summary>
        public StadiumMatches UsedByNationalU21Team
        {
            get => (StadiumMatches)ProcessMemory.ReadByte(MemoryAddress + ExtraOffsets.scoutingOffset);
            set => ProcessMemory.WriteByte((byte)value, MemoryAddress + ExtraOffsets.scoutingOffset);
        }

        /// <summary>
        /// Stadium DatePitchLastRelaid
        /// </summary>
        public DateTime DatePitchLastRelaid
        {
            // Dates are decoded and encoded by ProcessMemory.ReadDate and WriteDate at this
            // offset; BuildDate and PitchRelayRequiredDate use the same pair.
            get => ProcessMemory.ReadDate(MemoryAddress + ExtraOffsets.potentialOffset);
            set => ProcessMemory.WriteDate(value, MemoryAddress + ExtraOffsets.potentialOffset);
        }

        /// <summary>
        /// Stadium PitchRelayRequiredDate
        /// </summary>
        public DateTime PitchRelayRequiredDate
        {
            get => ProcessMemory.ReadDate(MemoryAddress + ExtraOffsets.heightOffset);
            set => ProcessMemory.WriteDate(value, MemoryAddress + ExtraOffsets.heightOffset);
        }

        public override string ToString()
        {
            // Returns Name, so a stadium without a name string shows as its "Stadium {ID}"
            // placeholder.
            return Name;
        }
    }
}
