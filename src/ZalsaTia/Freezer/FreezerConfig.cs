/*
 * Holds the integer list of frozen players that XML serialization reads and writes under a Config
 * root. The constructor starts the list empty rather than null.
 */
using System.Collections.Generic;

namespace ZalsaTia.Freezer
{
    /// <summary>
    /// Freezer config
    /// </summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlRoot("Config")]
    public class FreezerConfig
    {
        private List<int> frozenPlayers;

        public FreezerConfig()
        {
            frozenPlayers = new List<int>();
        }

        public List<int> FrozenPlayers
        {
            get
            {
                return this.frozenPlayers;
            }
            set
            {
                this.frozenPlayers = value;
            }
        }
    }
}
