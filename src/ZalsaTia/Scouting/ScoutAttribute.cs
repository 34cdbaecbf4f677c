/*
 * Holds one scouted attribute as a signed byte value paired with an ability-dependence flag. Every
 * constructor sets both, with value 0 and flag true when not passed, and the parameterless one is
 * the one XmlSerializer needs.
 */
using System;
using System.Xml.Serialization;

namespace ZalsaTia.Scouting
{
    [Serializable]
    [XmlRoot("ScoutAttributes")]
    public class ScoutAttribute
    {
        public ScoutAttribute()
        {
            Value = 0;            
            AbilityDependent = true;
        }

        public ScoutAttribute(bool ability)
        {
            Value = 0;
            AbilityDependent = ability;
        }

        public ScoutAttribute(sbyte value)
        {
            Value = value;
            AbilityDependent = true;
        }

        public ScoutAttribute(sbyte value, bool ability)
        {
            Value = value;
            AbilityDependent = ability;
        }

        public SByte Value { set; get; }

        public Boolean AbilityDependent { set; get; }
    }
}
