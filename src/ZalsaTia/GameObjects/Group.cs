/*
 * Reads a group's table from game memory. The team count is the byte four bytes before the group's
 * address, and the standings are consecutive records ListOffsetA bytes apart starting at that
 * address.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZalsaTia.GameObjects
{
    class Group : BaseObject
    {
        public Group(int memoryAddress) : base(memoryAddress) { }

        public byte NumberOfTeams
        {
            get
            {
                return ProcessMemory.ReadByte(MemoryAddress - 4);
            }
        }
        /// <summary>
        /// Returns null if the count is 30 or more, or if any record fails IsValid against the
        /// count. Otherwise it returns the records sorted by Position, so memory order 2, 1, 3
        /// comes back as 1, 2, 3.
        /// </summary>
        public List<Standing> Standings
        {
            get
            {
                int numTeams = (int)NumberOfTeams;
                if (numTeams < 30)
                {
                    List<Standing> sresult = new List<Standing>((int)NumberOfTeams);
                    for (int i = 0; i < NumberOfTeams; i++)
                    {
                        Standing aStanding = new Standing((MemoryAddress + i * StandingOffsets.ListOffsetA));
                        if (!aStanding.IsValid(NumberOfTeams)) return null;
                        sresult.Add(aStanding);
                    }

                    return sresult.OrderBy(p => p.Position).ToList(); // Sort the list based on the Position
                }
                else return null;                
            }
        }
    }
}
