/*
 * Describes a scouting profile for a general position: a weight, a peak age and groups of
 * per-attribute scouting values, all shaped for XmlSerializer. Every constructor builds all six
 * groups, and each group's constructor uses reflection to give every ScoutAttribute property its
 * own new instance, so no attribute starts null. calculateMaxs walks the groups by reflection and
 * totals the attribute values scaled by Weight into two sums that are not serialized.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using ZalsaTia.GameObjects;

namespace ZalsaTia.Scouting
{
    [Serializable]
    [XmlRoot(ElementName = "GeneralPosition")]
    public class GeneralPosition
    {
        /// <summary>
        /// Parameterless form used by XmlSerializer; defaults are weight 100 and peak age 28, and
        /// Position stays at its enum default.
        /// </summary>
        public GeneralPosition()
        {
            Weight = 100;
            AgePeak = 28;
            createInstances();
        }
        /// <summary>
        /// Position stays at its enum default here as well.
        /// </summary>
        public GeneralPosition(sbyte w)
        {
            Weight = w;
            AgePeak = 28;
            createInstances();
        }
        public GeneralPosition(sbyte w, EnumPlayerGeneralPositions pos)
        {
            Weight = w;
            Position = pos;
            AgePeak = 28;
            createInstances();
        }
        public GeneralPosition(sbyte w, EnumPlayerGeneralPositions pos, sbyte a)
        {
            Weight = w;
            Position = pos;
            AgePeak = a;
            createInstances();
        }

        public GeneralPosition(EnumPlayerGeneralPositions pos)
        {
            Weight = 100;
            AgePeak = 28;
            Position = pos;
            createInstances();
        }

        /// <summary>
        /// An sbyte, so weights run from -128 to 127; calculateMaxs multiplies every attribute
        /// value by it.
        /// </summary>
        [XmlElement("Weight")]
        public sbyte Weight
        {
            get;
            set;
        }

        [XmlElement("AgePeak")]
        public sbyte AgePeak
        {
            get;
            set;
        }

        /// <summary>
        /// Set only by calculateMaxs and not serialized, so it reads 0 after construction or
        /// loading until calculateMaxs runs.
        /// </summary>
        [XmlIgnore]
        public int SumPositiveValues
        {
            get;
            set;
        }

        [XmlIgnore]
        public int SumNegativeValues
        {
            get;
            set;
        }

        /// <summary>
        /// Has no XmlElement attribute, so XmlSerializer uses the property name as the element
        /// name.
        /// </summary>
        public EnumPlayerGeneralPositions Position
        {
            get;
            set;
        }

        [XmlElement("GoalKeeperAttributes")]
        public GoalKeeperAttributes GoalKeeperAttributes
        {
            get;
            set;
        }

        [XmlElement("MentalAttributes")]
        public MentalAttributes MentalAttributes
        {
            get;
            set;
        }

        [XmlElement("PhysicalAttributes")]
        public PhysicalAttributes PhysicalAttributes
        {
            get;
            set;
        }

        [XmlElement("HiddenAttributes")]
        public HiddenAttributes HiddenAttributes
        {
            get;
            set;
        }

        [XmlElement("TechnicalAttributes")]
        public TechnicalAttributes TechnicalAttributes
        {
            get;
            set;
        }

        [XmlElement("PersonalityAttributes")]
        public PersonalityAttributes PersonalityAttributes
        {
            get;
            set;
        }

        /// <summary>
        /// Called by every constructor; when loading, XmlSerializer replaces groups present in the
        /// document, and groups missing from it keep these fresh instances.
        /// </summary>
        private void createInstances()
        {
            this.GoalKeeperAttributes = new GoalKeeperAttributes();
            this.MentalAttributes = new MentalAttributes();
            this.PhysicalAttributes = new PhysicalAttributes();
            this.HiddenAttributes = new HiddenAttributes();
            this.TechnicalAttributes = new TechnicalAttributes();
            this.PersonalityAttributes = new PersonalityAttributes();
        }

        /// <summary>
        /// Resets both sums, then for each public property of this object inspects that property
        /// type's own public properties and adds Value times Weight for every one typed
        /// ScoutAttribute; of the properties here, only the six groups have such members. Types are
        /// compared by simple name only. Every term goes into SumPositiveValues and negative values
        /// also into SumNegativeValues.
        /// </summary>
        public void calculateMaxs()
        {
            Type myType = this.GetType();
            this.SumPositiveValues = 0;
            this.SumNegativeValues = 0;
            foreach (System.Reflection.PropertyInfo item in myType.GetProperties())
            {
                // The group object read here is the target for subItem.GetValue, so a null group
                // would make that call throw.
                object value = item.GetValue(this, null);
                foreach (System.Reflection.PropertyInfo subItem in item.PropertyType.GetProperties())
                {
                    if (subItem.PropertyType.Name == typeof(ScoutAttribute).Name)
                    {
                        ScoutAttribute att = (ScoutAttribute)subItem.GetValue(value, null);
                        this.SumPositiveValues += att.Value * this.Weight;
                        if (att.Value < 0)
                        {
                            this.SumNegativeValues += att.Value * this.Weight;
                        }
                    }
                }
            }
            // Adds the negative terms back so only positive ones remain. Example with Weight 100
            // and values 3 and -2: the loop gives SumPositiveValues 300 - 200 = 100 and
            // SumNegativeValues -200, and this line lifts SumPositiveValues to 100 + 200 = 300.
            this.SumPositiveValues += this.SumNegativeValues * (-1);
        }
    }

    /// <summary>
    /// Eleven goalkeeping attributes; calculateMaxs finds members by reflection, so a
    /// ScoutAttribute property added to any group changes the sums with no other edit.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "GoalKeeperAttributes")]
    public class GoalKeeperAttributes
    {
        /// <summary>
        /// Assigns a new ScoutAttribute to each property whose type name matches, found by
        /// reflection; properties of any other type are left as they are.
        /// </summary>
        public GoalKeeperAttributes()
        {
            Type myType = this.GetType();
            for (int i = 0; i < myType.GetProperties().Length; i++)
            {
                if (myType.GetProperties()[i].PropertyType.Name == typeof(ScoutAttribute).Name)
                {
                    myType.GetProperties()[i].SetValue(this, new ScoutAttribute(), null);
                }
            }
        }
        public ScoutAttribute AerialAbility
        {
            get;
            set;
        }

        public ScoutAttribute CommandOfArea
        {
            get;
            set;
        }

        public ScoutAttribute Communication
        {
            get;
            set;
        }

        public ScoutAttribute Eccentricity
        {
            get;
            set;
        }

        public ScoutAttribute Handling
        {
            get;
            set;
        }

        public ScoutAttribute Kicking
        {
            get;
            set;
        }

        public ScoutAttribute OneOnOnes
        {
            get;
            set;
        }

        public ScoutAttribute Reflexes
        {
            get;
            set;
        }

        public ScoutAttribute RushingOut
        {
            get;
            set;
        }

        public ScoutAttribute TendencyToPunch
        {
            get;
            set;
        }

        public ScoutAttribute Throwing
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Five hidden attributes, counted by calculateMaxs like the other groups.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "HiddenAttributes")]
    public class HiddenAttributes
    {
        /// <summary>
        /// Same reflection pass as the other groups; calculateMaxs reads att.Value with no null
        /// check, and these instances are what it reads when no document replaces them.
        /// </summary>
        public HiddenAttributes()
        {
            Type myType = this.GetType();
            for (int i = 0; i < myType.GetProperties().Length; i++)
            {
                if (myType.GetProperties()[i].PropertyType.Name == typeof(ScoutAttribute).Name)
                {
                    myType.GetProperties()[i].SetValue(this, new ScoutAttribute(), null);
                }
            }
        }

        public ScoutAttribute Consistency
        {
            get;
            set;
        }

        public ScoutAttribute Dirtiness
        {
            get;
            set;
        }

        public ScoutAttribute ImportantMatches
        {
            get;
            set;
        }

        public ScoutAttribute InjuryProness
        {
            get;
            set;
        }

        public ScoutAttribute Versatility
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Fourteen mental attributes, the largest group here, counted by calculateMaxs like the rest.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "MentalAttributes")]
    public class MentalAttributes
    {
        /// <summary>
        /// Same reflection pass: every ScoutAttribute property starts as its own instance, so no
        /// two attributes share one object.
        /// </summary>
        public MentalAttributes()
        {
            Type myType = this.GetType();
            for (int i = 0; i < myType.GetProperties().Length; i++)
            {
                if (myType.GetProperties()[i].PropertyType.Name == typeof(ScoutAttribute).Name)
                {
                    myType.GetProperties()[i].SetValue(this, new ScoutAttribute(), null);
                }
            }
        }

        public ScoutAttribute Aggression
        {
            get;
            set;
        }

        public ScoutAttribute Anticipation
        {
            get;
            set;
        }

        public ScoutAttribute Bravery
        {
            get;
            set;
        }

        public ScoutAttribute Composure
        {
            get;
            set;
        }

        public ScoutAttribute Concentration
        {
            get;
            set;
        }

        public ScoutAttribute Creativity
        {
            get;
            set;
        }

        public ScoutAttribute Decisions
        {
            get;
            set;
        }

        public ScoutAttribute Determination
        {
            get;
            set;
        }

        public ScoutAttribute Flair
        {
            get;
            set;
        }

        public ScoutAttribute Influence
        {
            get;
            set;
        }

        public ScoutAttribute OffTheBall
        {
            get;
            set;
        }

        public ScoutAttribute Positioning
        {
            get;
            set;
        }

        public ScoutAttribute Teamwork
        {
            get;
            set;
        }

        public ScoutAttribute Workrate
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Eight personality attributes, counted by calculateMaxs like the other groups.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "PersonalityAttributes")]
    public class PersonalityAttributes
    {
        /// <summary>
        /// Same reflection pass as the other groups, so a newly added ScoutAttribute property here
        /// is created with no constructor change.
        /// </summary>
        public PersonalityAttributes()
        {
            Type myType = this.GetType();
            for (int i = 0; i < myType.GetProperties().Length; i++)
            {
                if (myType.GetProperties()[i].PropertyType.Name == typeof(ScoutAttribute).Name)
                {
                    myType.GetProperties()[i].SetValue(this, new ScoutAttribute(), null);
                }
            }
        }
        public ScoutAttribute Adaptability
        {
            get;
            set;
        }

        public ScoutAttribute Ambition
        {
            get;
            set;
        }

        public ScoutAttribute Loyalty
        {
            get;
            set;
        }

        public ScoutAttribute Pressure
        {
            get;
            set;
        }

        public ScoutAttribute Professional
        {
            get;
            set;
        }

        public ScoutAttribute Sportsmanship
        {
            get;
            set;
        }

        public ScoutAttribute Temperament
        {
            get;
            set;
        }

        public ScoutAttribute Controversy
        {
            get;
            set;
        }
    }
}
