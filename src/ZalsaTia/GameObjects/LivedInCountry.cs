/*
 * Reads a small record of another process's memory: a club ID int at its start and a writable
 * 16-bit day count 4 bytes after it. ToString combines the two into one line.
 */
using ZalsaTia.Converters;
using System.Windows;

namespace ZalsaTia.GameObjects
{
    class LivedInCountry : BaseObject
    {
        public LivedInCountry(int memoryAddress) : base(memoryAddress) { }

        public int ClubID
        {
            get { return ProcessMemory.ReadInt32( this.MemoryAddress ); }
        }

        public short DaysPassed
        {
            get { return ProcessMemory.ReadInt16( this.MemoryAddress + 4 ); }
            set { ProcessMemory.WriteInt16( value, this.MemoryAddress + 4 ); }
        }

        public override string ToString()
        {
            int clubID = this.ClubID;
            return "Lived at club " + clubID + " for " + this.DaysPassed;
        }
    }
}
