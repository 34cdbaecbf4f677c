/*
 * Holds ten scouted physical attributes, each a ScoutAttribute property. The constructor uses
 * reflection to give every one of them a new ScoutAttribute, so none starts null. XmlRoot names
 * the element that XmlSerializer reads and writes.
 */
using ZalsaTia.GameObjects;
using System;
using System.Reflection;
using System.Xml.Serialization;

namespace ZalsaTia.Scouting
{
    [Serializable]
    [XmlRoot("PhysicalAttributes")]
    public class PhysicalAttributes
    {
        public PhysicalAttributes()
        {
            Type thisType = this.GetType();

            for(int i = 0; i < thisType.GetProperties().Length; i++)
            {
                // The test compares short type names rather than Type objects. Every property
                // declared below passes it.
                if(thisType.GetProperties()[i].PropertyType.Name == typeof(ScoutAttribute).Name)
                {
                    // The null argument means no index values, because these properties are not
                    // indexers.
                    thisType.GetProperties()[i].SetValue(this, new ScoutAttribute(), null);
                }
            }
        }

        public ScoutAttribute Acceleration { get; set; }
        public ScoutAttribute Agility { get; set; }
        public ScoutAttribute Balance { get; set; }
        public ScoutAttribute Jumping { get; set; }
        public ScoutAttribute LeftFoot { get; set; }
        public ScoutAttribute NaturalFitness { get; set; }
        public ScoutAttribute Pace { get; set; }
        public ScoutAttribute RightFoot { get; set; }
        public ScoutAttribute Stamina { get; set; }
        public ScoutAttribute Strength { get; set; }
    }
}
