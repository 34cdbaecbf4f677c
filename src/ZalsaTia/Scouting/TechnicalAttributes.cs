/*
 * Groups fourteen technical scouting attributes, each a ScoutAttribute, into one XML-serializable
 * object. The constructor gives every property a fresh default ScoutAttribute, so a new instance
 * starts with no nulls. When deserializing, XmlSerializer runs that constructor first and then
 * overwrites only the attributes present in the file.
 */
using System;
using System.Xml.Serialization;

namespace ZalsaTia.Scouting
{
    [Serializable]
    [XmlRoot("TechnicalAttributes")]
    public class TechnicalAttributes
    {
        public TechnicalAttributes()
        {
            var type = this.GetType();
            // Reflection walks every public property and matches on the type's simple name, so a
            // ScoutAttribute property added later is filled without editing this loop. Each one
            // gets Value 0 and AbilityDependent true from the parameterless constructor.
            for (int i = 0; i < type.GetProperties().Length; i++)
            {
                if (type.GetProperties()[i].PropertyType.Name == typeof(ScoutAttribute).Name)
                {
                    type.GetProperties()[i].SetValue(this, new ScoutAttribute());
                }
            }
        }

        public ScoutAttribute Corners
        {
            get;
            set;
        }

        public ScoutAttribute Crossing
        {
            get;
            set;
        }

        public ScoutAttribute Dribbling
        {
            get;
            set;
        }

        public ScoutAttribute Finishing
        {
            get;
            set;
        }

        public ScoutAttribute FirstTouch
        {
            get;
            set;
        }

        public ScoutAttribute Freekicks
        {
            get;
            set;
        }

        public ScoutAttribute Heading
        {
            get;
            set;
        }

        public ScoutAttribute LongShots
        {
            get;
            set;
        }

        public ScoutAttribute Longthrows
        {
            get;
            set;
        }

        public ScoutAttribute Marking
        {
            get;
            set;
        }

        public ScoutAttribute Passing
        {
            get;
            set;
        }

        public ScoutAttribute PenaltyTaking
        {
            get;
            set;
        }

        public ScoutAttribute Tackling
        {
            get;
            set;
        }

        public ScoutAttribute Technique
        {
            get;
            set;
        }
    }
}
