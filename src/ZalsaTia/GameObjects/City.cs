/*
 * Wraps a city record in game memory: its name, ID, coordinates, altitude and small attribute
 * bytes, all at AddressOffsets.PlayerOffset fields. Nation, LocalRegion and Weather are pointer
 * fields: each getter wraps the stored pointer in a new object on every call, and each setter
 * stores the target's MemoryAddress. Cities sort by name rather than by address. SearchableNames
 * caches a diacritics-free name for text search.
 */
using ZalsaTia.Converters;
using System;

namespace ZalsaTia.GameObjects
{
    internal class City : BaseObject
    {
        public City(int memoryAddress) : base(memoryAddress)
        {
		}

		public String Name
		{
			get
			{
                // Passes null as the second argument of ReadString; the name is read from memory
                // on every access.
                return ProcessMemory.ReadString(this.MemoryAddress + AddressOffsets.PlayerOffset02, null);
			}
		}
		
		public String SearchableNames
		{
			get
			{
				// Computed once and then kept in _searchableNames, so a later change to the name
				// in memory is not picked up. An empty name leaves the cache empty, so the value
				// is recomputed on each call.
				if(string.IsNullOrEmpty(_searchableNames))
				{
					this._searchableNames = this.Name;
					this._searchableNames = StringUtilities.RemoveDiacritics(this._searchableNames);
				}
				return this._searchableNames;
			}
		}

		/// <summary>
		/// Hides BaseObject.ID with `new`, so only code that holds a City-typed reference gets the
		/// value read from memory; through a BaseObject reference the result is -1.
		/// </summary>
		public new int ID
		{
			get
			{
                return ProcessMemory.ReadInt32(this.MemoryAddress + AddressOffsets.PlayerOffset03);
            }
		}
		
		public Nation Nation
        {
            get
            {
                return new GameObjects.Nation(ProcessMemory.ReadInt32(this.MemoryAddress + AddressOffsets.PlayerOffset09));
            }

            set
            {
                ProcessMemory.WriteInt32(value.MemoryAddress, this.MemoryAddress + AddressOffsets.PlayerOffset09);
            }
        }

        public float Latitude
        {
			get
			{
                return ProcessMemory.ReadSingle(this.MemoryAddress + AddressOffsets.PlayerOffset04);
			}

			set
			{
                ProcessMemory.WriteSingle(value, this.MemoryAddress + AddressOffsets.PlayerOffset04);
			}
		}
		
		public float Longitude
        {
			get
			{
                return ProcessMemory.ReadSingle(this.MemoryAddress + AddressOffsets.PlayerOffset05);
			}

			set
            {
                ProcessMemory.WriteSingle(value, this.MemoryAddress + AddressOffsets.PlayerOffset05);
			}
		}

		public short Altitude
        {
			get
			{
                return ProcessMemory.ReadInt16(this.MemoryAddress + AddressOffsets.PlayerOffset06);
			}

			set
			{
                ProcessMemory.WriteInt16(value, this.MemoryAddress + AddressOffsets.PlayerOffset06);
			}
		}
		
		public sbyte InhabintantsRange
        {
			get
			{
                return (sbyte)ProcessMemory.ReadSByte(this.MemoryAddress + AddressOffsets.PlayerOffset08);
			}

			set
            {
                ProcessMemory.WriteSByte(value, this.MemoryAddress + AddressOffsets.PlayerOffset08);
			}
		}
		
		public sbyte Atraction
        {
			get
			{
                return (sbyte)ProcessMemory.ReadSByte(this.MemoryAddress + AddressOffsets.PlayerOffset07);
			}

			set
			{
                ProcessMemory.WriteSByte(value, this.MemoryAddress + AddressOffsets.PlayerOffset07);
			}
		}
		
		public LocalRegion LocalRegion
        {
            get
            {
                return new LocalRegion(ProcessMemory.ReadInt32(this.MemoryAddress + AddressOffsets.PlayerOffset10));
            }

            set
            {
                // A null value is ignored and the current pointer stays in place; the Weather
                // setter does the same.
                if(value != null)
					ProcessMemory.WriteInt32(value.MemoryAddress, this.MemoryAddress + AddressOffsets.PlayerOffset10);
            }
        }

        public Weather Weather
        {
            get
            {
                return new Weather(ProcessMemory.ReadInt32(this.MemoryAddress + AddressOffsets.PlayerOffset11));
            }

            set
            {
                if(value != null)
					ProcessMemory.WriteInt32(value.MemoryAddress, this.MemoryAddress + AddressOffsets.PlayerOffset11);
            }
        }

        public override string ToString()
		{
			return this.Name;
		}
		
		/// <summary>
		/// Replaces address ordering with a culture-sensitive comparison of names, so a sorted list
		/// of cities is alphabetical, while equality and hashing still go by address.
		/// </summary>
		public override int CompareTo(object obj)
		{
			City c = (City) obj;
			return this.Name.CompareTo(c.Name);
		}
    }
}
