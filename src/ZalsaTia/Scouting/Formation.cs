/*
 * Holds one formation as a name and eleven slot positions that XmlSerializer reads and writes
 * under a Tatic root, plus the last line-up chosen for it, which is not serialized. BestFormations
 * fills BestTeam with player key and slot index pairs, then reads the score back through
 * calculateTotal.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using ZalsaTia.GameObjects;

namespace ZalsaTia.Scouting
{
    [XmlRoot(ElementName = "Tatic")]
    public class Formation
    {
        string taticName;
        /// <summary>
        /// Indexed by slot number 0 to 10; GetPosition reads it directly, so an index outside the
        /// array throws IndexOutOfRangeException.
        /// </summary>
        EnumPlayerPositions[] formationPositions = new EnumPlayerPositions[11];

        [XmlIgnore]
        List<KeyValuePair<int, short>> bestTeam = new List<KeyValuePair<int, short>>();
        public Formation()
        {
        }

        [XmlElement("Name")]
        public string TaticName
        {
            get { return taticName; }
            set { taticName = value; }
        }

        [XmlElement("Positions")]
        public EnumPlayerPositions[] FormationPositions
        {
            get { return formationPositions; }
            set { formationPositions = value; }
        }


       
        [XmlIgnore]
        public List<KeyValuePair<int, short>> BestTeam
        {
            get { return bestTeam; }
            set { bestTeam = value; }
        }

        public EnumPlayerPositions GetPosition(int index)
        {
            return formationPositions[index];
        }

        /// <summary>
        /// Always returns the eleven slot indices 0 to 10, not the stored positions.
        /// </summary>
        public List<short> GetFormationPositions()
        {
            List<short> ret = new List<short>();
            for (short i = 0; i <= 10; i++)
                ret.Add(i);
            return ret;
        }

        /// <summary>
        /// Divides by 11 whatever the number of placed players, so a short team scores lower: nine
        /// players totalling 135 give about 12.27, not 15. A BestTeam key missing from the table
        /// throws KeyNotFoundException.
        /// </summary>
        public double calculateTotal(Dictionary<int, List<PlayerPositionalRating>> PlayersRatings)
        {
            double total = 0;
            int count = 0;
            foreach (KeyValuePair<int, short> item in bestTeam)
            {
                Player sqP = new Player(item.Key);
                total += PlayersRatings[item.Key].Find(p => p.ActualBestPos == this.GetPosition(item.Value)).ActualRating;
                count++;
            }

            return total / 11;
        }

        /// <summary>
        /// Returns 0 when no player holds the slot; the rating comes from a fresh Player, not from
        /// the rating table.
        /// </summary>
        public double GetPlayerRating(short index)
        {
            double ret = 0;
            foreach (KeyValuePair<int, short> item in bestTeam)
            {
                if (item.Value == index)
                {
                    Player sqP = new Player(item.Key);
                    ret = sqP.PlayerPositionalRating(this.GetPosition(item.Value)).ActualRating;
                }
            }
            return ret;

        }

        public void PrintTeam()
        {
            foreach (KeyValuePair<int, short> item in bestTeam)
            {
                Player sqP = new Player(item.Key);
                short cond = sqP.GameCondition;
            }
        }

        public override string ToString()
        {
            return this.TaticName;
        }

    }
}
