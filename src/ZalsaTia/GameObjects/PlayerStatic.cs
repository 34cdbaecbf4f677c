/*
 * Takes a one-time snapshot of a player's ability figures. The constructor reads CA, PA and Age
 * from a live Player and stores them in its own properties. It then reads every position and
 * attribute rating and passes each one to a setter on one of seven containers that this object
 * creates. Each value is read from the Player only here, in the constructor; later changes to the
 * Player are not read again. The property setters let a caller swap in a whole container later.
 */
namespace ZalsaTia.GameObjects
{
    /// <summary>
    /// Each group of attributes goes into its own container type. Every container has its own
    /// setter names, so code that reads a snapshot must use the same slot-to-attribute mapping the
    /// constructor uses.
    /// </summary>
    internal class PlayerStatic
    {
        public PlayerStatic(Player player)
        {
            // All seven containers must be created before any setter below runs, because each
            // SetSlot, SetFlag, SetAttribute or SetRating call dereferences one of them. Moving
            // these lines after the copying would throw NullReferenceException.
            Positions = new SByteSlots();
            GoalKeeperAttributes = new GoalKeeperAttributeSet();
            HiddenAttributes = new SByteFlags();
            MentalAttributes = new GoalkeeperAttributeValues();
            PersonalityAttributes = new SByteRatings();
            PhysicalAttributes = new SignedByteSlots();
            TechnicalAttributes = new SignedSlotStore();
            // CA and PA are held in short properties, and Age in an int.
            CA = player.CA;
            PA = player.PA;
            Age = player.Age;
            // Slot numbers follow this call order, not the order of the offsets in Positions.
            // Sweeper goes into slot 01 and Goalkeeper into slot 02, so a reader must use this
            // mapping and not guess from the attribute names.
            Positions.SetSlot01(player.Positions.Sweeper);
            Positions.SetSlot02(player.Positions.Goalkeeper);
            Positions.SetSlot03(player.Positions.AttackerCentral);
            Positions.SetSlot04(player.Positions.AttackingMidCentral);
            Positions.SetSlot05(player.Positions.AttackingMidLeft);
            Positions.SetSlot06(player.Positions.AttackingMidRight);
            Positions.SetSlot07(player.Positions.DefenderCentral);
            Positions.SetSlot08(player.Positions.DefenderLeft);
            Positions.SetSlot09(player.Positions.DefenderRight);
            Positions.SetSlot10(player.Positions.DefensiveMidfielder);
            Positions.SetSlot11(player.Positions.MidfielderCentral);
            Positions.SetSlot12(player.Positions.MidfielderLeft);
            Positions.SetSlot13(player.Positions.MidfielderRight);
            Positions.SetSlot14(player.Positions.WingBackLeft);
            Positions.SetSlot15(player.Positions.WingBackRight);
            // The eleven goalkeeper ratings fill slots A to K in the alphabetical order of the
            // attribute names.
            GoalKeeperAttributes.SetSlotA(player.GoalKeeperAttributes.AerialAbility);
            GoalKeeperAttributes.SetSlotB(player.GoalKeeperAttributes.CommandOfArea);
            GoalKeeperAttributes.SetSlotC(player.GoalKeeperAttributes.Communication);
            GoalKeeperAttributes.SetSlotD(player.GoalKeeperAttributes.Eccentricity);
            GoalKeeperAttributes.SetSlotE(player.GoalKeeperAttributes.Handling);
            GoalKeeperAttributes.SetSlotF(player.GoalKeeperAttributes.Kicking);
            GoalKeeperAttributes.SetSlotG(player.GoalKeeperAttributes.OneOnOnes);
            GoalKeeperAttributes.SetSlotH(player.GoalKeeperAttributes.Reflexes);
            GoalKeeperAttributes.SetSlotI(player.GoalKeeperAttributes.RushingOut);
            GoalKeeperAttributes.SetSlotJ(player.GoalKeeperAttributes.TendencyToPunch);
            GoalKeeperAttributes.SetSlotK(player.GoalKeeperAttributes.Throwing);
            // The fourteen technical attributes fill slots 01 to 14, numbered from one.
            TechnicalAttributes.SetSlot01(player.TechnicalAttributes.Corners);
            TechnicalAttributes.SetSlot02(player.TechnicalAttributes.Crossing);
            TechnicalAttributes.SetSlot03(player.TechnicalAttributes.Dribbling);
            TechnicalAttributes.SetSlot04(player.TechnicalAttributes.Finishing);
            TechnicalAttributes.SetSlot05(player.TechnicalAttributes.FirstTouch);
            TechnicalAttributes.SetSlot06(player.TechnicalAttributes.Freekicks);
            TechnicalAttributes.SetSlot07(player.TechnicalAttributes.Heading);
            TechnicalAttributes.SetSlot08(player.TechnicalAttributes.LongShots);
            TechnicalAttributes.SetSlot09(player.TechnicalAttributes.Longthrows);
            TechnicalAttributes.SetSlot10(player.TechnicalAttributes.Marking);
            TechnicalAttributes.SetSlot11(player.TechnicalAttributes.Passing);
            TechnicalAttributes.SetSlot12(player.TechnicalAttributes.PenaltyTaking);
            TechnicalAttributes.SetSlot13(player.TechnicalAttributes.Tackling);
            TechnicalAttributes.SetSlot14(player.TechnicalAttributes.Technique);
            // The five hidden attributes fill flags A to E.
            HiddenAttributes.SetFlagA(player.HiddenAttributes.Consistency);
            HiddenAttributes.SetFlagB(player.HiddenAttributes.Dirtiness);
            HiddenAttributes.SetFlagC(player.HiddenAttributes.ImportantMatches);
            HiddenAttributes.SetFlagD(player.HiddenAttributes.InjuryProness);
            HiddenAttributes.SetFlagE(player.HiddenAttributes.Versatility);
            // The fourteen mental attributes fill Attribute01 to Attribute14, in the same
            // alphabetical order as the calls.
            MentalAttributes.SetAttribute01(player.MentalAttributes.Aggression);
            MentalAttributes.SetAttribute02(player.MentalAttributes.Anticipation);
            MentalAttributes.SetAttribute03(player.MentalAttributes.Bravery);
            MentalAttributes.SetAttribute04(player.MentalAttributes.Composure);
            MentalAttributes.SetAttribute05(player.MentalAttributes.Concentration);
            MentalAttributes.SetAttribute06(player.MentalAttributes.Creativity);
            MentalAttributes.SetAttribute07(player.MentalAttributes.Decisions);
            MentalAttributes.SetAttribute08(player.MentalAttributes.Determination);
            MentalAttributes.SetAttribute09(player.MentalAttributes.Flair);
            MentalAttributes.SetAttribute10(player.MentalAttributes.Influence);
            MentalAttributes.SetAttribute11(player.MentalAttributes.OffTheBall);
            MentalAttributes.SetAttribute12(player.MentalAttributes.Positioning);
            MentalAttributes.SetAttribute13(player.MentalAttributes.Teamwork);
            MentalAttributes.SetAttribute14(player.MentalAttributes.Workrate);
            // The physical slots are numbered from zero, Slot0 to Slot9, unlike the other
            // containers, which start at 01 or A.
            PhysicalAttributes.SetSlot0(player.PhysicalAttributes.Acceleration);
            PhysicalAttributes.SetSlot1(player.PhysicalAttributes.Agility);
            PhysicalAttributes.SetSlot2(player.PhysicalAttributes.Balance);
            PhysicalAttributes.SetSlot3(player.PhysicalAttributes.Jumping);
            PhysicalAttributes.SetSlot4(player.PhysicalAttributes.LeftFoot);
            PhysicalAttributes.SetSlot5(player.PhysicalAttributes.NaturalFitness);
            PhysicalAttributes.SetSlot6(player.PhysicalAttributes.Pace);
            PhysicalAttributes.SetSlot7(player.PhysicalAttributes.RightFoot);
            PhysicalAttributes.SetSlot8(player.PhysicalAttributes.Stamina);
            PhysicalAttributes.SetSlot9(player.PhysicalAttributes.Strength);
            // The personality ratings do not follow call order. Controversy, the third call, goes
            // into RatingEight. Loyalty through Temperament then take RatingThree to RatingSeven,
            // so any reader must look up Controversy under RatingEight.
            PersonalityAttributes.SetRatingOne(player.PersonalityAttributes.Adaptability);
            PersonalityAttributes.SetRatingTwo(player.PersonalityAttributes.Ambition);
            PersonalityAttributes.SetRatingEight(player.PersonalityAttributes.Controversy);
            PersonalityAttributes.SetRatingThree(player.PersonalityAttributes.Loyalty);
            PersonalityAttributes.SetRatingFour(player.PersonalityAttributes.Pressure);
            PersonalityAttributes.SetRatingFive(player.PersonalityAttributes.Professional);
            PersonalityAttributes.SetRatingSix(player.PersonalityAttributes.Sportsmanship);
            PersonalityAttributes.SetRatingSeven(player.PersonalityAttributes.Temperament);
        }
        #region Fields

        /// <summary>
        /// Current ability as read from the Player at construction time.
        /// </summary>
        public short CA
        {
            get;
            set;
        }

        /// <summary>
        /// Potential ability as read from the Player at construction time.
        /// </summary>
        public short PA
        {
            get;
            set;
        }

        public int Age
        {
            get;
            set;
        }

        /// <summary>
        /// Assigning a new container here replaces the snapshot's goalkeeper values as a whole.
        /// Nothing copies the values from the old container into the new one.
        /// </summary>
        public GoalKeeperAttributeSet GoalKeeperAttributes
        {
            get;
            set;
        }

        public GoalkeeperAttributeValues MentalAttributes
        {
            get;
            set;
        }

        public SignedByteSlots PhysicalAttributes
        {
            get;
            set;
        }

        public SByteFlags HiddenAttributes
        {
            get;
            set;
        }

        public SignedSlotStore TechnicalAttributes
        {
            get;
            set;
        }

        public SByteRatings PersonalityAttributes
        {
            get;
            set;
        }

        public SByteSlots Positions
        {
            get;
            set;
        }
#endregion
    }
}
