/*
 * Links a memory record to a club, resolving the stored club ID against DataLoader.Clubs, and
 * reads an optional URL string.
 */
using ZalsaTia.Converters;
using System;
using System.Windows;

namespace ZalsaTia.GameObjects
{
    class MediaClub : BaseObject
    {
        public MediaClub(int memoryAddress) : base(memoryAddress) { }

        /// <summary>
        /// List.Find returns null when no club has the stored ID. The setter writes the ID to two
        /// consecutive ints.
        /// </summary>
        public Club Club
        {
            get
            {
                int clubID = ProcessMemory.ReadInt32(this.MemoryAddress + SByteDefaults.defaultA);
                return DataLoader.Clubs.Find(c => c.ID == clubID);
            }
            set
            {
                if (value != null)
                {
                    ProcessMemory.WriteInt32(value.ID, this.MemoryAddress + SByteDefaults.defaultA);
                    ProcessMemory.WriteInt32(value.ID, this.MemoryAddress + SByteDefaults.defaultA + 4);
                }
            }
        }

        public string URL
        {
            get { return ProcessMemory.ReadString(this.MemoryAddress + SByteDefaults.defaultB); }
        }

        /// <summary>
        /// When Club is null, the empty-URL branch throws, while the other branch prints an empty
        /// club part.
        /// </summary>
        public override string ToString()
        {
            string URL = this.URL;

            if (String.IsNullOrEmpty(URL))
            {
                return this.Club.ToString();
            }

            return this.Club + " - " + this.URL;
        }
    }
}
