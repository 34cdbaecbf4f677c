/*
 * Holds a low and a high bound for each of many named attributes, as NSNumber properties exported
 * to the Objective-C runtime so that Cocoa bindings can read and write them by key. The controller
 * makes itself its own content, so a binding through the controller's content reaches these same
 * exported properties. Every pair starts at 0 to 20, the same numbers that MinimumValue and
 * MaximumValue report. The setters store whatever arrives, with no range check and no ordering
 * between low and high. Any code that reads the bounds must therefore handle values outside 0 to
 * 20, a null, or a low above its high.
 */
using System;
using MonoMac.Foundation;
using MonoMac.AppKit;

namespace galmeTo
{
    /// <summary>
    /// Register gives the class this exact name in the Objective-C runtime, and that is the name an
    /// interface file must use to instantiate it. Renaming the C# class alone leaves the registered
    /// name unchanged.
    /// </summary>
    [Register ("Search_PlayerAttributesController")]
    public class Search_PlayerAttributesController : NSObjectController
    {
        #region - Standard Start Up Items -
        // Called when created from unmanaged code
        public Search_PlayerAttributesController (IntPtr handle) : base (handle)
        {
            // Setting Content to the controller itself lets bindings through the
            // NSObjectController content or selection reach the exported properties below. Without
            // it the content stays empty, and those key paths have no object to resolve against.
            Content = this;
        }
        #endregion  

        /// <summary>
        /// Builds an NSNumber holding 20 on each read. With no setter, key-value coding can only
        /// read it. Its value matches the default of every High field below.
        /// </summary>
        [Export ("MaximumValue")]
        public NSNumber MaximumValue {
            get {
                return (NSNumber)20;
            }
        }

        /// <summary>
        /// Builds an NSNumber holding 0 on each read and is read-only like MaximumValue. Its value
        /// matches the default of every Low field below.
        /// </summary>
        [Export ("MinimumValue")]
        public NSNumber MinimumValue {
            get {
                return (NSNumber)0;
            }
        }

        #region - Goalkeeper -
        #region - Aerial Ability -
        /// <summary>
        /// Each attribute is a Low and High pair of private NSNumber fields behind exported
        /// properties. A binding uses the Export string as its key, here AerialAbilityLow, with the
        /// case exactly as written.
        /// </summary>
        private NSNumber aerialAbilityLow = (NSNumber)0;
        [Export ("AerialAbilityLow")]
        public NSNumber AerialAbilityLow {
            get {
                return aerialAbilityLow;
            }
            // Stores the reference as given, so a null or a value of 25 is kept. There is no
            // clamping to 0 to 20 and no comparison with AerialAbilityHigh, and this setter raises
            // no change notification of its own.
            set {
                aerialAbilityLow = value;
            }
        }
        /// <summary>
        /// Defaults to 20, so together with the Low of 0 the pair starts out covering MinimumValue
        /// to MaximumValue. A binding that writes 15 here leaves the range 0 to 15.
        /// </summary>
        private NSNumber aerialAbilityHigh = (NSNumber)20;
        [Export ("AerialAbilityHigh")]
        public NSNumber AerialAbilityHigh {
            get {
                return aerialAbilityHigh;
            }
            set {
                aerialAbilityHigh = value;
            }
        }
        #endregion

        #region - Command Of Area -
        /// <summary>
        /// CommandOfAreaLow and CommandOfAreaHigh follow the same pattern as the pair above:
        /// defaults of 0 and 20, a plain store on set, and keys exactly as given in Export.
        /// </summary>
        private NSNumber commandOfAreaLow = (NSNumber)0;
        [Export ("CommandOfAreaLow")]
        public NSNumber CommandOfAreaLow {
            get {
                return commandOfAreaLow;
            }
            set {
                commandOfAreaLow = value;
            }
        }
        private NSNumber commandOfAreaHigh = (NSNumber)20;
        [Export ("CommandOfAreaHigh")]
        public NSNumber CommandOfAreaHigh {
            get {
                return commandOfAreaHigh;
            }
            set {
                commandOfAreaHigh = value;
            }
        }
        #endregion

        #region - Communication -
        /// <summary>
        /// Example: a binding that writes 8 to CommunicationLow and leaves the high untouched gives
        /// the pair 8 to 20. Reading the key back returns the object that was written.
        /// </summary>
        private NSNumber communicationLow = (NSNumber)0;
        [Export ("CommunicationLow")]
        public NSNumber CommunicationLow {
            get {
                return communicationLow;
            }
            set {
                communicationLow = value;
            }
        }
        private NSNumber communicationHigh = (NSNumber)20;
        [Export ("CommunicationHigh")]
        public NSNumber CommunicationHigh {
            get {
                return communicationHigh;
            }
            set {
                communicationHigh = value;
            }
        }
        #endregion

        #region - Eccentricity -
        /// <summary>
        /// The Eccentricity pair keeps its bounds in two separate fields, so changing one never
        /// adjusts the other. A low of 18 set after a high of 10 stays as 18 and 10.
        /// </summary>
        private NSNumber eccentricityLow = (NSNumber)0;
        [Export ("EccentricityLow")]
        public NSNumber EccentricityLow {
            get {
                return eccentricityLow;
            }
            set {
                eccentricityLow = value;
            }
        }
        private NSNumber eccentricityHigh = (NSNumber)20;
        [Export ("EccentricityHigh")]
        public NSNumber EccentricityHigh {
            get {
                return eccentricityHigh;
            }
            set {
                eccentricityHigh = value;
            }
        }
        #endregion

        #region - Handling -
        /// <summary>
        /// HandlingLow and HandlingHigh can be equal, for example 14 and 14, which narrows the pair
        /// to a single value. Nothing here rejects that or reorders the two.
        /// </summary>
        private NSNumber handlingLow = (NSNumber)0;
        [Export ("HandlingLow")]
        public NSNumber HandlingLow {
            get {
                return handlingLow;
            }
            set {
                handlingLow = value;
            }
        }
        private NSNumber handlingHigh = (NSNumber)20;
        [Export ("HandlingHigh")]
        public NSNumber HandlingHigh {
            get {
                return handlingHigh;
            }
            set {
                handlingHigh = value;
            }
        }
        #endregion

        #region - Kicking -
        /// <summary>
        /// Within this class the Kicking bounds are read and written only through these accessors.
        /// No method here compares them, combines them or passes them on.
        /// </summary>
        private NSNumber kickingLow = (NSNumber)0;
        [Export ("KickingLow")]
        public NSNumber KickingLow {
            get {
                return kickingLow;
            }
            set {
                kickingLow = value;
            }
        }
        private NSNumber kickingHigh = (NSNumber)20;
        [Export ("KickingHigh")]
        public NSNumber KickingHigh {
            get {
                return kickingHigh;
            }
            set {
                kickingHigh = value;
            }
        }
        #endregion

        #region - One On Ones -
        /// <summary>
        /// The exported keys OneOnOnesLow and OneOnOnesHigh are the strings a binding must name.
        /// Key-value coding matches keys case-sensitively, so a key spelled with different case
        /// does not match this Export.
        /// </summary>
        private NSNumber oneOnOnesLow = (NSNumber)0;
        [Export ("OneOnOnesLow")]
        public NSNumber OneOnOnesLow {
            get {
                return oneOnOnesLow;
            }
            set {
                oneOnOnesLow = value;
            }
        }
        private NSNumber oneOnOnesHigh = (NSNumber)20;
        [Export ("OneOnOnesHigh")]
        public NSNumber OneOnOnesHigh {
            get {
                return oneOnOnesHigh;
            }
            set {
                oneOnOnesHigh = value;
            }
        }
        #endregion

        #region - Reflexes -
        /// <summary>
        /// Reflexes starts at the full 0 to 20 span. Lowering ReflexesHigh to 5 while ReflexesLow
        /// stays at 0 narrows it to 0 to 5.
        /// </summary>
        private NSNumber reflexesLow = (NSNumber)0;
        [Export ("ReflexesLow")]
        public NSNumber ReflexesLow {
            get {
                return reflexesLow;
            }
            set {
                reflexesLow = value;
            }
        }
        private NSNumber reflexesHigh = (NSNumber)20;
        [Export ("ReflexesHigh")]
        public NSNumber ReflexesHigh {
            get {
                return reflexesHigh;
            }
            set {
                reflexesHigh = value;
            }
        }
        #endregion

        #region - Rushing Out -
        /// <summary>
        /// RushingOutLow keeps a null from direct assignment or from a binding that writes nil. The
        /// getter then returns null, so readers of this pair must allow for it.
        /// </summary>
        private NSNumber rushingOutLow = (NSNumber)0;
        [Export ("RushingOutLow")]
        public NSNumber RushingOutLow {
            get {
                return rushingOutLow;
            }
            set {
                rushingOutLow = value;
            }
        }
        private NSNumber rushingOutHigh = (NSNumber)20;
        [Export ("RushingOutHigh")]
        public NSNumber RushingOutHigh {
            get {
                return rushingOutHigh;
            }
            set {
                rushingOutHigh = value;
            }
        }
        #endregion

        #region - Tendency To Punch -
        /// <summary>
        /// The Tendency To Punch bounds are exported as TendencyToPunchLow and TendencyToPunchHigh,
        /// with the words joined and no spaces as in the region title.
        /// </summary>
        private NSNumber tendencyToPunchLow = (NSNumber)0;
        [Export ("TendencyToPunchLow")]
        public NSNumber TendencyToPunchLow {
            get {
                return tendencyToPunchLow;
            }
            set {
                tendencyToPunchLow = value;
            }
        }
        private NSNumber tendencyToPunchHigh = (NSNumber)20;
        [Export ("TendencyToPunchHigh")]
        public NSNumber TendencyToPunchHigh {
            get {
                return tendencyToPunchHigh;
            }
            set {
                tendencyToPunchHigh = value;
            }
        }
        #endregion

        #region - Throwing -
        /// <summary>
        /// ThrowingLow and ThrowingHigh close the goalkeeper group. Like the rest they hold
        /// NSNumber objects, so a caller needs the number's own accessors to get an int or double
        /// out.
        /// </summary>
        private NSNumber throwingLow = (NSNumber)0;
        [Export ("ThrowingLow")]
        public NSNumber ThrowingLow {
            get {
                return throwingLow;
            }
            set {
                throwingLow = value;
            }
        }
        private NSNumber throwingHigh = (NSNumber)20;
        [Export ("ThrowingHigh")]
        public NSNumber ThrowingHigh {
            get {
                return throwingHigh;
            }
            set {
                throwingHigh = value;
            }
        }
        #endregion
        #endregion

        #region - Outfield Mental -
        #region - Aggression - 
        /// <summary>
        /// The outfield mental group starts here with Aggression. Its pairs use the same 0 and 20
        /// defaults, so MinimumValue and MaximumValue fit them unchanged.
        /// </summary>
        private NSNumber aggressionLow = (NSNumber)0;
        [Export ("AggressionLow")]
        public NSNumber AggressionLow {
            get {
                return aggressionLow;
            }
            set {
                aggressionLow = value;
            }
        }
        private NSNumber aggressionHigh = (NSNumber)20;
        [Export ("AggressionHigh")]
        public NSNumber AggressionHigh {
            get {
                return aggressionHigh;
            }
            set {
                aggressionHigh = value;
            }
        }
        #endregion

        #region - Anticipation -
        /// <summary>
        /// Example for Anticipation: AnticipationLow 12 and AnticipationHigh 17 describe the span
        /// 12 to 17. Both numbers sit in the fields exactly as the binding supplied them.
        /// </summary>
        private NSNumber anticipationLow = (NSNumber)0;
        [Export ("AnticipationLow")]
        public NSNumber AnticipationLow {
            get {
                return anticipationLow;
            }
            set {
                anticipationLow = value;
            }
        }
        private NSNumber anticipationHigh = (NSNumber)20;
        [Export ("AnticipationHigh")]
        public NSNumber AnticipationHigh {
            get {
                return anticipationHigh;
            }
            set {
                anticipationHigh = value;
            }
        }
        #endregion

        #region - Bravery -
        /// <summary>
        /// BraveryLow does not depend on any other property, so it can be set before or after
        /// BraveryHigh with the same stored result.
        /// </summary>
        private NSNumber braveryLow = (NSNumber)0;
        [Export ("BraveryLow")]
        public NSNumber BraveryLow {
            get {
                return braveryLow;
            }
            set {
                braveryLow = value;
            }
        }
        private NSNumber braveryHigh = (NSNumber)20;
        [Export ("BraveryHigh")]
        public NSNumber BraveryHigh {
            get {
                return braveryHigh;
            }
            set {
                braveryHigh = value;
            }
        }
        #endregion

        #region - Composure - 
        /// <summary>
        /// Composure keeps the default order of low 0 and high 20. A value above 20, such as 30,
        /// written to ComposureHigh is stored without trimming to MaximumValue.
        /// </summary>
        private NSNumber composureLow = (NSNumber)0;
        [Export ("ComposureLow")]
        public NSNumber ComposureLow {
            get {
                return composureLow;
            }
            set {
                composureLow = value;
            }
        }
        private NSNumber composureHigh = (NSNumber)20;
        [Export ("ComposureHigh")]
        public NSNumber ComposureHigh {
            get {
                return composureHigh;
            }
            set {
                composureHigh = value;
            }
        }
        #endregion

        #region - Concentration -
        /// <summary>
        /// Nothing in this class resets ConcentrationLow or ConcentrationHigh, so once set they
        /// keep their values for the life of the controller.
        /// </summary>
        private NSNumber concentrationLow = (NSNumber)0;
        [Export ("ConcentrationLow")]
        public NSNumber ConcentrationLow {
            get {
                return concentrationLow;
            }
            set {
                concentrationLow = value;
            }
        }
        private NSNumber concentrationHigh = (NSNumber)20;
        [Export ("ConcentrationHigh")]
        public NSNumber ConcentrationHigh {
            get {
                return concentrationHigh;
            }
            set {
                concentrationHigh = value;
            }
        }
        #endregion

        #region - Creativity -
        /// <summary>
        /// CreativityLow defaults to the same value MinimumValue returns, so at start the low bound
        /// equals the bottom of the advertised range.
        /// </summary>
        private NSNumber creativityLow = (NSNumber)0;
        [Export ("CreativityLow")]
        public NSNumber CreativityLow {
            get {
                return creativityLow;
            }
            set {
                creativityLow = value;
            }
        }
        private NSNumber creativityHigh = (NSNumber)20;
        [Export ("CreativityHigh")]
        public NSNumber CreativityHigh {
            get {
                return creativityHigh;
            }
            set {
                creativityHigh = value;
            }
        }
        #endregion

        #region - Decisions -
        /// <summary>
        /// DecisionsLow and DecisionsHigh are the names to use from an interface file. Like every
        /// key here, they are the Export strings, not the field names.
        /// </summary>
        private NSNumber decisionsLow = (NSNumber)0;
        [Export ("DecisionsLow")]
        public NSNumber DecisionsLow {
            get {
                return decisionsLow;
            }
            set {
                decisionsLow = value;
            }
        }
        private NSNumber decisionsHigh = (NSNumber)20;
        [Export ("DecisionsHigh")]
        public NSNumber DecisionsHigh {
            get {
                return decisionsHigh;
            }
            set {
                decisionsHigh = value;
            }
        }
        #endregion

        #region - Determination -
        /// <summary>
        /// Determination values are NSNumber references, so assigning the same object to
        /// DeterminationLow and DeterminationHigh makes both properties return that one object.
        /// </summary>
        private NSNumber determinationLow = (NSNumber)0;
        [Export ("DeterminationLow")]
        public NSNumber DeterminationLow {
            get {
                return determinationLow;
            }
            set {
                determinationLow = value;
            }
        }
        private NSNumber determinationHigh = (NSNumber)20;
        [Export ("DeterminationHigh")]
        public NSNumber DeterminationHigh {
            get {
                return determinationHigh;
            }
            set {
                determinationHigh = value;
            }
        }
        #endregion

        #region - Flair -
        /// <summary>
        /// With FlairLow at 0 and FlairHigh at 20, the pair is as wide as MinimumValue and
        /// MaximumValue allow. Narrowing either bound is up to the binding that writes it.
        /// </summary>
        private NSNumber flairLow = (NSNumber)0;
        [Export ("FlairLow")]
        public NSNumber FlairLow {
            get {
                return flairLow;
            }
            set {
                flairLow = value;
            }
        }
        private NSNumber flairHigh = (NSNumber)20;
        [Export ("FlairHigh")]
        public NSNumber FlairHigh {
            get {
                return flairHigh;
            }
            set {
                flairHigh = value;
            }
        }
        #endregion

        #region - Influence -
        /// <summary>
        /// A negative number such as -3 set on InfluenceLow is kept as is. Nothing here pins the
        /// low bound at MinimumValue.
        /// </summary>
        private NSNumber influenceLow = (NSNumber)0;
        [Export ("InfluenceLow")]
        public NSNumber InfluenceLow {
            get {
                return influenceLow;
            }
            set {
                influenceLow = value;
            }
        }
        private NSNumber influenceHigh = (NSNumber)20;
        [Export ("InfluenceHigh")]
        public NSNumber InfluenceHigh {
            get {
                return influenceHigh;
            }
            set {
                influenceHigh = value;
            }
        }
        #endregion

        #region - Off The Ball -
        /// <summary>
        /// The Off The Ball keys are OffTheBallLow and OffTheBallHigh, with each word capitalised,
        /// and that is the form a binding's key path must use.
        /// </summary>
        private NSNumber offTheBallLow = (NSNumber)0;
        [Export ("OffTheBallLow")]
        public NSNumber OffTheBallLow {
            get {
                return offTheBallLow;
            }
            set {
                offTheBallLow = value;
            }
        }
        private NSNumber offTheBallHigh = (NSNumber)20;
        [Export ("OffTheBallHigh")]
        public NSNumber OffTheBallHigh {
            get {
                return offTheBallHigh;
            }
            set {
                offTheBallHigh = value;
            }
        }
        #endregion

        #region - Positioning -
        /// <summary>
        /// Positioning follows the shared layout: a private field with its default, then an
        /// exported property whose getter returns the field and whose setter replaces it.
        /// </summary>
        private NSNumber positioningLow = (NSNumber)0;
        [Export ("PositioningLow")]
        public NSNumber PositioningLow {
            get {
                return positioningLow;
            }
            set {
                positioningLow = value;
            }
        }
        private NSNumber positioningHigh = (NSNumber)20;
        [Export ("PositioningHigh")]
        public NSNumber PositioningHigh {
            get {
                return positioningHigh;
            }
            set {
                positioningHigh = value;
            }
        }
        #endregion

        #region - Team Work -
        /// <summary>
        /// The field is named teamworkLow while the exported key is TeamWorkLow with a capital W.
        /// Bindings use the key, not the field name.
        /// </summary>
        private NSNumber teamworkLow = (NSNumber)0;
        [Export ("TeamWorkLow")]
        public NSNumber TeamWorkLow {
            get {
                return teamworkLow;
            }
            set {
                teamworkLow = value;
            }
        }

        /// <summary>
        /// TeamWorkHigh is backed by teamworkHigh. Renaming the field changes nothing outside this
        /// class, but changing the Export string breaks any binding that names the old key.
        /// </summary>
        private NSNumber teamworkHigh = (NSNumber)20;
        [Export ("TeamWorkHigh")]
        public NSNumber TeamWorkHigh {
            get {
                return teamworkHigh;
            }
            set {
                teamworkHigh = value;
            }
        }
        #endregion

        #region - Workrate -
        /// <summary>
        /// As with Team Work, the key WorkRateLow differs in case from the field workrateLow. Only
        /// the Export string is visible to key-value coding.
        /// </summary>
        private NSNumber workrateLow = (NSNumber)0;
        [Export ("WorkRateLow")]
        public NSNumber WorkRateLow {
            get {
                return workrateLow;
            }
            set {
                workrateLow = value;
            }
        }
        private NSNumber workrateHigh = (NSNumber)20;
        [Export ("WorkRateHigh")]
        public NSNumber WorkRateHigh {
            get {
                return workrateHigh;
            }
            set {
                workrateHigh = value;
            }
        }
        #endregion
        #endregion

        #region - Physical -
        #region - Acceleration -
        /// <summary>
        /// The physical group starts with Acceleration. AccelerationLow 0 and AccelerationHigh 20
        /// are its starting range, the same as every other pair in the class.
        /// </summary>
        private NSNumber accelerationLow = (NSNumber)0;
        [Export ("AccelerationLow")]
        public NSNumber AccelerationLow {
            get {
                return accelerationLow;
            }
            set {
                accelerationLow = value;
            }
        }
        private NSNumber accelerationHigh = (NSNumber)20;
        [Export ("AccelerationHigh")]
        public NSNumber AccelerationHigh {
            get {
                return accelerationHigh;
            }
            set {
                accelerationHigh = value;
            }
        }
        #endregion

        #region - Agility -
        /// <summary>
        /// Agility bounds are independent of the attributes around them. Changing AgilityLow does
        /// not touch the Acceleration or Balance values.
        /// </summary>
        private NSNumber agilityLow = (NSNumber)0;
        [Export ("AgilityLow")]
        public NSNumber AgilityLow {
            get {
                return agilityLow;
            }
            set {
                agilityLow = value;
            }
        }
        private NSNumber agilityHigh = (NSNumber)20;
        [Export ("AgilityHigh")]
        public NSNumber AgilityHigh {
            get {
                return agilityHigh;
            }
            set {
                agilityHigh = value;
            }
        }
        #endregion

        #region - Balance -
        /// <summary>
        /// Example for Balance: writing 6 to BalanceLow and 16 to BalanceHigh, in either order,
        /// ends with the pair 6 to 16.
        /// </summary>
        private NSNumber balanceLow = (NSNumber)0;
        [Export ("BalanceLow")]
        public NSNumber BalanceLow {
            get {
                return balanceLow;
            }
            set {
                balanceLow = value;
            }
        }
        private NSNumber balanceHigh = (NSNumber)20;
        [Export ("BalanceHigh")]
        public NSNumber BalanceHigh {
            get {
                return balanceHigh;
            }
            set {
                balanceHigh = value;
            }
        }
        #endregion

        #region - Jumping Reach -
        /// <summary>
        /// The Jumping Reach region exports its keys as JumpingLow and JumpingHigh, which are
        /// shorter than the region title. A binding that names a longer key finds no property.
        /// </summary>
        private NSNumber jumpingLow = (NSNumber)0;
        [Export ("JumpingLow")]
        public NSNumber JumpingLow {
            get {
                return jumpingLow;
            }
            set {
                jumpingLow = value;
            }
        }
        private NSNumber jumpingHigh = (NSNumber)20;
        [Export ("JumpingHigh")]
        public NSNumber JumpingHigh {
            get {
                return jumpingHigh;
            }
            set {
                jumpingHigh = value;
            }
        }
        #endregion

        #region - Left Foot -
        /// <summary>
        /// LeftFootLow and LeftFootHigh are a separate pair from the right-foot one further down.
        /// Setting one foot's range leaves the other at its own values.
        /// </summary>
        private NSNumber leftFootLow = (NSNumber)0;
        [Export ("LeftFootLow")]
        public NSNumber LeftFootLow {
            get {
                return leftFootLow;
            }
            set {
                leftFootLow = value;
            }
        }
        private NSNumber leftFootHigh = (NSNumber)20;
        [Export ("LeftFootHigh")]
        public NSNumber LeftFootHigh {
            get {
                return leftFootHigh;
            }
            set {
                leftFootHigh = value;
            }
        }
        #endregion

        #region - Natural Fitness -
        /// <summary>
        /// NaturalFitnessLow starts at 0 as an NSNumber, not an int. Comparisons against it need
        /// the number's value accessor rather than a direct integer comparison.
        /// </summary>
        private NSNumber naturalFitnessLow = (NSNumber)0;
        [Export ("NaturalFitnessLow")]
        public NSNumber NaturalFitnessLow {
            get {
                return naturalFitnessLow;
            }
            set {
                naturalFitnessLow = value;
            }
        }
        private NSNumber naturalFitnessHigh = (NSNumber)20;
        [Export ("NaturalFitnessHigh")]
        public NSNumber NaturalFitnessHigh {
            get {
                return naturalFitnessHigh;
            }
            set {
                naturalFitnessHigh = value;
            }
        }
        #endregion

        #region - Pace -
        /// <summary>
        /// Pace starts wide open at 0 to 20. With PaceLow raised to 15 and PaceHigh left alone, the
        /// pair reads 15 to 20.
        /// </summary>
        private NSNumber paceLow = (NSNumber)0;
        [Export ("PaceLow")]
        public NSNumber PaceLow {
            get {
                return paceLow;
            }
            set {
                paceLow = value;
            }
        }
        private NSNumber paceHigh = (NSNumber)20;
        [Export ("PaceHigh")]
        public NSNumber PaceHigh {
            get {
                return paceHigh;
            }
            set {
                paceHigh = value;
            }
        }
        #endregion

        #region - Right Foot -
        /// <summary>
        /// RightFootLow and RightFootHigh mirror the left-foot pair in default, access and key
        /// form.
        /// </summary>
        private NSNumber rightFootLow = (NSNumber)0;
        [Export ("RightFootLow")]
        public NSNumber RightFootLow {
            get {
                return rightFootLow;
            }
            set {
                rightFootLow = value;
            }
        }
        private NSNumber rightFootHigh = (NSNumber)20;
        [Export ("RightFootHigh")]
        public NSNumber RightFootHigh {
            get {
                return rightFootHigh;
            }
            set {
                rightFootHigh = value;
            }
        }
        #endregion

        #region - Stamina -
        /// <summary>
        /// Stamina, like the other pairs, carries no validation. A getter returns whatever value
        /// last reached the setter, null included.
        /// </summary>
        private NSNumber staminaLow = (NSNumber)0;
        [Export ("StaminaLow")]
        public NSNumber StaminaLow {
            get {
                return staminaLow;
            }
            set {
                staminaLow = value;
            }
        }
        private NSNumber staminaHigh = (NSNumber)20;
        [Export ("StaminaHigh")]
        public NSNumber StaminaHigh {
            get {
                return staminaHigh;
            }
            set {
                staminaHigh = value;
            }
        }
        #endregion

        #region - Strength -
        /// <summary>
        /// StrengthLow and StrengthHigh end the physical group. The next group's pairs use the
        /// identical pattern.
        /// </summary>
        private NSNumber strengthLow = (NSNumber)0;
        [Export ("StrengthLow")]
        public NSNumber StrengthLow {
            get {
                return strengthLow;
            }
            set {
                strengthLow = value;
            }
        }
        private NSNumber strengthHigh = (NSNumber)20;
        [Export ("StrengthHigh")]
        public NSNumber StrengthHigh {
            get {
                return strengthHigh;
            }
            set {
                strengthHigh = value;
            }
        }
        #endregion
        #endregion

        #region - Hidden -
        #region - Consistency -
        /// <summary>
        /// The hidden group begins with Consistency. Its keys and defaults work exactly as for the
        /// other groups, so bindings treat them the same way.
        /// </summary>
        private NSNumber consistencyLow = (NSNumber)0;
        [Export ("ConsistencyLow")]
        public NSNumber ConsistencyLow {
            get {
                return consistencyLow;
            }
            set {
                consistencyLow = value;
            }
        }
        private NSNumber consistencyHigh = (NSNumber)20;
        [Export ("ConsistencyHigh")]
        public NSNumber ConsistencyHigh {
            get {
                return consistencyHigh;
            }
            set {
                consistencyHigh = value;
            }
        }
        #endregion

        #region - Dirtiness -
        /// <summary>
        /// Example for Dirtiness: lowering DirtinessHigh to 0 while DirtinessLow is 0 collapses the
        /// pair to the single value 0.
        /// </summary>
        private NSNumber dirtinessLow = (NSNumber)0;
        [Export ("DirtinessLow")]
        public NSNumber DirtinessLow {
            get {
                return dirtinessLow;
            }
            set {
                dirtinessLow = value;
            }
        }
        private NSNumber dirtinessHigh = (NSNumber)20;
        [Export ("DirtinessHigh")]
        public NSNumber DirtinessHigh {
            get {
                return dirtinessHigh;
            }
            set {
                dirtinessHigh = value;
            }
        }
        #endregion

        #region - Important Matches -
        /// <summary>
        /// ImportantMatchesLow and ImportantMatchesHigh keep multiword names joined without spaces,
        /// matching the form of every other key.
        /// </summary>
        private NSNumber importantMatchesLow = (NSNumber)0;
        [Export ("ImportantMatchesLow")]
        public NSNumber ImportantMatchesLow {
            get {
                return importantMatchesLow;
            }
            set {
                importantMatchesLow = value;
            }
        }
        private NSNumber importantMatchesHigh = (NSNumber)20;
        [Export ("ImportantMatchesHigh")]
        public NSNumber ImportantMatchesHigh {
            get {
                return importantMatchesHigh;
            }
            set {
                importantMatchesHigh = value;
            }
        }
        #endregion

        #region - Injury Proneness -
        /// <summary>
        /// The field spelling injuryPronessLow differs from the exported key InjuryPronenessLow.
        /// Only the Export string counts for bindings, and the getter and setter must keep using
        /// the field as it is spelled.
        /// </summary>
        private NSNumber injuryPronessLow = (NSNumber)0;
        [Export ("InjuryPronenessLow")]
        public NSNumber InjuryPronenessLow {
            get {
                return injuryPronessLow;
            }
            set {
                injuryPronessLow = value;
            }
        }
        /// <summary>
        /// The same split between field and key applies here: injuryPronessHigh backs the key
        /// InjuryPronenessHigh.
        /// </summary>
        private NSNumber injuryPronessHigh = (NSNumber)20;
        [Export ("InjuryPronenessHigh")]
        public NSNumber InjuryPronenessHigh {
            get {
                return injuryPronessHigh;
            }
            set {
                injuryPronessHigh = value;
            }
        }
        #endregion

        #region - Versatility -
        /// <summary>
        /// VersatilityLow and VersatilityHigh close the hidden group with the same 0 and 20
        /// defaults.
        /// </summary>
        private NSNumber versatilityLow = (NSNumber)0;
        [Export ("VersatilityLow")]
        public NSNumber VersatilityLow {
            get {
                return versatilityLow;
            }
            set {
                versatilityLow = value;
            }
        }
        private NSNumber versatilityHigh = (NSNumber)20;
        [Export ("VersatilityHigh")]
        public NSNumber VersatilityHigh {
            get {
                return versatilityHigh;
            }
            set {
                versatilityHigh = value;
            }
        }
        #endregion
        #endregion

        #region - Outfield Technical -
        #region - Corners -
        /// <summary>
        /// The outfield technical group starts with Corners. CornersLow and CornersHigh start at 0
        /// and 20 like the rest.
        /// </summary>
        private NSNumber cornersLow = (NSNumber)0;
        [Export ("CornersLow")]
        public NSNumber CornersLow {
            get {
                return cornersLow;
            }
            set {
                cornersLow = value;
            }
        }
        private NSNumber cornersHigh = (NSNumber)20;
        [Export ("CornersHigh")]
        public NSNumber CornersHigh {
            get {
                return cornersHigh;
            }
            set {
                cornersHigh = value;
            }
        }
        #endregion

        #region - Crossing -
        /// <summary>
        /// Crossing: a binding that writes 9 to CrossingHigh while CrossingLow is 11 stores both
        /// values. That leaves a low above its high for any reader to deal with.
        /// </summary>
        private NSNumber crossingLow = (NSNumber)0;
        [Export ("CrossingLow")]
        public NSNumber CrossingLow {
            get {
                return crossingLow;
            }
            set {
                crossingLow = value;
            }
        }
        private NSNumber crossingHigh = (NSNumber)20;
        [Export ("CrossingHigh")]
        public NSNumber CrossingHigh {
            get {
                return crossingHigh;
            }
            set {
                crossingHigh = value;
            }
        }
        #endregion

        #region - Dribbling -
        /// <summary>
        /// The DribblingLow getter returns the stored object directly, with no conversion and no
        /// default put in its place when it is null.
        /// </summary>
        private NSNumber dribblingLow = (NSNumber)0;
        [Export ("DribblingLow")]
        public NSNumber DribblingLow {
            get {
                return dribblingLow;
            }
            set {
                dribblingLow = value;
            }
        }
        private NSNumber dribblingHigh = (NSNumber)20;
        [Export ("DribblingHigh")]
        public NSNumber DribblingHigh {
            get {
                return dribblingHigh;
            }
            set {
                dribblingHigh = value;
            }
        }
        #endregion

        #region - Finishing -
        /// <summary>
        /// Only these setters change the Finishing bounds. Nothing else in the class writes
        /// finishingLow or finishingHigh.
        /// </summary>
        private NSNumber finishingLow = (NSNumber)0;
        [Export ("FinishingLow")]
        public NSNumber FinishingLow {
            get {
                return finishingLow;
            }
            set {
                finishingLow = value;
            }
        }
        private NSNumber finishingHigh = (NSNumber)20;
        [Export ("FinishingHigh")]
        public NSNumber FinishingHigh {
            get {
                return finishingHigh;
            }
            set {
                finishingHigh = value;
            }
        }
        #endregion

        #region - First Touch -
        /// <summary>
        /// The FirstTouchLow and FirstTouchHigh keys capitalise both words, matching the rest of
        /// the class.
        /// </summary>
        private NSNumber firstTouchLow = (NSNumber)0;
        [Export ("FirstTouchLow")]
        public NSNumber FirstTouchLow {
            get {
                return firstTouchLow;
            }
            set {
                firstTouchLow = value;
            }
        }
        private NSNumber firstTouchHigh = (NSNumber)20;
        [Export ("FirstTouchHigh")]
        public NSNumber FirstTouchHigh {
            get {
                return firstTouchHigh;
            }
            set {
                firstTouchHigh = value;
            }
        }
        #endregion

        #region - Free Kicks -
        /// <summary>
        /// The fields freekicksLow and freekicksHigh use a lower-case k, while the keys are
        /// FreeKicksLow and FreeKicksHigh. Bindings must use the keys.
        /// </summary>
        private NSNumber freekicksLow = (NSNumber)0;
        [Export ("FreeKicksLow")]
        public NSNumber FreeKicksLow {
            get {
                return freekicksLow;
            }
            set {
                freekicksLow = value;
            }
        }
        private NSNumber freekicksHigh = (NSNumber)20;
        [Export ("FreeKicksHigh")]
        public NSNumber FreeKicksHigh {
            get {
                return freekicksHigh;
            }
            set {
                freekicksHigh = value;
            }
        }
        #endregion

        #region - Heading -
        /// <summary>
        /// Heading example: HeadingLow 10 and HeadingHigh 20 keep the top of the range at
        /// MaximumValue while raising the bottom by ten.
        /// </summary>
        private NSNumber headingLow = (NSNumber)0;
        [Export ("HeadingLow")]
        public NSNumber HeadingLow {
            get {
                return headingLow;
            }
            set {
                headingLow = value;
            }
        }
        private NSNumber headingHigh = (NSNumber)20;
        [Export ("HeadingHigh")]
        public NSNumber HeadingHigh {
            get {
                return headingHigh;
            }
            set {
                headingHigh = value;
            }
        }
        #endregion

        #region - Long Shots -
        /// <summary>
        /// LongShotsLow and LongShotsHigh are separate from LongThrowsLow and LongThrowsHigh below,
        /// even though their keys share a first word.
        /// </summary>
        private NSNumber longShotsLow = (NSNumber)0;
        [Export ("LongShotsLow")]
        public NSNumber LongShotsLow {
            get {
                return longShotsLow;
            }
            set {
                longShotsLow = value;
            }
        }
        private NSNumber longShotsHigh = (NSNumber)20;
        [Export ("LongShotsHigh")]
        public NSNumber LongShotsHigh {
            get {
                return longShotsHigh;
            }
            set {
                longShotsHigh = value;
            }
        }
        #endregion

        #region - Long Throws -
        /// <summary>
        /// The long-throws fields are spelled longthrowsLow and longthrowsHigh. The keys
        /// LongThrowsLow and LongThrowsHigh are what bindings see.
        /// </summary>
        private NSNumber longthrowsLow = (NSNumber)0;
        [Export ("LongThrowsLow")]
        public NSNumber LongThrowsLow {
            get {
                return longthrowsLow;
            }
            set {
                longthrowsLow = value;
            }
        }
        private NSNumber longthrowsHigh = (NSNumber)20;
        [Export ("LongThrowsHigh")]
        public NSNumber LongThrowsHigh {
            get {
                return longthrowsHigh;
            }
            set {
                longthrowsHigh = value;
            }
        }
        #endregion

        #region - Marking -
        /// <summary>
        /// Marking follows the shared pattern. MarkingHigh at 20 equals MaximumValue until a
        /// binding writes a smaller number.
        /// </summary>
        private NSNumber markingLow = (NSNumber)0;
        [Export ("MarkingLow")]
        public NSNumber MarkingLow {
            get {
                return markingLow;
            }
            set {
                markingLow = value;
            }
        }
        private NSNumber markingHigh = (NSNumber)20;
        [Export ("MarkingHigh")]
        public NSNumber MarkingHigh {
            get {
                return markingHigh;
            }
            set {
                markingHigh = value;
            }
        }
        #endregion

        #region - Passing -
        /// <summary>
        /// At run time, PassingLow and PassingHigh have no link to MinimumValue or MaximumValue.
        /// Those two only return constants, so changing them would not move these defaults.
        /// </summary>
        private NSNumber passingLow = (NSNumber)0;
        [Export ("PassingLow")]
        public NSNumber PassingLow {
            get {
                return passingLow;
            }
            set {
                passingLow = value;
            }
        }
        private NSNumber passingHigh = (NSNumber)20;
        [Export ("PassingHigh")]
        public NSNumber PassingHigh {
            get {
                return passingHigh;
            }
            set {
                passingHigh = value;
            }
        }
        #endregion

        #region - Penalty Taking -
        /// <summary>
        /// Penalty Taking is exported as PenaltyTakingLow and PenaltyTakingHigh, and a binding's
        /// key path must spell these out in full.
        /// </summary>
        private NSNumber penaltyTakingLow = (NSNumber)0;
        [Export ("PenaltyTakingLow")]
        public NSNumber PenaltyTakingLow {
            get {
                return penaltyTakingLow;
            }
            set {
                penaltyTakingLow = value;
            }
        }
        private NSNumber penaltyTakingHigh = (NSNumber)20;
        [Export ("PenaltyTakingHigh")]
        public NSNumber PenaltyTakingHigh {
            get {
                return penaltyTakingHigh;
            }
            set {
                penaltyTakingHigh = value;
            }
        }
        #endregion

        #region - Tackling -
        /// <summary>
        /// Example for Tackling: TacklingLow 5 and TacklingHigh 5 stand for the single value 5. The
        /// class accepts that as readily as any wider span.
        /// </summary>
        private NSNumber tacklingLow = (NSNumber)0;
        [Export ("TacklingLow")]
        public NSNumber TacklingLow {
            get {
                return tacklingLow;
            }
            set {
                tacklingLow = value;
            }
        }
        private NSNumber tacklingHigh = (NSNumber)20;
        [Export ("TacklingHigh")]
        public NSNumber TacklingHigh {
            get {
                return tacklingHigh;
            }
            set {
                tacklingHigh = value;
            }
        }
        #endregion

        #region - Technique -
        /// <summary>
        /// TechniqueLow and TechniqueHigh end the technical group and keep the same defaults and
        /// plain accessors.
        /// </summary>
        private NSNumber techniqueLow = (NSNumber)0;
        [Export ("TechniqueLow")]
        public NSNumber TechniqueLow {
            get {
                return techniqueLow;
            }
            set {
                techniqueLow = value;
            }
        }
        private NSNumber techniqueHigh = (NSNumber)20;
        [Export ("TechniqueHigh")]
        public NSNumber TechniqueHigh {
            get {
                return techniqueHigh;
            }
            set {
                techniqueHigh = value;
            }
        }
        #endregion
        #endregion

        #region - Player Personality -
        #region - Adaptability -
        /// <summary>
        /// The player personality group starts with Adaptability. Its pairs share the 0 to 20
        /// defaults, though nothing in the code ties them to the other groups.
        /// </summary>
        private NSNumber adaptabilityLow = (NSNumber)0;
        [Export ("AdaptabilityLow")]
        public NSNumber AdaptabilityLow {
            get {
                return adaptabilityLow;
            }
            set {
                adaptabilityLow = value;
            }
        }
        private NSNumber adaptabilityHigh = (NSNumber)20;
        [Export ("AdaptabilityHigh")]
        public NSNumber AdaptabilityHigh {
            get {
                return adaptabilityHigh;
            }
            set {
                adaptabilityHigh = value;
            }
        }
        #endregion

        #region - Ambition - 
        /// <summary>
        /// AmbitionLow and AmbitionHigh store any NSNumber, including fractional values such as
        /// 7.5, because the type does not restrict numbers to integers.
        /// </summary>
        private NSNumber ambitionLow = (NSNumber)0;
        [Export ("AmbitionLow")]
        public NSNumber AmbitionLow {
            get {
                return ambitionLow;
            }
            set {
                ambitionLow = value;
            }
        }
        private NSNumber ambitionHigh = (NSNumber)20;
        [Export ("AmbitionHigh")]
        public NSNumber AmbitionHigh {
            get {
                return ambitionHigh;
            }
            set {
                ambitionHigh = value;
            }
        }
        #endregion

        #region - Loyalty -
        /// <summary>
        /// Loyalty: raising LoyaltyLow to 4 and then lowering LoyaltyHigh to 12 gives the span 4 to
        /// 12.
        /// </summary>
        private NSNumber loyaltyLow = (NSNumber)0;
        [Export ("LoyaltyLow")]
        public NSNumber LoyaltyLow {
            get {
                return loyaltyLow;
            }
            set {
                loyaltyLow = value;
            }
        }
        private NSNumber loyaltyHigh = (NSNumber)20;
        [Export ("LoyaltyHigh")]
        public NSNumber LoyaltyHigh {
            get {
                return loyaltyHigh;
            }
            set {
                loyaltyHigh = value;
            }
        }
        #endregion

        #region - Pressure -
        /// <summary>
        /// PressureLow and PressureHigh use one-word keys. Like all keys here, they are looked up
        /// by their exact string.
        /// </summary>
        private NSNumber pressureLow = (NSNumber)0;
        [Export ("PressureLow")]
        public NSNumber PressureLow {
            get {
                return pressureLow;
            }
            set {
                pressureLow = value;
            }
        }
        private NSNumber pressureHigh = (NSNumber)20;
        [Export ("PressureHigh")]
        public NSNumber PressureHigh {
            get {
                return pressureHigh;
            }
            set {
                pressureHigh = value;
            }
        }
        #endregion

        #region - Professional -
        /// <summary>
        /// ProfessionalLow and ProfessionalHigh follow the same defaults and plain accessors as the
        /// other personality pairs.
        /// </summary>
        private NSNumber professionalLow = (NSNumber)0;
        [Export ("ProfessionalLow")]
        public NSNumber ProfessionalLow {
            get {
                return professionalLow;
            }
            set {
                professionalLow = value;
            }
        }
        private NSNumber professionalHigh = (NSNumber)20;
        [Export ("ProfessionalHigh")]
        public NSNumber ProfessionalHigh {
            get {
                return professionalHigh;
            }
            set {
                professionalHigh = value;
            }
        }
        #endregion

        #region - Sportmanship -
        /// <summary>
        /// The keys are SportsmanshipLow and SportsmanshipHigh, with an s after Sport. That is the
        /// form bindings must use, whatever the region title says.
        /// </summary>
        private NSNumber sportsmanshipLow = (NSNumber)0;
        [Export ("SportsmanshipLow")]
        public NSNumber SportsmanshipLow {
            get {
                return sportsmanshipLow;
            }
            set {
                sportsmanshipLow = value;
            }
        }
        private NSNumber sportsmanshipHigh = (NSNumber)20;
        [Export ("SportsmanshipHigh")]
        public NSNumber SportsmanshipHigh {
            get {
                return sportsmanshipHigh;
            }
            set {
                sportsmanshipHigh = value;
            }
        }
        #endregion

        #region - Temperament -
        /// <summary>
        /// TemperamentHigh defaults to 20. A binding that writes 20 again leaves the pair unchanged
        /// in value, though the field now holds the newly written object.
        /// </summary>
        private NSNumber temperamentLow = (NSNumber)0;
        [Export ("TemperamentLow")]
        public NSNumber TemperamentLow {
            get {
                return temperamentLow;
            }
            set {
                temperamentLow = value;
            }
        }
        private NSNumber temperamentHigh = (NSNumber)20;
        [Export ("TemperamentHigh")]
        public NSNumber TemperamentHigh {
            get {
                return temperamentHigh;
            }
            set {
                temperamentHigh = value;
            }
        }
        #endregion

        #region - Controversy -
        /// <summary>
        /// Controversy is the last pair. It sits in the personality group and starts at 0 to 20
        /// like every pair above.
        /// </summary>
        private NSNumber controversyLow = (NSNumber)0;
        [Export ("ControversyLow")]
        public NSNumber ControversyLow {
            get {
                return controversyLow;
            }
            set {
                controversyLow = value;
            }
        }
        private NSNumber controversyHigh = (NSNumber)20;
        [Export ("ControversyHigh")]
        public NSNumber ControversyHigh {
            get {
                return controversyHigh;
            }
            set {
                controversyHigh = value;
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// The class declares no outlets, so there is nothing for this method to release.
        /// </summary>
        void ReleaseDesignerOutlets ()
        {
        }
    }
}
