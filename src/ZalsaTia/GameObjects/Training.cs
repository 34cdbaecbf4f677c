/*
 * Wraps a training record at a memory address. Each property read goes back to process memory and
 * builds new wrapper objects, so nothing is cached between reads. Club follows the pointer stored
 * at MediumWidth.
 */
using System.Collections.Generic;

namespace ZalsaTia.GameObjects
{
    internal class Training : BaseObject
    {
        public Training(int memoryAddress) : base(memoryAddress)
        {
        }

        public Club Club
        {
            get { return new Club(ProcessMemory.ReadInt32(MemoryAddress + WidthSizes.MediumWidth)); }
        }

        public List<CoachesAssignment> CoachesAssignments
        {
            get
            {
                var assignments = new List<CoachesAssignment>();
                // Both the count and the list pointer come from the LargeWidth field. Entry i is
                // taken at addr + i * 4, so i = 2 gives addr + 8, and a count of 0 yields an empty
                // list.
                int count = ProcessMemory.GetRecordCount(MemoryAddress + WidthSizes.LargeWidth, 4);
                int addr = ProcessMemory.ReadInt32(MemoryAddress + WidthSizes.LargeWidth);
                for (int i = 0; i < count; i++) assignments.Add(new CoachesAssignment(addr + i * 4));
                return assignments;
            }
        }
    }
}
