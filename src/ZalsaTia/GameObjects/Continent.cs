/*
 * Wraps a continent record in another process's memory at a given address and reads its
 * identifiers and name from fixed offsets through ProcessMemory on every access, so nothing is
 * cached. isValid checks the three integer fields for a plausible record. CompareTo sorts by name,
 * and Equals matches either an identifier or an address.
 */
namespace ZalsaTia.GameObjects
{
    using System;
    using ZalsaTia;

    class Continent : BaseObject
    {
        public Continent(Int32 memoryAddress) : base(memoryAddress){}
        /// <summary>
        /// ID is read at +20, RowID at +24 and ID2 at +28, so the three integers sit next to each
        /// other.
        /// </summary>
        public override int ID { get { return ProcessMemory.ReadInt32(MemoryAddress + 20); } }
        public Int32 ID2 { get { return ProcessMemory.ReadInt32(MemoryAddress + 20 + 8); } }
        public Int32 RowID { get { return ProcessMemory.ReadInt32(MemoryAddress + 20 + 4); } }
        /// <summary>
        /// An address of zero or below returns an empty string without touching memory, and a null
        /// read also becomes an empty string.
        /// </summary>
        public string Name { get { if (MemoryAddress > 0) { return ProcessMemory.ReadString(MemoryAddress + GeneratorDefaults.DefaultByte08, null) ?? String.Empty; } else { return String.Empty; } } }
        /// <summary>
        /// Accepts only an ID from 1 to 10. For example, ID 3 with RowID -1 and ID2 0 passes on the
        /// first test. ID 3 with ID2 5 fails. ID 3 with ID2 3 and RowID -2 fails.
        /// </summary>
        internal virtual bool isValid()
        {
            Int32 _ID = ID;
            Int32 _RowID = RowID;
            Int32 _PID = ID2;

            if (_ID <= 10 && _ID > 0)
            {
                if (_RowID == -1 && _PID == 0 && _ID > 0)
                    return true;
                else if (_ID != _PID && _ID <= 0)
                    return false;
                else if (_PID > 0 && _ID != _PID)
                    return false;
                else if (_RowID < 0)
                    return false;
                else
                    return true;
            }
            else
                return false;
        }
        public override int CompareTo(object obj)
        {
            Continent newObj = (Continent)obj;
            return Name.CompareTo(newObj.Name);
        }
        public override bool Equals(object obj)
        {
            // An int argument below 1000 is treated as an ID: Equals(5) compares ID with 5. An int
            // of 1000 or more is compared with MemoryAddress. Any other argument is cast to
            // Continent and compared by address.
            if (obj is int)
            {
                Int32 id = (Int32)obj;
                if (id < 1000)
                {
                    if (ID == id)
                        return true;
                    return false;
                }
                else
                {
                    return MemoryAddress == id;
                }
            }
            else return MemoryAddress == ((Continent)obj).MemoryAddress;
        }
        public override string ToString()
        {
            if (Name != string.Empty)
                return Name;
            return string.Empty;
        }
        /// <summary>
        /// Calls the BaseObject implementation directly, so the ID-or-address rule of the object
        /// override above does not apply here.
        /// </summary>
        public bool Equals(Continent obj) { return base.Equals((BaseObject)obj); }
        public override int GetHashCode() { return base.GetHashCode(); }
    }
}
