/*
 * Builds a weighting profile for one player position, in which each Int16 property says how much
 * one player attribute counts and negative weights are totalled on their own. A constructor maps
 * the position enum to one profile method. That method writes absolute weights into this object's
 * fields, sets valWeight, and fills the Personality object. The constructor then calls
 * reCalculateMax, which uses calcMax and calcMaxNeg to multiply every positive and every negative
 * weight by valWeight. It adds the Personality object's own totals and stores the results in
 * MaxValue and MaxNegValue. Only reCalculateMax refreshes those two totals, so any later change to
 * a weight or to valWeight needs another call.
 */
using ZalsaTia.GameObjects;
using System;

namespace FMRTE.GameClasses
{
    /// <summary>
    /// This class encapsulates player attributes to be used in calculation for desired player traits
    /// </summary>
    class ScoutAttributes
    {
        #region public Member

        /// <summary>
        /// Personality weights are kept in a separate object. Its calcMax and calcMaxNeg results
        /// are added to this class's sums in reCalculateMax, so MaxValue always covers both sets of
        /// weights.
        /// </summary>
        public ScoutPersonalityAttributes Personality;

        #endregion

        #region private member

        /// <summary>
        /// Goalkeeper weights are private and reached through their properties. The outfield
        /// weights below are public fields that the profile methods also assign by field name. Both
        /// routes write the same storage, and the reflection sums read that storage through the
        /// properties.
        /// </summary>
        private Int16 _gkHandling = 0;
        private Int16 _gkAerialAbility = 0;
        private Int16 _gkCmdOfArea = 0;
        private Int16 _gkCommunication = 0;
        private Int16 _Kicking = 0;
        private Int16 _Throwing = 0;
        private Int16 _gkEccentricity = 0;
        private Int16 _RushingOut = 0;
        private Int16 _TendencyToPunch = 0;
        private Int16 _Reflexes = 0;
        private Int16 _OneOnOnes = 0;

        /// <summary>
        /// Public backing fields can be written directly without a property. calcMax still sees
        /// such writes, because each property returns its field. MaxValue and MaxNegValue keep
        /// their old values until reCalculateMax runs again.
        /// </summary>
        public Int16 _crossing = 0;
        public Int16 _dribling = 0;
        public Int16 _finishing = 0;
        public Int16 _heading = 0;
        public Int16 _longShots = 0;
        public Int16 _marking = 0;
        public Int16 _passing = 0;
        public Int16 _penalty = 0;
        public Int16 _tackling = 0;
        public Int16 _firstTouch = 0;
        public Int16 _technique = 0;
        public Int16 _leftFoot = 0;
        public Int16 _rightFoot = 0;
        public Int16 _corner = 0;
        public Int16 _longThrows = 0;
        public Int16 _setPieces = 0;
        public Int16 _influence = 0;
        public Int16 _versatility = 0;
        public Int16 _aggression = 0;
        public Int16 _anticipation = 0;
        public Int16 _bravery = 0;
        public Int16 _composure = 0;
        public Int16 _concentration = 0;
        public Int16 _creativity = 0;
        public Int16 _decision = 0;
        public Int16 _determination = 0;
        public Int16 _flair = 0;
        public Int16 _offTheBall = 0;
        public Int16 _positioning = 0;
        public Int16 _teamWork = 0;
        public Int16 _workRate = 0;
        public Int16 _acceleration = 0;
        public Int16 _agility = 0;
        public Int16 _balance = 0;
        public Int16 _jumping = 0;
        public Int16 _pace = 0;
        public Int16 _stamia = 0;
        public Int16 _strength = 0;
        public Int16 _naturalFitness = 0;
        public Int16 _consistency = 0;
        public Int16 _impMatch = 0;
        public Int16 _dirtiness = 0;
        public Int16 _injuryProne = 0;

        #endregion

        #region calculation members

        /// <summary>
        /// maximum possible value by which we can normalize output
        /// </summary>
        public Double MaxValue = 0;
        /// <summary>
        /// Holds the negative side as a positive magnitude. calcMaxNeg multiplies each negative
        /// weight by -valWeight, so a weight of -20 at valWeight 100 adds 2000, and reCalculateMax
        /// then adds the Personality share.
        /// </summary>
        public Double MaxNegValue = 0;

        /// <summary>
        /// Weightage for attributes
        /// </summary>
        public Byte valWeight = 100; //default is max value for GK & Sweeper Keeper
        #endregion

        #region Constructor

        /// <summary>
        /// Selects a profile from the general position, then totals it. Each profile method writes
        /// Personality.valWeight and the personality weights, so Personality has to exist before
        /// the switch runs.
        /// </summary>
        public ScoutAttributes(EnumPlayerGeneralPositions generalPos)
        {
            // Must be created before the switch, because every profile method called below
            // dereferences Personality. If it were null, the first profile assignment would throw
            // NullReferenceException.
            Personality = new ScoutPersonalityAttributes();

            switch (generalPos)
            {
                // Each case runs exactly one profile method. The methods assign absolute values
                // rather than increments, so the resulting weights depend only on the position
                // chosen.
                case EnumPlayerGeneralPositions.GK:
                    gkAttributes();
                    break;
                case EnumPlayerGeneralPositions.SW:
                    swAttributes();
                    break;
                case EnumPlayerGeneralPositions.CB:
                    cbAttributes();
                    break;
                case EnumPlayerGeneralPositions.FB:
                    fbAttributes();
                    break;
                case EnumPlayerGeneralPositions.WB:
                    wbAttributes();
                    break;
                case EnumPlayerGeneralPositions.DM:
                    dmAttributes();
                    break;
                case EnumPlayerGeneralPositions.M:
                    mAttributes();
                    break;
                case EnumPlayerGeneralPositions.AM:
                    amAttributes();
                    break;
                case EnumPlayerGeneralPositions.WG:
                    wgAttributes();
                    break;
                case EnumPlayerGeneralPositions.FS:
                    fsAttributes();
                    break;
                case EnumPlayerGeneralPositions.TS:
                    tsAttributes();
                    break;
                case EnumPlayerGeneralPositions.WM:
                    wmAttributes();
                    break;

                // An unmatched enum value gets the goalkeeper profile here. Without this default,
                // it would keep the all-zero weights left by the field initializers.
                default:
                    gkAttributes();
                    break;
            }
            // Has to run after the switch, because the totals are sums over the weights just
            // assigned. Called earlier, it would total the zero initial values and give 0 for this
            // class's share.
            reCalculateMax();
        }

        /// <summary>
        /// Maps the detailed position enum, where only GK and SW have a profile. Any other value
        /// falls through the switch untouched: every weight keeps its initializer of 0 and
        /// valWeight stays 100. This class then adds 0 to both totals, so MaxValue and MaxNegValue
        /// are just Personality's own calcMax and calcMaxNeg.
        /// </summary>
        public ScoutAttributes(EnumPlayerPositions pos)
        {
            Personality = new ScoutPersonalityAttributes();

            switch (pos)
            {
                case EnumPlayerPositions.GK:
                    gkAttributes();
                    break;
                case EnumPlayerPositions.SW:
                    swAttributes();
                    break;
            }

            reCalculateMax();
        }

        #endregion

        #region Attributes Definition
        //Values in a range of -20 to +100
        [System.ComponentModel.CategoryAttribute("GK")]
        public Int16 OneOnOnes
        {
            get { return _OneOnOnes; }
            set { _OneOnOnes = value; }
        }
        /// <summary>
        /// CategoryAttribute only groups the property under "GK" in a categorized property grid.
        /// calcMax and calcMaxNeg find every public property through GetProperties, whatever its
        /// category.
        /// </summary>
        [System.ComponentModel.CategoryAttribute("GK")]
        public Int16 Reflexes
        {
            get { return _Reflexes; }
            set { _Reflexes = value; }
        }
        /// <summary>
        /// Goalkeeper profile weight is -10, so it adds to MaxNegValue rather than MaxValue.
        /// Outfield profiles set it to 0.
        /// </summary>
        [System.ComponentModel.CategoryAttribute("GK")]
        public Int16 TendencyToPunch
        {
            get { return _TendencyToPunch; }
            set { _TendencyToPunch = value; }
        }
        [System.ComponentModel.CategoryAttribute("GK")]
        public Int16 RushingOut
        {
            get { return _RushingOut; }
            set { _RushingOut = value; }
        }
        /// <summary>
        /// Eccentricity reads and writes _gkEccentricity. At -20 it is the largest negative weight
        /// in the goalkeeper profile.
        /// </summary>
        [System.ComponentModel.CategoryAttribute("GK")]
        public Int16 Eccentricity
        {
            get { return _gkEccentricity; }
            set { _gkEccentricity = value; }
        }
        [System.ComponentModel.CategoryAttribute("GK")]
        public Int16 Throwing
        {
            get { return _Throwing; }
            set { _Throwing = value; }
        }
        /// <summary>
        /// Kicking, like Throwing, is 10 in the goalkeeper profile and 0 in every outfield profile.
        /// </summary>
        [System.ComponentModel.CategoryAttribute("GK")]
        public Int16 Kicking
        {
            get { return _Kicking; }
            set { _Kicking = value; }
        }
        [System.ComponentModel.CategoryAttribute("GK")]
        public Int16 Communication
        {
            get { return _gkCommunication; }
            set { _gkCommunication = value; }
        }
        [System.ComponentModel.CategoryAttribute("GK")]
        public Int16 CommandOfArea
        {
            get { return _gkCmdOfArea; }
            set { _gkCmdOfArea = value; }
        }
        [System.ComponentModel.CategoryAttribute("GK")]
        public Int16 AerialAbility
        {
            get { return _gkAerialAbility; }
            set { _gkAerialAbility = value; }
        }
        /// <summary>
        /// Handling and Reflexes share the top goalkeeper weight of 100. Every outfield profile
        /// sets Handling to 0.
        /// </summary>
        [System.ComponentModel.CategoryAttribute("GK")]
        public Int16 Handling
        {
            get { return _gkHandling; }
            set { _gkHandling = value; }
        }
        /// <summary>
        /// Properties with no CategoryAttribute appear in a property grid's default category. They
        /// are still part of the reflection sums like any other public property.
        /// </summary>
        public Int16 FirstTouch
        {
            get { return _firstTouch; }
            set { _firstTouch = value; }
        }
        public Int16 Technique
        {
            get { return _technique; }
            set { _technique = value; }
        }
        // Values in a range of -20 to +100
        public Int16 Corners
        {
            // Backed by _corner, which the profile methods set directly to 0 or 10.
            get { return _corner; }
            set { _corner = value; }
        }
        public Int16 Longthrows
        {
            get { return _longThrows; }
            set { _longThrows = value; }
        }

        /// <summary>
        /// Every general-position profile sets Influence to 10, so it adds 10 × valWeight to
        /// calcMax in each case.
        /// </summary>
        public Int16 Influence
        {
            get { return _influence; }
            set { _influence = value; }
        }
        /// <summary>
        /// Versatility is 5 in most profiles and 0 in the goalkeeper and attacking-midfield ones.
        /// </summary>
        public Int16 Versatility
        {
            get { return _versatility; }
            set { _versatility = value; }
        }

        /// <summary>
        /// Freekicks reads and writes _setPieces, which the profile methods assign under that field
        /// name.
        /// </summary>
        public Int16 Freekicks
        {
            get { return _setPieces; }
            set { _setPieces = value; }
        }
        public Int16 Tackling
        {
            get { return _tackling; }
            set { _tackling = value; }
        }
        public Int16 PenaltyTaking
        {
            get { return _penalty; }
            set { _penalty = value; }
        }
        public Int16 Passing
        {
            get { return _passing; }
            set { _passing = value; }
        }
        public Int16 Marking
        {
            get { return _marking; }
            set { _marking = value; }
        }
        public Int16 LongShots
        {
            get { return _longShots; }
            set { _longShots = value; }
        }
        public Int16 Heading
        {
            get { return _heading; }
            set { _heading = value; }
        }

        /// <summary>
        /// Finishing is 100 in the FS and TS profiles. It is 0 for the goalkeeper, sweeper,
        /// centre-back and full-back profiles.
        /// </summary>
        public Int16 Finishing
        {
            get { return _finishing; }
            set { _finishing = value; }
        }
        public Int16 Dribbling
        {
            get { return _dribling; }
            set { _dribling = value; }
        }
        public Int16 Crossing
        {
            get { return _crossing; }
            set { _crossing = value; }
        }

        /// <summary>
        /// Only part of the mental weights carry the "Mental" category. The category changes
        /// grouping for display, not how calcMax treats the property.
        /// </summary>
        [System.ComponentModel.CategoryAttribute("Mental")]
        public Int16 Concentration
        {
            get { return _concentration; }
            set { _concentration = value; }
        }
        [System.ComponentModel.CategoryAttribute("Mental")]
        public Int16 Composure
        {
            get { return _composure; }
            set { _composure = value; }
        }
        [System.ComponentModel.CategoryAttribute("Mental")]
        public Int16 Determination
        {
            get { return _determination; }
            set { _determination = value; }
        }

        public Int16 NaturalFitness
        {
            get { return _naturalFitness; }
            set { _naturalFitness = value; }
        }
        /// <summary>
        /// Every profile except attacking midfield sets InjuryProness to -5, so it normally feeds
        /// calcMaxNeg.
        /// </summary>
        public Int16 InjuryProness
        {
            get { return _injuryProne; }
            set { _injuryProne = value; }
        }
        public Int16 ImportantMatches
        {
            get { return _impMatch; }
            set { _impMatch = value; }
        }

        public Int16 Agility
        {
            get { return _agility; }
            set { _agility = value; }
        }

        [System.ComponentModel.CategoryAttribute("Mental")]
        public Int16 Aggression
        {
            get { return _aggression; }
            set { _aggression = value; }
        }
        public Int16 Consistency
        {
            get { return _consistency; }
            set { _consistency = value; }
        }


        [System.ComponentModel.CategoryAttribute("Mental")]
        public Int16 Bravery
        {
            get { return _bravery; }
            set { _bravery = value; }
        }
        public Int16 Balance
        {
            get { return _balance; }
            set { _balance = value; }
        }

        /// <summary>
        /// Every profile sets Dirtiness to zero or below, from -25 for the sweeper to 0 for
        /// attacking midfield. It therefore feeds calcMaxNeg and never calcMax.
        /// </summary>
        public Int16 Dirtiness
        {
            get { return _dirtiness; }
            set { _dirtiness = value; }
        }

        public Int16 Jumping
        {
            get { return _jumping; }
            set { _jumping = value; }
        }
        public Int16 Pace
        {
            get { return _pace; }
            set { _pace = value; }
        }
        /// <summary>
        /// Stamina reads and writes _stamia.
        /// </summary>
        public Int16 Stamina
        {
            get { return _stamia; }
            set { _stamia = value; }
        }
        public Int16 Strength
        {
            get { return _strength; }
            set { _strength = value; }
        }
        public Int16 Acceleration
        {
            get { return _acceleration; }
            set { _acceleration = value; }
        }

        /// <summary>
        /// Workrate ranges from 0 in the goalkeeper profile to 80 in the defensive-midfield
        /// profile.
        /// </summary>
        [System.ComponentModel.CategoryAttribute("Mental")]
        public Int16 Workrate
        {
            get { return _workRate; }
            set { _workRate = value; }
        }
        [System.ComponentModel.CategoryAttribute("Mental")]
        public Int16 Teamwork
        {
            get { return _teamWork; }
            set { _teamWork = value; }
        }
        [System.ComponentModel.CategoryAttribute("Mental")]
        public Int16 Flair
        {
            get { return _flair; }
            set { _flair = value; }
        }
        [System.ComponentModel.CategoryAttribute("Mental")]
        public Int16 Positioning
        {
            get { return _positioning; }
            set { _positioning = value; }
        }
        [System.ComponentModel.CategoryAttribute("Mental")]
        public Int16 Decisions
        {
            get { return _decision; }
            set { _decision = value; }
        }
        [System.ComponentModel.CategoryAttribute("Mental")]
        public Int16 Anticipation
        {
            get { return _anticipation; }
            set { _anticipation = value; }
        }
        [System.ComponentModel.CategoryAttribute("Mental")]
        public Int16 Creativity
        {
            get { return _creativity; }
            set { _creativity = value; }
        }
        [System.ComponentModel.CategoryAttribute("Mental")]
        public Int16 OffTheBall
        {
            get { return _offTheBall; }
            set { _offTheBall = value; }
        }
        #endregion
        #region Assigning Attribute Values based on player general positon
        // goal keeper
        private void gkAttributes()
        {
            // Goalkeeper profile at weight 100, with Personality.valWeight kept equal as in every
            // profile. Handling and Reflexes are 100, then Positioning and Jumping 80. Outfield
            // skills are zero except Tackling at 5. _longShots, _longThrows, Marking, Passing,
            // PenaltyTaking and Technique are not assigned here. They keep their initial 0 because
            // profile methods run only from the constructors, on a fresh object.
            valWeight = 100; // setting weight 100
            Personality.valWeight = 100;
            _corner = 0;
            _crossing = 0;
            _dribling = 0;
            _finishing = 0;
            _firstTouch = 0;
            _setPieces = 0;
            _heading = 0;
            Tackling = 5;

            /// Personality
            Personality.Adaptability = 5;
            Personality.Ambition = 10;
            Personality.Controversy = -5;
            Personality.Loyalty = 5; //made positive as higher the loyalty the higher the chances of being a good GK
            Personality.Pressure = 5;
            Personality.Professional = 5;
            Personality.Sportsmanship = 5;
            Personality.Temperament = 5;

            /// GK
            this.AerialAbility = 50;
            // Eccentricity -20 and TendencyToPunch -10 are this profile's negative goalkeeper
            // weights. Together with Dirtiness -5 and InjuryProness -5 they total 40, which
            // calcMaxNeg multiplies by 100 to give 4000.
            this.Eccentricity = -20;
            this.CommandOfArea = 20;
            this.Communication = 50;
            this.Handling = 100;
            this.Kicking = 10;
            this.OneOnOnes = 50;
            this.Reflexes = 100;
            this.RushingOut = 20;
            this.TendencyToPunch = -10;
            this.Throwing = 10;

            /// Mental
            Aggression = 10;
            Anticipation = 5;
            Bravery = 20;
            Composure = 20;
            Concentration = 10;
            Consistency = 10;
            Creativity = 0;
            Decisions = 20;
            Determination = 10;
            Dirtiness = -5;
            Flair = 0;
            ImportantMatches = 10;
            Influence = 10;
            OffTheBall = 0;
            // Positioning 80 is the largest non-goalkeeper weight in this profile, tied with
            // Jumping. With valWeight 100 each of them adds 8000 to calcMax.
            Positioning = 80;
            Teamwork = 5;
            Workrate = 0;

            /// Physical
            Acceleration = 5;
            Agility = 10;
            Balance = 10;
            InjuryProness = -5;
            Jumping = 80;
            NaturalFitness = 5;
            Pace = 0;
            Stamina = 0;
            Strength = 10;
            Versatility = 0;

        }
        //sweeper
        private void swAttributes()
        {
            // Sweeper profile, laid out like the centre-back profile but at weight 98. It has
            // heavier Marking (100), Composure (40), Concentration (60), Positioning (100) and
            // Strength (80). It has lighter Passing (10), Acceleration (30) and Pace (20), and
            // Dirtiness is -25 instead of -20.
            valWeight = 98; // setting weight 98
            Personality.valWeight = 98;
            _corner = 0;
            _crossing = 0;
            _dribling = 0;
            _finishing = 0;
            _firstTouch = 20;
            _setPieces = 10;
            _heading = 100;
            _longShots = 10;
            _longThrows = 0;
            Marking = 100;
            Passing = 10;
            PenaltyTaking = 5;
            Tackling = 100;
            Technique = 10;

            /// Personality
            Personality.Adaptability = 5;
            // Personality weights here are the same as in every profile except attacking midfield.
            // They are 5 for most traits, 10 for Ambition and -5 for Controversy.
            Personality.Ambition = 10;
            Personality.Controversy = -5;
            Personality.Loyalty = 5;
            Personality.Pressure = 5;
            Personality.Professional = 5;
            Personality.Sportsmanship = 5;
            Personality.Temperament = 5;

            /// GK
            AerialAbility = 0;
            Eccentricity = 0;
            CommandOfArea = 0;
            Communication = 0;
            Handling = 0;
            Kicking = 0;
            // Outfield profiles keep OneOnOnes and Reflexes at a small weight of 5 and zero the
            // other goalkeeper weights. Attacking midfield is the one profile that zeroes these
            // two as well.
            this.OneOnOnes = 5;
            this.Reflexes = 5;
            this.RushingOut = 0;
            this.TendencyToPunch = 0;
            this.Throwing = 0;

            /// Mental
            Aggression = 20;
            Anticipation = 20;
            Bravery = 40;
            Composure = 40;
            Concentration = 60;
            Consistency = 10;
            Creativity = 10;
            Decisions = 20;
            Determination = 10;
            // The sweeper's negative side is Dirtiness -25 plus InjuryProness -5. calcMaxNeg for
            // this class returns 30 × 98 = 2940.
            Dirtiness = -25;
            Flair = 0;
            ImportantMatches = 10;
            Influence = 10;
            OffTheBall = 10;
            Positioning = 100;
            Teamwork = 40;
            Workrate = 20;

            /// Physical
            Acceleration = 30;
            Agility = 10;
            Balance = 20;
            InjuryProness = -5;
            Jumping = 100;
            NaturalFitness = 5;
            Pace = 20;
            Stamina = 10;
            Strength = 80;
            Versatility = 5;
        }

        // centre back
        private void cbAttributes()
        {
            // Centre-back profile at full weight 100. Heading, Tackling and Jumping are at 100,
            // and Marking and Positioning at 80.
            valWeight = 100; // setting weight 100
            Personality.valWeight = 100;
            _corner = 0;
            _crossing = 0;
            _dribling = 0;
            _finishing = 0;
            _firstTouch = 20;
            _setPieces = 10;
            _heading = 100;
            _longShots = 10;
            _longThrows = 0;
            Marking = 80;
            Passing = 20;
            PenaltyTaking = 5;
            Tackling = 100;
            Technique = 10;

            /// Personality
            Personality.Adaptability = 5;
            Personality.Ambition = 10;
            Personality.Controversy = -5;
            Personality.Loyalty = 5;
            Personality.Pressure = 5;
            Personality.Professional = 5;
            Personality.Sportsmanship = 5;
            Personality.Temperament = 5;

            /// GK
            AerialAbility = 0;
            Eccentricity = 0;
            CommandOfArea = 0;
            Communication = 0;
            Handling = 0;
            Kicking = 0;
            this.OneOnOnes = 5;
            this.Reflexes = 5;
            this.RushingOut = 0;
            this.TendencyToPunch = 0;
            this.Throwing = 0;

            /// Mental
            Aggression = 20;
            Anticipation = 20;
            Bravery = 40;
            Composure = 20;
            Concentration = 40;
            Consistency = 10;
            Creativity = 10;
            Decisions = 20;
            Determination = 10;
            Dirtiness = -20;
            Flair = 0;
            ImportantMatches = 10;
            Influence = 10;
            OffTheBall = 10;
            Positioning = 80;
            Teamwork = 40;
            Workrate = 20;

            /// Physical
            Acceleration = 40;
            Agility = 10;
            Balance = 20;
            InjuryProness = -5;
            Jumping = 100;
            NaturalFitness = 5;
            Pace = 30;
            Stamina = 10;
            Strength = 60;
            Versatility = 5;
        }

        /// <summary>
        /// Full-back profile at weight 95. Tackling and Positioning are 100, and Anticipation and
        /// Pace 80. It assigns the mental and physical weights before Personality. The order does
        /// not change the result, because each statement writes a separate field.
        /// </summary>
        private void fbAttributes()
        {
            valWeight = 95; // setting weight 95
            Personality.valWeight = 95;
            _corner = 10;
            _crossing = 30;
            _dribling = 20;
            _finishing = 0;
            _firstTouch = 20;
            _setPieces = 10;
            _heading = 60;
            _longShots = 10;
            _longThrows = 10;
            Marking = 60;
            Passing = 30;
            PenaltyTaking = 5;
            Tackling = 100;
            Technique = 20;

            Aggression = 15;
            Anticipation = 80;
            Bravery = 20;
            Composure = 10;
            Concentration = 30;
            Consistency = 10;
            Creativity = 10;
            Decisions = 20;
            Determination = 10;
            Dirtiness = -10;
            Flair = 5;
            ImportantMatches = 10;
            Influence = 10;
            OffTheBall = 20;
            Positioning = 100;
            Teamwork = 20;
            Workrate = 20;

            Acceleration = 60;
            Agility = 10;
            Balance = 20;
            InjuryProness = -5;
            Jumping = 60;
            NaturalFitness = 5;
            Pace = 80;
            Stamina = 60;
            Strength = 40;
            Versatility = 5;

            /// Personality
            Personality.Adaptability = 5;
            Personality.Ambition = 10;
            Personality.Controversy = -5;
            Personality.Loyalty = 5; 
            Personality.Pressure = 5;
            Personality.Professional = 5;
            Personality.Sportsmanship = 5;
            Personality.Temperament = 5;

            AerialAbility = 0;
            Eccentricity = 0;
            CommandOfArea = 0;
            Communication = 0;
            Handling = 0;
            Kicking = 0;
            this.OneOnOnes = 5;
            this.Reflexes = 5;
            this.RushingOut = 0;
            this.TendencyToPunch = 0;
            this.Throwing = 0;
        }

        /// <summary>
        /// Wing-back profile at weight 93. Against the full-back it raises Crossing to 60,
        /// Dribbling, Technique and Workrate to 40, Acceleration to 80, Pace to 100 and Stamina to
        /// 80. It cuts Heading to 40 and Jumping to 20.
        /// </summary>
        private void wbAttributes()
        {
            valWeight = 93; // setting weight 93
            Personality.valWeight = 93;
            _corner = 10;
            _crossing = 60;
            _dribling = 40;
            _finishing = 10;
            _firstTouch = 20;
            _setPieces = 10;
            _heading = 40;
            _longShots = 20;
            _longThrows = 10;
            Marking = 60;
            Passing = 40;
            PenaltyTaking = 5;
            Tackling = 100;
            Technique = 40;

            Aggression = 10;
            Anticipation = 80;
            Bravery = 10;
            Composure = 10;
            Concentration = 20;
            Consistency = 10;
            Creativity = 20;
            Decisions = 20;
            Determination = 10;
            Dirtiness = -10;
            Flair = 10;
            ImportantMatches = 10;
            Influence = 10;
            OffTheBall = 20;
            Positioning = 100;
            Teamwork = 20;
            Workrate = 40;

            Acceleration = 80;
            Agility = 10;
            Balance = 20;
            InjuryProness = -5;
            Jumping = 20;
            NaturalFitness = 5;
            Pace = 100;
            Stamina = 80;
            Strength = 40;
            Versatility = 5;

            /// Personality
            Personality.Adaptability = 5;
            Personality.Ambition = 10;
            Personality.Controversy = -5;
            Personality.Loyalty = 5; 
            Personality.Pressure = 5;
            Personality.Professional = 5;
            Personality.Sportsmanship = 5;
            Personality.Temperament = 5;

            AerialAbility = 0;
            Eccentricity = 0;
            CommandOfArea = 0;
            Communication = 0;
            Handling = 0;
            Kicking = 0;
            this.OneOnOnes = 5;
            this.Reflexes = 5;
            this.RushingOut = 0;
            this.TendencyToPunch = 0;
            this.Throwing = 0;
        }

        /// <summary>
        /// Defensive-midfield profile at weight 97. Tackling is 100, Positioning and Workrate 80,
        /// and Aggression, Anticipation, Passing and Teamwork 40.
        /// </summary>
        private void dmAttributes()
        {
            valWeight = 97; // setting weight 97
            Personality.valWeight = 97;
            _corner = 10;
            _crossing = 30;
            _dribling = 20;
            _finishing = 10;
            _firstTouch = 30;
            _setPieces = 10;
            _heading = 40;
            _longShots = 20;
            _longThrows = 5;
            Marking = 60;
            Passing = 40;
            PenaltyTaking = 5;
            Tackling = 100;
            Technique = 30;

            Aggression = 40;
            Anticipation = 40;
            Bravery = 20;
            Composure = 10;
            Concentration = 20;
            Consistency = 10;
            Creativity = 20;
            Decisions = 20;
            Determination = 10;
            Dirtiness = -10;
            Flair = 10;
            ImportantMatches = 10;
            Influence = 10;
            OffTheBall = 30;
            Positioning = 80;
            Teamwork = 40;
            Workrate = 80;

            Acceleration = 40;
            Agility = 10;
            Balance = 10;
            InjuryProness = -5;
            Jumping = 40;
            NaturalFitness = 5;
            Pace = 40;
            Stamina = 60;
            Strength = 40;
            Versatility = 5;

            /// Personality
            Personality.Adaptability = 5;
            Personality.Ambition = 10;
            Personality.Controversy = -5;
            Personality.Loyalty = 5;
            Personality.Pressure = 5;
            Personality.Professional = 5;
            Personality.Sportsmanship = 5;
            Personality.Temperament = 5;

            AerialAbility = 0;
            Eccentricity = 0;
            CommandOfArea = 0;
            Communication = 0;
            Handling = 0;
            Kicking = 0;
            this.OneOnOnes = 5;
            this.Reflexes = 5;
            this.RushingOut = 0;
            this.TendencyToPunch = 0;
            this.Throwing = 0;
        }

        /// <summary>
        /// Central-midfield profile at weight 96, led by Passing at 70 and by Creativity, Tackling
        /// and Stamina at 60. wmAttributes assigns the identical values, so M and WM score the same
        /// way, and a change meant for both has to be made in both methods.
        /// </summary>
        private void mAttributes()
        {
            valWeight = 96; // setting weight 96
            Personality.valWeight = 96;
            _corner = 10;
            _crossing = 40;
            _dribling = 50;
            _finishing = 20;
            _firstTouch = 30;
            _setPieces = 10;
            _heading = 30;
            _longShots = 20;
            _longThrows = 5;
            Marking = 40;
            Passing = 70;
            PenaltyTaking = 5;
            Tackling = 60;
            Technique = 50;

            Aggression = 30;
            Anticipation = 40;
            Bravery = 10;
            Composure = 10;
            Concentration = 10;
            Consistency = 10;
            Creativity = 60;
            Decisions = 30;
            Determination = 10;
            Dirtiness = -5;
            Flair = 10;
            ImportantMatches = 10;
            Influence = 10;
            OffTheBall = 40;
            Positioning = 40;
            Teamwork = 50;
            Workrate = 50;

            Acceleration = 50;
            Agility = 10;
            Balance = 10;
            InjuryProness = -5;
            Jumping = 40;
            NaturalFitness = 5;
            Pace = 40;
            Stamina = 60;
            Strength = 30;
            Versatility = 5;

            /// Personality
            Personality.Adaptability = 5;
            Personality.Ambition = 10;
            Personality.Controversy = -5;
            Personality.Loyalty = 5; 
            Personality.Pressure = 5;
            Personality.Professional = 5;
            Personality.Sportsmanship = 5;
            Personality.Temperament = 5;

            AerialAbility = 0;
            Eccentricity = 0;
            CommandOfArea = 0;
            Communication = 0;
            Handling = 0;
            Kicking = 0;
            this.OneOnOnes = 5;
            this.Reflexes = 5;
            this.RushingOut = 0;
            this.TendencyToPunch = 0;
            this.Throwing = 0;
        }

        /// <summary>
        /// Assigns exactly the weights of mAttributes, field for field, including valWeight 96.
        /// </summary>
        private void wmAttributes()
        {
            valWeight = 96; // setting weight 96
            Personality.valWeight = 96;
            _corner = 10;
            _crossing = 40;
            _dribling = 50;
            _finishing = 20;
            _firstTouch = 30;
            _setPieces = 10;
            _heading = 30;
            _longShots = 20;
            _longThrows = 5;
            Marking = 40;
            Passing = 70;
            PenaltyTaking = 5;
            Tackling = 60;
            Technique = 50;

            Aggression = 30;
            Anticipation = 40;
            Bravery = 10;
            Composure = 10;
            Concentration = 10;
            Consistency = 10;
            Creativity = 60;
            Decisions = 30;
            Determination = 10;
            Dirtiness = -5;
            Flair = 10;
            ImportantMatches = 10;
            Influence = 10;
            OffTheBall = 40;
            Positioning = 40;
            Teamwork = 50;
            Workrate = 50;

            Acceleration = 50;
            Agility = 10;
            Balance = 10;
            InjuryProness = -5;
            Jumping = 40;
            NaturalFitness = 5;
            Pace = 40;
            Stamina = 60;
            Strength = 30;
            Versatility = 5;

            /// Personality
            Personality.Adaptability = 5;
            Personality.Ambition = 10;
            Personality.Controversy = -5;
            Personality.Loyalty = 5; 
            Personality.Pressure = 5;
            Personality.Professional = 5;
            Personality.Sportsmanship = 5;
            Personality.Temperament = 5;

            AerialAbility = 0;
            Eccentricity = 0;
            CommandOfArea = 0;
            Communication = 0;
            Handling = 0;
            Kicking = 0;
            this.OneOnOnes = 5;
            this.Reflexes = 5;
            this.RushingOut = 0;
            this.TendencyToPunch = 0;
            this.Throwing = 0;
        }

        /// <summary>
        /// Attacking-midfield profile at weight 100. Passing and Creativity are 100, and Technique,
        /// Acceleration and Pace 80. It is the only profile that sets every Personality weight
        /// listed here, as well as OneOnOnes and Reflexes, to 0. It sets no weight below zero, so
        /// calcMaxNeg returns 0 for this class and MaxNegValue comes from Personality alone.
        /// </summary>
        private void amAttributes()
        {
            valWeight = 100; // setting weight 100
            Personality.valWeight = 100;
            _corner = 0;
            _crossing = 10;
            _dribling = 60;
            _finishing = 40;
            _firstTouch = 30;
            _setPieces = 0;
            _heading = 10;
            _longShots = 0;
            _longThrows = 0;
            Marking = 0;
            Passing = 100;
            PenaltyTaking = 0;
            Tackling = 20;
            Technique = 80;

            Aggression = 0;
            Anticipation = 40;
            Bravery = 0;
            Composure = 40;
            Concentration = 10;
            Consistency = 0;
            Creativity = 100;
            Decisions = 40;
            Determination = 0;
            Dirtiness = 0;
            Flair = 0;
            ImportantMatches = 0;
            Influence = 10;
            OffTheBall = 60;
            Positioning = 20;
            Teamwork = 40;
            Workrate = 40;

            Acceleration = 80;
            Agility = 20;
            Balance = 20;
            InjuryProness = 0;
            Jumping = 0;
            NaturalFitness = 0;
            Pace = 80;
            Stamina = 60;
            Strength = 20;
            Versatility = 0;

            /// Personality
            Personality.Adaptability = 0;
            Personality.Ambition = 0;
            Personality.Controversy = 0;
            Personality.Loyalty = 0; 
            Personality.Pressure = 0;
            Personality.Professional = 0;
            Personality.Sportsmanship = 0;
            Personality.Temperament = 0;

            AerialAbility = 0;
            Eccentricity = 0;
            CommandOfArea = 0;
            Communication = 0;
            Handling = 0;
            Kicking = 0;
            this.OneOnOnes = 0;
            this.Reflexes = 0;
            this.RushingOut = 0;
            this.TendencyToPunch = 0;
            this.Throwing = 0;
        }

        /// <summary>
        /// Winger profile at weight 95. Crossing, Dribbling and Pace are 100, and Technique and
        /// Acceleration 80.
        /// </summary>
        private void wgAttributes()
        {
            valWeight = 95; // setting weight 95
            Personality.valWeight = 95;
            _corner = 10;
            _crossing = 100;
            _dribling = 100;
            _finishing = 60;
            _firstTouch = 30;
            _setPieces = 10;
            _heading = 20;
            _longShots = 20;
            _longThrows = 5;
            Marking = 10;
            Passing = 60;
            PenaltyTaking = 5;
            Tackling = 10;
            Technique = 80;

            Aggression = 10;
            Anticipation = 20;
            Bravery = 10;
            Composure = 10;
            Concentration = 10;
            Consistency = 10;
            Creativity = 60;
            Decisions = 20;
            Determination = 10;
            Dirtiness = -5;
            Flair = 10;
            ImportantMatches = 20;
            Influence = 10;
            OffTheBall = 60;
            Positioning = 20;
            Teamwork = 30;
            Workrate = 30;

            Acceleration = 80;
            Agility = 20;
            Balance = 10;
            InjuryProness = -5;
            Jumping = 20;
            NaturalFitness = 5;
            Pace = 100;
            Stamina = 60;
            Strength = 20;
            Versatility = 5;

            /// Personality
            Personality.Adaptability = 5;
            Personality.Ambition = 10;
            Personality.Controversy = -5;
            Personality.Loyalty = 5; 
            Personality.Pressure = 5;
            Personality.Professional = 5;
            Personality.Sportsmanship = 5;
            Personality.Temperament = 5;

            AerialAbility = 0;
            Eccentricity = 0;
            CommandOfArea = 0;
            Communication = 0;
            Handling = 0;
            Kicking = 0;
            this.OneOnOnes = 5;
            this.Reflexes = 5;
            this.RushingOut = 0;
            this.TendencyToPunch = 0;
            this.Throwing = 0;
        }

        /// <summary>
        /// Assigns the same weights as tsAttributes and differs only in valWeight, 97 here against
        /// 100. This class's calcMax and calcMaxNeg are therefore 97/100 of the TS values.
        /// </summary>
        private void fsAttributes()
        {
            valWeight = 97; // setting weight 97
            Personality.valWeight = 97;
            _corner = 10;
            _crossing = 10;
            _dribling = 80;
            _finishing = 100;
            _firstTouch = 40;
            _setPieces = 10;
            _heading = 40;
            _longShots = 20;
            _longThrows = 0;
            Marking = 0;
            Passing = 40;
            PenaltyTaking = 5;
            Tackling = 0;
            Technique = 80;

            Aggression = 10;
            Anticipation = 10;
            Bravery = 10;
            Composure = 10;
            Concentration = 10;
            Consistency = 10;
            Creativity = 40;
            Decisions = 10;
            Determination = 10;
            Dirtiness = -5;
            Flair = 10;
            ImportantMatches = 10;
            Influence = 10;
            OffTheBall = 80;
            Positioning = 10;
            Teamwork = 10;
            Workrate = 10;

            Acceleration = 100;
            Agility = 40;
            Balance = 10;
            InjuryProness = -5;
            Jumping = 20;
            NaturalFitness = 5;
            Pace = 100;
            Stamina = 40;
            Strength = 20;
            Versatility = 5;

            /// Personality
            Personality.Adaptability = 5;
            Personality.Ambition = 10;
            Personality.Controversy = -5;
            Personality.Loyalty = 5; 
            Personality.Pressure = 5;
            Personality.Professional = 5;
            Personality.Sportsmanship = 5;
            Personality.Temperament = 5;

            AerialAbility = 0;
            Eccentricity = 0;
            CommandOfArea = 0;
            Communication = 0;
            Handling = 0;
            Kicking = 0;
            this.OneOnOnes = 5;
            this.Reflexes = 5;
            this.RushingOut = 0;
            this.TendencyToPunch = 0;
            this.Throwing = 0;
        }

        /// <summary>
        /// Same weights as fsAttributes, at full valWeight 100. Finishing, Acceleration and Pace
        /// are 100, and Dribbling, Technique and OffTheBall 80.
        /// </summary>
        private void tsAttributes()
        {
            valWeight = 100; // setting weight 100
            Personality.valWeight = 100;
            _corner = 10;
            _crossing = 10;
            _dribling = 80;
            _finishing = 100;
            _firstTouch = 40;
            _setPieces = 10;
            _heading = 40;
            _longShots = 20;
            _longThrows = 0;
            Marking = 0;
            Passing = 40;
            PenaltyTaking = 5;
            Tackling = 0;
            Technique = 80;

            Aggression = 10;
            Anticipation = 10;
            Bravery = 10;
            Composure = 10;
            Concentration = 10;
            Consistency = 10;
            Creativity = 40;
            Decisions = 10;
            Determination = 10;
            Dirtiness = -5;
            Flair = 10;
            ImportantMatches = 10;
            Influence = 10;
            OffTheBall = 80;
            Positioning = 10;
            Teamwork = 10;
            Workrate = 10;

            Acceleration = 100;
            Agility = 40;
            Balance = 10;
            InjuryProness = -5;
            Jumping = 20;
            NaturalFitness = 5;
            Pace = 100;
            Stamina = 40;
            Strength = 20;
            Versatility = 5;

            /// Personality
            Personality.Adaptability = 5;
            Personality.Ambition = 10;
            Personality.Controversy = -5;
            Personality.Loyalty = 5; 
            Personality.Pressure = 5;
            Personality.Professional = 5;
            Personality.Sportsmanship = 5;
            Personality.Temperament = 5;

            AerialAbility = 0;
            Eccentricity = 0;
            CommandOfArea = 0;
            Communication = 0;
            Handling = 0;
            Kicking = 0;
            this.OneOnOnes = 5;
            this.Reflexes = 5;
            this.RushingOut = 0;
            this.TendencyToPunch = 0;
            this.Throwing = 0;
        }
        #endregion

        #region RC Max
        //Recalculation of Max Value for all attributes
        public void reCalculateMax()
        {
            // Adds Personality's totals to this class's sums. For the goalkeeper profile, this
            // class's positive weights sum to 745, giving 74500 toward MaxValue, and its negative
            // weights sum to 40, giving 4000 toward MaxNegValue. Run it again after changing any
            // weight or valWeight, since nothing else updates these fields.
            MaxValue = calcMax() + Personality.calcMax();
            MaxNegValue = calcMaxNeg() + Personality.calcMaxNeg();
        }

        /// <summary>
        /// Walks the public instance properties by reflection, so the set of summed weights follows
        /// whatever properties the class exposes. A new public Int16 property is counted
        /// automatically. Fields are not returned by GetProperties, so the public underscore
        /// fields, MaxValue, MaxNegValue and valWeight never enter the sum. Weights of 0 or below
        /// add nothing here.
        /// </summary>
        public Double calcMax()
        {
            // The Double accumulator takes terms computed as int, since Byte and Int16 both widen
            // to int. The largest term, 255 × 32767, fits in an int, so no single product
            // overflows.
            Double iMax = 0;
            Int16 value;

            // GetType returns the runtime type, so public properties added by a derived class
            // would also be summed.
            Type type = this.GetType();
            System.Reflection.PropertyInfo[] properties = type.GetProperties();

            // get over hte properties
            foreach (System.Reflection.PropertyInfo prop in properties)
            {
                // GetValue returns the Int16 boxed as object, and unboxing must name the exact
                // type. A public property of any other type would make this cast throw
                // InvalidCastException.
                value = (Int16)prop.GetValue(this, null);
                // adding those attributes to iMax who are greater than 0
                if (value > 0)
                    iMax = iMax + (valWeight * value);
            }
            return iMax;
        }

        /// <summary>
        /// Mirror of calcMax for weights below zero, returning their magnitude. Negating the Byte
        /// valWeight gives a negative int, so a weight of -5 at valWeight 95 adds -95 × -5 = 475. A
        /// weight is either positive, negative or zero, so no property is counted by both methods.
        /// </summary>
        public Double calcMaxNeg()
        {
            Double iMax = 0;
            Int16 value;

            // Reflects over the same properties as calcMax. Both methods must see the same set for
            // MaxValue and MaxNegValue to describe the same weights.
            Type type = this.GetType();
            System.Reflection.PropertyInfo[] properties = type.GetProperties();

            // get over hte properties
            foreach (System.Reflection.PropertyInfo prop in properties)
            {
                value = (Int16)prop.GetValue(this, null);
                // adding those attributes to iMax who are less than 0
                if (value < 0)
                    iMax = iMax + (-valWeight * value);
            }
            return iMax;
        }
        #endregion


    }
}
