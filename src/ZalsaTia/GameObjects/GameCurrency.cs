/*
 * Wraps a currency record in the game's memory. Integer identifiers and three strings are read at
 * StructOffsets fields, and a float value can be read and written. isValid checks the identifiers
 * for a plausible record, and ToString builds a display line.
 */
using System;

namespace ZalsaTia.GameObjects
{
    class GameCurrency : BaseObject
    {
        public GameCurrency(Int32 memoryAddress) : base(memoryAddress){}
        public override int ID { get { return ProcessMemory.ReadInt32(MemoryAddress + StructOffsets.Field20); } }
        /// <summary>
        /// ID2 reads the same offset as ID.
        /// </summary>
        public Int32 ID2 { get { return ProcessMemory.ReadInt32(MemoryAddress + StructOffsets.Field20); } }
        public Int32 RowID { get { return ProcessMemory.ReadInt32(MemoryAddress + StructOffsets.Field24); } }
        /// <summary>
        /// Each of the three strings is empty when the address is not positive or the read gives
        /// null.
        /// </summary>
        public string ShortName { get { if (MemoryAddress > 0) { return ProcessMemory.ReadString(MemoryAddress + StructOffsets.Field36, null) ?? String.Empty; } else { return String.Empty; } } }
        public string Name { get { if (MemoryAddress > 0) { return ProcessMemory.ReadString(MemoryAddress + StructOffsets.Field32, null) ?? String.Empty; } else { return String.Empty; } } }
        public string Symbol { get { if (MemoryAddress > 0) { return ProcessMemory.ReadString(MemoryAddress + StructOffsets.Field44, null) ?? String.Empty; } else { return String.Empty; } } }
        public Single Value { get { return ProcessMemory.ReadSingle(MemoryAddress + StructOffsets.Field48); } set { ProcessMemory.WriteSingle(value, MemoryAddress + StructOffsets.Field48); } }
        /// <summary>
        /// Passes when ID and RowID are 0 or more and the two reads of the ID field agree. For
        /// example, ID 4 with RowID 0 passes, and RowID -1 fails.
        /// </summary>
        internal virtual bool isValid()
        {
            Int32 _ID = ID;
            Int32 _RowID = RowID;
            Int32 _PID = ID2;
            if (_ID > -1 && _PID == _ID && _RowID > -1)
                return true;
            return false;
        }
        public override string ToString()
        {
            // Produces "name, symbol(value)". For example, a value of 1.5 ends the text with
            // "(1.5)".
            return Name + ", " + Symbol + "(" + Value + ")";
        }
    }
}
