/*
 * Wraps a media record in another process's memory. Its scalar fields are read at OffsetDefaults
 * offsets, and byte fields are cast to enums. LocalRegion, City and Continent are pointers: zero
 * reads as null, and a null object or one at address zero is never written. Each list property
 * takes a count from ProcessMemory.GetRecordCount and a base pointer from the same offset, builds
 * one object per element, and returns null when the count is 200 or more. MediaType wraps a single
 * byte holding a MediaTypes value.
 */
using ZalsaTia.Converters;
using System;
using System.Collections.Generic;
using System.Windows;

namespace ZalsaTia.GameObjects
{
    class MediaSource : BaseObject
    {
        public MediaSource(int memoryAddress) : base(memoryAddress) { }

        public int ID
        {
            // The ID is at SignedSlot01, RowID is 4 bytes after it and ID2 is 8 bytes after it;
            // isValid relies on all three.
            get { return ProcessMemory.ReadInt32(this.MemoryAddress + OffsetDefaults.SignedSlot01); }
        }

        public int ID2
        {
            get { return ProcessMemory.ReadInt32(this.MemoryAddress + OffsetDefaults.SignedSlot01 + 8); }
        }

        public int RowID
        {
            get { return ProcessMemory.ReadInt32(this.MemoryAddress + OffsetDefaults.SignedSlot01 + 4); }
        }

        public string Name
        {
            get { return ProcessMemory.ReadString(this.MemoryAddress + OffsetDefaults.SignedSlot02); }
        }

        /// <summary>
        /// Caches the diacritic-stripped Name after its first non-empty read.
        /// </summary>
        public string SearchableNames
        {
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

        public string URL
        {
            get { return ProcessMemory.ReadString(this.MemoryAddress + OffsetDefaults.SignedSlot03); }
        }

        public MediaPeriod Period
        {
            // The single stored byte is cast straight to the enum; values outside the enum's
            // members still come back as numbers.
            get { return (MediaPeriod)ProcessMemory.ReadByte(this.MemoryAddress + OffsetDefaults.ShortSlot02); }
            set { ProcessMemory.WriteByte((byte)value, this.MemoryAddress + OffsetDefaults.ShortSlot02); }
        }

        public MediaScope Scope
        {
            get { return (MediaScope)ProcessMemory.ReadByte(this.MemoryAddress + OffsetDefaults.ShortSlot03); }
            set { ProcessMemory.WriteByte((byte)value, this.MemoryAddress + OffsetDefaults.ShortSlot03); }
        }

        public MediaStyle Style
        {
            get { return (MediaStyle)ProcessMemory.ReadByte(this.MemoryAddress + OffsetDefaults.ShortSlot04); }
            set { ProcessMemory.WriteByte((byte)value, this.MemoryAddress + OffsetDefaults.ShortSlot04); }
        }

        public LocalRegion LocalRegion
        {
            get
            {
                int address = ProcessMemory.ReadInt32(this.MemoryAddress + OffsetDefaults.ShortSlot05);
                // An address of zero reads as null; any other value is wrapped without further
                // checks.
                if (address == 0)
                {
                    return null;
                }

                return new LocalRegion(address);
            }
            set
            {
                // Null objects, and objects at address zero, are ignored rather than written.
                if (value == null || value.MemoryAddress == 0)
                {
                    return;
                }
                ProcessMemory.WriteInt32(value.MemoryAddress, this.MemoryAddress + OffsetDefaults.ShortSlot05);
            }
        }

        public City City
        {
            get
            {
                int address = ProcessMemory.ReadInt32(this.MemoryAddress + OffsetDefaults.ShortSlot06);
                if (address == 0)
                {
                    return null;
                }

                return new City(address);
            }
            set
            {
                if (value == null || value.MemoryAddress == 0)
                {
                    return;
                }
                ProcessMemory.WriteInt32(value.MemoryAddress, this.MemoryAddress + OffsetDefaults.ShortSlot06);
            }
        }

        public Continent Continent
        {
            get
            {
                int address = ProcessMemory.ReadInt32(this.MemoryAddress + OffsetDefaults.ShortSlot01);
                if (address == 0)
                {
                    return null;
                }

                return new Continent(address);
            }
            set
            {
                if (value == null || value.MemoryAddress == 0)
                {
                    return;
                }
                ProcessMemory.WriteInt32(value.MemoryAddress, this.MemoryAddress + OffsetDefaults.ShortSlot01);
            }
        }

        /// <summary>
        /// Elements are single bytes stored inline: element i is at base + i, unlike the pointer
        /// lists below that read base + 4*i. GetRecordCount is called with 1 here and with 4 there.
        /// </summary>
        public List<MediaType> Types
        {
            get
            {
                int count = ProcessMemory.GetRecordCount(this.MemoryAddress + OffsetDefaults.SignedSlot05, 1);
                int address = ProcessMemory.ReadInt32(this.MemoryAddress + OffsetDefaults.SignedSlot05);

                // sanity check
                if (count < 200)
                {
                    List<MediaType> result = new List<MediaType>();
                    for (int i = 0; i < count; i++)
                    {
                        int addr = address + i;
                        MediaType media = new MediaType(addr);

                        result.Add(media);
                    }
                    return result;
                }

                return null;
            }
        }

        public List<MediaSource> LinkedMedia
        {
            get
            {
                // Each element is a 4-byte pointer that is read and then wrapped as a MediaSource;
                // the pointer is not checked for zero.
                int count = ProcessMemory.GetRecordCount(this.MemoryAddress + OffsetDefaults.SignedSlot06, 4);
                int address = ProcessMemory.ReadInt32(this.MemoryAddress + OffsetDefaults.SignedSlot06);

                // sanity check
                if (count < 200)
                {
                    List<MediaSource> result = new List<MediaSource>();
                    for (int i = 0; i < count; i++)
                    {
                        int addr = ProcessMemory.ReadInt32(address + i * 4);
                        MediaSource media = new MediaSource(addr);

                        result.Add(media);
                    }
                    return result;
                }

                return null;
            }
        }

        public List<Nation> Nations
        {
            get
            {
                int count = ProcessMemory.GetRecordCount(this.MemoryAddress + OffsetDefaults.SignedSlot07, 4);
                int address = ProcessMemory.ReadInt32(this.MemoryAddress + OffsetDefaults.SignedSlot07);

                // sanity check
                if (count < 200)
                {
                    List<Nation> result = new List<Nation>();
                    for (int i = 0; i < count; i++)
                    {
                        int addr = ProcessMemory.ReadInt32(address + i * 4);
                        Nation media = new Nation(addr);

                        result.Add(media);
                    }
                    return result;
                }

                return null;
            }
        }

        /// <summary>
        /// Each entry points to a MediaClub; reading media.Club runs the DataLoader lookup for
        /// every element.
        /// </summary>
        public List<MediaClub> Clubs
        {
            get
            {
                int count = ProcessMemory.GetRecordCount(this.MemoryAddress + OffsetDefaults.SignedSlot09, 4);
                int address = ProcessMemory.ReadInt32(this.MemoryAddress + OffsetDefaults.SignedSlot09);

                // sanity check
                if (count < 200)
                {
                    List<MediaClub> result = new List<MediaClub>();
                    for (int i = 0; i < count; i++)
                    {
                        int addr = ProcessMemory.ReadInt32(address + i * 4);
                        MediaClub media = new MediaClub(addr);
                        Club club = media.Club;
                        result.Add(media);
                    }
                    return result;
                }

                return null;
            }
        }

        /// <summary>
        /// The record counts as valid only when ID and RowID are non-negative and ID2 equals ID.
        /// For example, ID 12, RowID 3 and ID2 12 gives true, while ID2 13 gives false.
        /// </summary>
        internal virtual bool isValid()
        {
            int id = this.ID;
            int rId = this.RowID;
            int id2 = this.ID2;

            if (id > -1 && id2 == id && rId > -1)
            {
                return true;
            }

            return false;
        }

        public override string ToString()
        {
            // Leaves a trailing " - " after the period.
            return (this.Name + " - " + this.Style + " - " + this.Period + " - ");
        }
    }

    /// <summary>
    /// Reads and writes one byte at its own address as a MediaTypes value.
    /// </summary>
    class MediaType : BaseObject
    {
        public MediaType(int memoryAddress) : base(memoryAddress) { }

        public MediaTypes Type
        {
            get { return (MediaTypes)ProcessMemory.ReadByte(this.MemoryAddress); }
            set { ProcessMemory.WriteByte((byte)value, this.MemoryAddress); }
        }

        public override string ToString()
        {
            return this.Type.ToString();
        }
    }
}
