/*
 * Exposes an injury definition in game memory: a read-only ID and name, enum-typed category,
 * cause, age rule, season and seriousness bytes, ratios, day counts and flags. Every property
 * reads or writes ProcessMemory at a CodeTables offset on each access. The four treatment options
 * share one Treatment byte as bit flags, each exposed as its own bool that rewrites the whole
 * byte. Contagious and Recurring each use a byte of their own holding 0 or 1.
 */
using System;

namespace ZalsaTia.GameObjects
{
    class Injury : BaseObject
    {
        public Injury(int memoryAddress) : base(memoryAddress) { }

        /// <summary>
        /// Values equal the bit masks the Treatment properties test: 1, 2, 4 and 8.
        /// </summary>
        internal enum TreatmentType { BY_PHYSIO = 1, BY_SPECIALIST = 2, BY_INJECTION = 4, BY_ISOLATION = 8 }

        public int ID { get { return ProcessMemory.ReadInt32(MemoryAddress + CodeTables.Threshold); } }
        /// <summary>
        /// Title-cases the stored name by uppercasing the first character and lowercasing the rest,
        /// so "HAMSTRING STRAIN" becomes "Hamstring strain"; an empty string comes back as is.
        /// </summary>
        public string Name { get { string cResult = ProcessMemory.ReadString(MemoryAddress + CodeTables.Limit, null); if (cResult.Length > 0) cResult = char.ToUpper(cResult[0]) + cResult.Substring(1, cResult.Length - 1).ToLower(); return cResult; } }

        /// <summary>
        /// Diacritic-free copy of Name, computed only while _searchableNames is empty and then
        /// reused.
        /// </summary>
        public string SearchableNames
        {
            get
            {
                if (string.IsNullOrEmpty(_searchableNames))
                {
                    _searchableNames = Name;
                    _searchableNames = Converters.StringUtilities.RemoveDiacritics(_searchableNames);
                }

                return _searchableNames;
            }
        }

        /// <summary>
        /// Wraps the enum's text between "p" and "f" and returns what StringStubs.ReturnEmpty gives
        /// for it; an enum value with no named member renders as its number.
        /// </summary>
        public string CategoryToString
        {
            get
            {
                return StringStubs.ReturnEmpty("p" + Category + "f");
            }
        }
        /// <summary>
        /// Any byte is cast to Category, including values with no named member.
        /// </summary>
        public Category Category { get { return (Category)ProcessMemory.ReadByte(MemoryAddress + CodeTables.Bound); } set { ProcessMemory.WriteByte((byte)value, MemoryAddress + CodeTables.Bound); } }
        public byte MatchInjuryPercentage { get { return ProcessMemory.ReadByte(MemoryAddress + CodeTables.Digit0); } set { ProcessMemory.WriteByte(value, MemoryAddress + CodeTables.Digit0); } }
        public Cause Cause { get { return (Cause)ProcessMemory.ReadByte(MemoryAddress + CodeTables.Digit1); } set { ProcessMemory.WriteByte((byte)value, MemoryAddress + CodeTables.Digit1); } }
        public string CauseToString
        {
            get
            {
                return StringStubs.ReturnEmpty("p" + Cause + "f");
            }
        }
        public AgeRule AgeRule { get { return (AgeRule)ProcessMemory.ReadByte(MemoryAddress + CodeTables.Digit2); } set { ProcessMemory.WriteByte((byte)value, MemoryAddress + CodeTables.Digit2); } }
        public InjurySeason InjurySeason { get { return (InjurySeason)ProcessMemory.ReadByte(MemoryAddress + CodeTables.Digit3); } set { ProcessMemory.WriteByte((byte)value, MemoryAddress + CodeTables.Digit3); } }
        public Seriousness Seriousness { get { return (Seriousness)ProcessMemory.ReadByte(MemoryAddress + CodeTables.Digit5); } set { ProcessMemory.WriteByte((byte)value, MemoryAddress + CodeTables.Digit5); } }
        public string SeriousnessToString
        {
            get
            {
                return StringStubs.ReturnEmpty("p" + Seriousness + "f");
            }
        }

        public float OccurrenceRatio { get { return ProcessMemory.ReadSingle(MemoryAddress + CodeTables.Comma); } set { ProcessMemory.WriteSingle(value, MemoryAddress + CodeTables.Comma); } }
        public byte InactiveRatio { get { return ProcessMemory.ReadByte(MemoryAddress + CodeTables.Digit9); } set { ProcessMemory.WriteByte(value, MemoryAddress + CodeTables.Digit9); } }
        public Int16 MinimumDays { get { return ProcessMemory.ReadInt16(MemoryAddress + CodeTables.GreaterThan); } set { ProcessMemory.WriteInt16(value, MemoryAddress + CodeTables.GreaterThan); } }
        public Int16 ExtraDays { get { return ProcessMemory.ReadInt16(MemoryAddress + CodeTables.At); } set { ProcessMemory.WriteInt16(value, MemoryAddress + CodeTables.At); } }
        /// <summary>
        /// Bit 0 is physio, bit 1 specialist, bit 2 injection and bit 3 isolation: 0b0101 reads as
        /// physio and injection.
        /// </summary>
        public byte Treatment { get { return ProcessMemory.ReadByte(MemoryAddress + CodeTables.Digit8); } set { ProcessMemory.WriteByte(value, MemoryAddress + CodeTables.Digit8); } }
        public bool TreatmentByPhysio { 
            get 
            {
                int mask = 0b_0001;
                int result = Treatment & mask; 
                if (result > 0) return true;
                return false;
            }
            // Reads Treatment, changes one bit and writes the byte back: clearing physio on 0b0101
            // gives 0b0101 & 0b1110 = 0b0100.
            set
            {
                if (value == false) Treatment = (byte)(Treatment & 0b_1110);
                else Treatment = (byte)(Treatment | 0b_0001);
            }
        }
        public bool TreatmentBySpecialist
        {
            get
            {
                int mask = 0b_0010;
                int result = Treatment & mask;
                if (result > 0) return true;
                return false;
            }
            set
            {
                if (value == false) Treatment = (byte)(Treatment & 0b_1101);
                else Treatment = (byte)(Treatment | 0b_0010);
            }
        }
        public bool TreatmentByInjection
        {
            get
            {
                int mask = 0b_0100;
                int result = Treatment & mask;
                if (result > 0) return true;
                return false;
            }
            set
            {
                if (value == false) Treatment = (byte)(Treatment & 0b_1011);
                else Treatment = (byte)(Treatment | 0b_0100);
            }
        }
        public bool TreatmentByIsolation
        {
            get
            {
                int mask = 0b_1000;
                int result = Treatment & mask;
                if (result > 0) return true;
                return false;
            }
            set
            {
                if (value == false) Treatment = (byte)(Treatment & 0b_0111);
                else Treatment = (byte)(Treatment | 0b_1000);
            }
        }

        /// <summary>
        /// Only the exact byte 0x01 reads as true; any other value, 2 included, reads false. The
        /// setter writes 0x01 or 0x00.
        /// </summary>
        public bool Contagious
        {
            get
            {
                if (ProcessMemory.ReadByte(MemoryAddress + CodeTables.Digit4) == 0x01) return true;
                else return false;
            }
            set
            {
                if (value == true) ProcessMemory.WriteByte(0x01, MemoryAddress + CodeTables.Digit4);
                else ProcessMemory.WriteByte(0x00, MemoryAddress + CodeTables.Digit4);
            }
        }

        /// <summary>
        /// Same 0x01/0x00 encoding as Contagious, on its own byte.
        /// </summary>
        public bool Recurring
        {
            get
            {
                if (ProcessMemory.ReadByte(MemoryAddress + CodeTables.Colon) == 0x01) return true;
                else return false;
            }
            set
            {
                if (value == true) ProcessMemory.WriteByte(0x01, MemoryAddress + CodeTables.Colon);
                else ProcessMemory.WriteByte(0x00, MemoryAddress + CodeTables.Colon);
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
