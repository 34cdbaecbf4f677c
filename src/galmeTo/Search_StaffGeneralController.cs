/*
 * Holds the criteria of a staff search form as values that Cocoa bindings can read and write: a
 * name, two on/off flags, many paired low and high numeric bounds, and three pick lists (nations,
 * contract status and job type), each with its own selected index. The constructor makes the
 * controller its own content and builds the pick lists once, from DataLoader.Nations and from text
 * looked up through AppWindows.mainFrm.getString. If building them throws, the error is logged and
 * the object is still created. Bound controls reach every value through the key given in its
 * Export attribute. Managed callers read the stored bounds directly, or use SelectedNation and
 * ContractJob_SelectedItem to turn a selected index back into a Nation or a JobType. Nothing here
 * applies the criteria or checks that a low bound is below its high bound; the values are only
 * stored.
 */
using System;
using System.Collections.Generic;
using MonoMac.CoreGraphics;
using MonoMac.Foundation;
using MonoMac.AppKit;
using MonoMac.ObjCRuntime;
using ZalsaTia.GameObjects;

namespace galmeTo
{
    /// <summary>
    /// Registers the class with the Objective-C runtime under this exact name, so an interface file
    /// that names "Search_StaffGeneralController" gets an instance of this managed type; renaming
    /// the class without keeping this string breaks that link.
    /// </summary>
    [Register ("Search_StaffGeneralController")]
    public class Search_StaffGeneralController : NSObjectController
    {

        /// <summary>
        /// The name criterion; it starts null and only changes through the Name property.
        /// </summary>
        NSString _name;
        /// <summary>
        /// Age bounds: both start at 0, so a caller that reads them before the user edits them gets
        /// the range 0 to 0.
        /// </summary>
        NSNumber _ageLow = 0;
        NSNumber _ageHigh = 0;
        /// <summary>
        /// Bounds for international caps and goals; all four start at 0.
        /// </summary>
        NSNumber _intCapsLow = 0;
        NSNumber _intCapsHigh = 0;
        NSNumber _intGoalsLow = 0;
        NSNumber _intGoalsHigh = 0;
        /// <summary>
        /// Reputation bounds for home, current and world; each pair starts at 0 to 10000, which is
        /// wider than the 0 to 20 used by most other pairs.
        /// </summary>
        NSNumber _repHomeLow = 0;
        NSNumber _repHomeHigh = 10000;
        NSNumber _repCurrentLow = 0;
        NSNumber _repCurrentHigh = 10000;
        NSNumber _repWorldLow = 0;
        NSNumber _repWorldHigh = 10000;
        /// <summary>
        /// CA and PA bounds start at 0 to 200, and the ability difference bounds below share that
        /// range.
        /// </summary>
        NSNumber _caLow = 0;
        NSNumber _paLow = 0;
        NSNumber _caHigh = 200;
        NSNumber _paHigh = 200;
        NSNumber _abilityDiffLow = 0;
        NSNumber _abilityDiffHigh = 200;
        /// <summary>
        /// Flag criteria; both start false and are exposed as plain bool keys rather than NSNumber.
        /// </summary>
        bool _regen = false;
        bool _euNational = false;

        /// <summary>
        /// From here to the tactical width pair, each criterion is a Low and High pair of NSNumber.
        /// Each is built from an int literal through NSNumber's implicit conversion, and most pairs
        /// start at 0 to 20.
        /// </summary>
        NSNumber monthsLeftLow = 0;
        NSNumber monthsLeftHigh = 20;

        /// <summary>
        /// Contract expiry bounds are stored as plain numbers with the same 0 to 20 default as the
        /// other pairs, not as date objects.
        /// </summary>
        NSNumber contractExpiryDateLow = 0;
        NSNumber contractExpiryDateHigh = 20;

        NSNumber contractStartedLow = 0;
        NSNumber contractStartedHigh = 20;

        NSNumber appearanceBonusLow = 0;
        NSNumber appearanceBonusHigh = 20;

        NSNumber goalBonusLow = 0;
        NSNumber goalBonusHigh = 20;

        NSNumber cleanSheetBonusLow = 0;
        NSNumber cleanSheetBonusHigh = 20;

        /// <summary>
        /// Wage bounds are the one pair in this group that starts at 0 for both low and high.
        /// </summary>
        NSNumber wagePerWeekLow = 0;
        NSNumber wagePerWeekHigh = 0;

        /// <summary>
        /// Contract type, team status, transfer status and agreed price follow the same 0 to 20
        /// default as the pairs around them.
        /// </summary>
        NSNumber contractTypeLow = 0;
        NSNumber contractTypeHigh = 20;

        NSNumber teamStatusLow = 0;
        NSNumber teamStatusHigh = 20;

        NSNumber transferStatusLow = 0;
        NSNumber transferStatusHigh = 20;

        NSNumber agreedPriceLow = 0;
        NSNumber agreedPriceHigh = 20;

        NSNumber happinessLow = 0;
        NSNumber happinessHigh = 20;

        /// <summary>
        /// Two separate counts of unhappiness motives, total and current, each with its own 0 to 20
        /// pair.
        /// </summary>
        NSNumber numberOfUnhappinessMotivesLow = 0;
        NSNumber numberOfUnhappinessMotivesHigh = 20;

        NSNumber numberOfCurrentUnhappinessMotivesLow = 0;
        NSNumber numberOfCurrentUnhappinessMotivesHigh = 20;

        NSNumber squadNumberLow = 0;
        NSNumber squadNumberHigh = 20;

        /// <summary>
        /// Job type as a numeric range; this is kept apart from the job pick list (ContractJobNS),
        /// and changing one does not touch the other.
        /// </summary>
        NSNumber jobTypeLow = 0;
        NSNumber jobTypeHigh = 20;

        /// <summary>
        /// Chairman attribute bounds: business, interference, patience and resources, each 0 to 20.
        /// </summary>
        NSNumber chairman_businessLow = 0;
        NSNumber chairman_businessHigh = 20;

        NSNumber chairman_interferenceLow = 0;
        NSNumber chairman_interferenceHigh = 20;

        NSNumber chairman_patienceLow = 0;
        NSNumber chairman_patienceHigh = 20;

        NSNumber chairman_resourcesLow = 0;
        NSNumber chairman_resourcesHigh = 20;

        /// <summary>
        /// Coaching attribute bounds; ten pairs follow, from attacking to working with youngsters,
        /// all 0 to 20.
        /// </summary>
        NSNumber coachingAttackingLow = 0;
        NSNumber coachingAttackingHigh = 20;

        NSNumber coachingDefendingLow = 0;
        NSNumber coachingDefendingHigh = 20;

        NSNumber coachingFitnessLow = 0;
        NSNumber coachingFitnessHigh = 20;

        NSNumber coachingGoalkeepersLow = 0;
        NSNumber coachingGoalkeepersHigh = 20;

        NSNumber coachingMentalLow = 0;
        NSNumber coachingMentalHigh = 20;

        NSNumber coachingPlayerLow = 0;
        NSNumber coachingPlayerHigh = 20;

        NSNumber coachingTacticalLow = 0;
        NSNumber coachingTacticalHigh = 20;

        NSNumber coachingTechnicalLow = 0;
        NSNumber coachingTechnicalHigh = 20;

        NSNumber coachingManManagementLow = 0;
        NSNumber coachingManManagementHigh = 20;



        NSNumber coachingWorkingWithYoungstersLow = 0;
        NSNumber coachingWorkingWithYoungstersHigh = 20;

        /// <summary>
        /// Mental attribute bounds; the field names here use a lowercase letter after "mental",
        /// while the exported keys below capitalise it, for example "MentalDeterminationLow".
        /// </summary>
        NSNumber mentalAdaptabilityLow = 0;
        NSNumber mentalAdaptabilityHigh = 20;

        NSNumber mentaldeterminationLow = 0;
        NSNumber mentaldeterminationHigh = 20;

        NSNumber mentaljudgingPlayerAbilityLow = 0;
        NSNumber mentaljudgingPlayerAbilityHigh = 20;

        NSNumber mentaljudgingPlayerPotentialLow = 0;
        NSNumber mentaljudgingPlayerPotentialHigh = 20;

        NSNumber mentallevelOfDisciplineLow = 0;
        NSNumber mentallevelOfDisciplineHigh = 20;

        NSNumber mentalmotivatingLow = 0;
        NSNumber mentalmotivatingHigh = 20;

        NSNumber mentalphysiotherapyLow = 0;
        NSNumber mentalphysiotherapyHigh = 20;

        NSNumber mentaltacticalKnowledgeLow = 0;
        NSNumber mentaltacticalKnowledgeHigh = 20;

        /// <summary>
        /// Personality bounds, eight pairs each defaulting to 0 to 20; the fields use an
        /// underscore, and the exported keys drop it.
        /// </summary>
        NSNumber personality_adaptabilityLow = 0;
        NSNumber personality_adaptabilityHigh = 20;

        NSNumber personality_ambitionLow = 0;
        NSNumber personality_ambitionHigh = 20;

        NSNumber personality_loyaltyLow = 0;
        NSNumber personality_loyaltyHigh = 20;

        NSNumber personality_pressureLow = 0;
        NSNumber personality_pressureHigh = 20;

        NSNumber personality_professionalLow = 0;
        NSNumber personality_professionalHigh = 20;

        NSNumber personality_sportsmanshipLow = 0;
        NSNumber personality_sportsmanshipHigh = 20;

        NSNumber personality_temperamentLow = 0;
        NSNumber personality_temperamentHigh = 20;

        NSNumber personality_controversyLow = 0;
        NSNumber personality_controversyHigh = 20;

        /// <summary>
        /// Non-tactical bounds for buying players, hardness of training, mind games and squad
        /// rotation.
        /// </summary>
        NSNumber nonTacticalbuyingPlayersLow = 0;
        NSNumber nonTacticalbuyingPlayersHigh = 20;

        NSNumber nonTacticalhardnessOfTrainingLow = 0;
        NSNumber nonTacticalhardnessOfTrainingHigh = 20;

        NSNumber nonTacticalmindGamesLow = 0;
        NSNumber nonTacticalmindGamesHigh = 20;

        NSNumber nonTacticalsquadRotationLow = 0;
        NSNumber nonTacticalsquadRotationHigh = 20;

        /// <summary>
        /// Role rating bounds for seven staff roles, each 0 to 20.
        /// </summary>
        NSNumber roles_assistantManagerLow = 0;
        NSNumber roles_assistantManagerHigh = 20;

        NSNumber roles_coachLow = 0;
        NSNumber roles_coachHigh = 20;

        NSNumber roles_fitnessCoachLow = 0;
        NSNumber roles_fitnessCoachHigh = 20;

        NSNumber roles_goalkeepingCoachLow = 0;
        NSNumber roles_goalkeepingCoachHigh = 20;

        NSNumber roles_managerLow = 0;
        NSNumber roles_managerHigh = 20;

        NSNumber roles_physioLow = 0;
        NSNumber roles_physioHigh = 20;

        NSNumber roles_scoutLow = 0;
        NSNumber roles_scoutHigh = 20;

        /// <summary>
        /// Tactical preference bounds; fourteen pairs from attacking to width, all 0 to 20.
        /// </summary>
        NSNumber tacticalattackingLow = 0;
        NSNumber tacticalattackingHigh = 20;

        NSNumber tacticaldepthLow = 0;
        NSNumber tacticaldepthHigh = 20;

        NSNumber tacticaldirectnessLow = 0;
        NSNumber tacticaldirectnessHigh = 20;

        NSNumber tacticalflamboyancyLow = 0;
        NSNumber tacticalflamboyancyHigh = 20;

        NSNumber tacticalflexibilityLow = 0;
        NSNumber tacticalflexibilityHigh = 20;

        NSNumber tacticalfreeRolesLow = 0;
        NSNumber tacticalfreeRolesHigh = 20;

        NSNumber tacticalmarkingLow = 0;
        NSNumber tacticalmarkingHigh = 20;

        NSNumber tacticaloffSideLow = 0;
        NSNumber tacticaloffSideHigh = 20;

        NSNumber tacticalpressingLow = 0;
        NSNumber tacticalpressingHigh = 20;

        NSNumber tacticalsittingBackLow = 0;
        NSNumber tacticalsittingBackHigh = 20;

        NSNumber tacticaltempoLow = 0;
        NSNumber tacticaltempoHigh = 20;

        NSNumber tacticaluseOfPlaymakerLow = 0;
        NSNumber tacticaluseOfPlaymakerHigh = 20;

        NSNumber tacticaluseOfSubstitutionsLow = 0;
        NSNumber tacticaluseOfSubstitutionsHigh = 20;

        NSNumber tacticalwidthLow = 0;
        NSNumber tacticalwidthHigh = 20;


        /// <summary>
        /// Nation pick list: slot 0 is a blank entry with a null key and the rest are the sorted
        /// nations. It stays null if the constructor fails before building it.
        /// </summary>
        ComboObjectValue[] NationsNS = null;
        /// <summary>
        /// Index into NationsNS; 0 selects the blank slot, which SelectedNation reports as no
        /// nation.
        /// </summary>
        int nationSelectedIndex = 0;

        /// <summary>
        /// Native array of contract status labels with a blank first entry; only the index is kept,
        /// and no accessor turns it back into a value.
        /// </summary>
        NSArray ContractStatusNS = null;

        /// <summary>
        /// Job pick list of ComboObjectValue entries, each pairing a JobType key with a display
        /// label; ContractJob_SelectedIndex indexes into it.
        /// </summary>
        ComboObjectValue[] ContractJobNS = null;

        /// <summary>
        /// Both indices start at 0, the blank first entry of their lists.
        /// </summary>
        int contractJob_SelectedIndex = 0;
        int contractStatus_SelectedIndex = 0;


        /// <summary>
        /// Constructor taking a native handle: MonoMac calls it when the runtime needs a managed
        /// peer for an existing Objective-C instance of this registered class. The base call ties
        /// this object to that handle before the body runs.
        /// </summary>
        public Search_StaffGeneralController(IntPtr handle) : base(handle)
        {
            // Any exception from here on is passed to ErrorLogger.createErrorLog and swallowed, so
            // the object is still created. Lists built before the failure are kept and later ones
            // stay null; NationsList, ContractStatus and ContractJob may therefore return null,
            // which SelectedNation and ContractJob_SelectedItem check for.
            try
            {
                // Makes the controller its own content, so bindings made through this
                // NSObjectController's content or selection resolve to the exported properties of
                // this same object.
                Content = this;

                //Set Nations
                List<Nation> nat = null;
                // Sizes the copy to the source count when nations are loaded; otherwise the list
                // is empty, nat.Count is 0 below, and the pick list ends up holding only the blank
                // slot.
                if (DataLoader.Nations != null)
                {
                    nat = new List<Nation>(DataLoader.Nations.Count);
                }
                else
                {
                    nat = new List<Nation>();
                }
                // Copies the nations into a separate list before sorting, so the order of
                // DataLoader.Nations itself is not changed.
                if (DataLoader.Nations != null)
                {
                    foreach (Nation nation in DataLoader.Nations)
                    {
                        nat.Add(nation);
                    }
                    // Sorts with the default comparer for Nation. If Nation has no comparison
                    // defined, List.Sort throws InvalidOperationException, the catch below logs
                    // it, and NationsNS and both later lists stay null.
                    nat.Sort();
                }
                // One extra slot for the blank entry: with 50 nations the array has 51 entries and
                // sorted nation i sits at index i + 1.
                NationsNS = new ComboObjectValue[nat.Count + 1];
                //add our empty nations slot
                NationsNS[0] = new ComboObjectValue(null, String.Empty);
                // Fills indices 1 to nat.Count with each sorted nation as key and its Name as the
                // label; the shift by one keeps slot 0 free.
                for (int i = 0; i < nat.Count; i++)
                {
                    Nation n = nat[i];
                    NationsNS[i + 1] = new ComboObjectValue(n, n.Name);
                }
                // Starts on the blank slot, meaning no nation is chosen.
                nationSelectedIndex = 0;

                // Status labels in a fixed order: a blank at 0, then four looked-up strings at 1
                // to 4. ContractStatus_SelectedIndex refers to this order, so inserting or
                // reordering entries changes what every stored index means.
                var CSs = new List<String>();
                CSs.Add(String.Empty);
                CSs.Add(AppWindows.mainFrm.getString("F/ex25_5C09E37686808768376F-2681_29"));
                CSs.Add(AppWindows.mainFrm.getString("F/ex25_5C09E37686808768375A-2682_3"));
                CSs.Add(AppWindows.mainFrm.getString("F/ex25_5C09E37686808768375E-2682_7_1"));
                CSs.Add(AppWindows.mainFrm.getString("F/ex25_5C09E37686808768375E-2682_7_2"));
                // Converts the managed strings into a native NSArray, the form the ContractStatus
                // key hands to bindings.
                ContractStatusNS = NSArray.FromStrings(CSs.ToArray());




                // Builds the job list in display order; the position of each entry is the index
                // that ContractJob_SelectedIndex stores, and ContractJob_SelectedItem maps it back
                // to the JobType key.
                var ccjs = new List<ComboObjectValue>();
                // Blank first entry, so a new form shows no job label.
                ccjs.Add(new ComboObjectValue(JobType.AstManager, String.Empty));
                // From here on each entry pairs a JobType with a label looked up through
                // getString; there are sixteen entries in all, indices 0 to 15.
                ccjs.Add(new ComboObjectValue(JobType.AstManager, AppWindows.mainFrm.getString("F/ex25_5C09E37686808768375E-267B_7_1")));
                ccjs.Add(new ComboObjectValue(JobType.Chairman, AppWindows.mainFrm.getString("F_5C09E37686808768375E-267B_7_2")));
                ccjs.Add(new ComboObjectValue(JobType.Coach, AppWindows.mainFrm.getString("F/ex25_5C09E37686808768375E-267B_8_1")));
                ccjs.Add(new ComboObjectValue(JobType.Director, AppWindows.mainFrm.getString("F/ex25_5C09E37686808768375E-267B_8_2")));
                ccjs.Add(new ComboObjectValue(JobType.DirectorOfFootball, AppWindows.mainFrm.getString("F/ex25_5C09E37686808768375E-267C_1")));
                ccjs.Add(new ComboObjectValue(JobType.FirstTeamCoach, AppWindows.mainFrm.getString("F_5C09E37686808768375E-267C_7_0")));
                ccjs.Add(new ComboObjectValue(JobType.FitnessCoach, AppWindows.mainFrm.getString("F_5C09E37686808768375E-267B_8_3")));
                ccjs.Add(new ComboObjectValue(JobType.Free, AppWindows.mainFrm.getString("F/ex25_5C09E37686808768375E-267C_3")));
                ccjs.Add(new ComboObjectValue(JobType.GeneralManager, AppWindows.mainFrm.getString("F/ex25_5C09E37686808768375E-267C_4")));
                ccjs.Add(new ComboObjectValue(JobType.GKCoach, AppWindows.mainFrm.getString("F/ex25_5C09E37686808768375E-267C_5")));
                ccjs.Add(new ComboObjectValue(JobType.Manager, AppWindows.mainFrm.getString("F/ex25_5C09E37686808768375E-267C_7")));
                ccjs.Add(new ComboObjectValue(JobType.ManagingDirector, AppWindows.mainFrm.getString("F/ex25_5C09E37686808768375E-267D_0")));
                ccjs.Add(new ComboObjectValue(JobType.Physio, AppWindows.mainFrm.getString("F/ex25_5C09E37686808768375E-267D_1")));
                ccjs.Add(new ComboObjectValue(JobType.Scout, AppWindows.mainFrm.getString("F/ex25_5C09E37686808768375E-267D_2")));
                ccjs.Add(new ComboObjectValue(JobType.YouthCoach, AppWindows.mainFrm.getString("F/ex25_5C09E37686808768375E-267D_3")));
                // Freezes the list as an array; its length (16) bounds the indices that
                // ContractJob_SelectedItem accepts.
                ContractJobNS = ccjs.ToArray();
            }
            catch (Exception ex) { ErrorLogger.createErrorLog(ex); }
        }

        /// <summary>
        /// Exposes the job entries to bindings under the key "ContractJob"; the getter returns the
        /// array built in the constructor, or null if the constructor failed before building it.
        /// </summary>
        [Export("ContractJob")]
        public ComboObjectValue[] ContractJob
        {
            get
            {
                return ContractJobNS;
            }
        }

        /// <summary>
        /// Not exported, so only managed code reads it. It turns the selected index back into a
        /// JobType: with index 3 it returns the key of the fourth entry, JobType.Coach. With a null
        /// list, or an index of 16 or more, it returns JobType.Free.
        /// </summary>
        public JobType ContractJob_SelectedItem
        {
            get
            {
                // Guards against a null list and an index past the end before indexing; only those
                // cases fall through to the default below.
                if (ContractJob != null && ContractJob.Length > ContractJob_SelectedIndex)
                {
                    // The stored key is cast back to JobType; every entry in ContractJobNS is
                    // built with a JobType key.
                    return (JobType)ContractJob[ContractJob_SelectedIndex].Key;
                }
                return JobType.Free;
            }
        }

        /// <summary>
        /// Plain store of the job index under the key "ContractJob_SelectedIndex", with no range
        /// check and no change notification; ContractJob_SelectedItem applies its range check when
        /// read.
        /// </summary>
        [Export("ContractJob_SelectedIndex")]
        public int ContractJob_SelectedIndex
        {
            get { return contractJob_SelectedIndex; }
            set { contractJob_SelectedIndex = value; }
        }


        /// <summary>
        /// Hands bindings the native array of status labels under "ContractStatus"; may be null if
        /// the constructor failed before building it.
        /// </summary>
        [Export("ContractStatus")]
        public NSArray ContractStatus
        {
            get
            {
                return ContractStatusNS;
            }
        }


        /// <summary>
        /// Status index under "ContractStatus_SelectedIndex"; 0 is the blank label, and 1 to 4 are
        /// the four looked-up labels in the order they were added.
        /// </summary>
        [Export("ContractStatus_SelectedIndex")]
        public int ContractStatus_SelectedIndex
        {
            get { return contractStatus_SelectedIndex; }
            set { contractStatus_SelectedIndex = value; }
        }


        /// <summary>
        /// Exposes the nation pick list under "NationsList"; entry 0 is blank and entries 1 onward
        /// are the sorted nations.
        /// </summary>
        [Export("NationsList")]
        public ComboObjectValue[] NationsList
        {
            get
            {
                return NationsNS;
            }
        }

        /// <summary>
        /// Stores the nation index set by the bound control, without range checks; SelectedNation
        /// does its checks when read.
        /// </summary>
        [Export("Nation_SelectedIndex")]
        public int Nation_SelectedIndex
        {
            get { return nationSelectedIndex; }
            set
            {
                nationSelectedIndex = value;
            }
        }

        /// <summary>
        /// Turns the stored index back into a Nation for managed callers. With three nations, index
        /// 2 returns the second nation in sorted order; index 0, an index of 4 or more, or a null
        /// list gives null.
        /// </summary>
        internal Nation SelectedNation
        {
            get
            {
                // Returns null both for an index past the end and for a null list, before any
                // indexing is done.
                if (NationsList == null || nationSelectedIndex >= NationsList.Length) return null;
                else
                    if (NationsList[nationSelectedIndex].Key is Nation)
                    return (Nation)NationsList[nationSelectedIndex].Key;
                else return null;
            }
        }

        /// <summary>
        /// Name criterion under the key "Name"; the setter stores the value and then calls
        /// DidChangeValue with the same key string, so observers of "Name" are told of the change.
        /// </summary>
        [Export("Name")]
        public NSString Name
        {
            get { return _name; }
            set
            {
                _name = value;
                // The key passed here must match the Export name; a mismatch would notify
                // observers of a different key.
                DidChangeValue("Name");
            }
        }

        /// <summary>
        /// Lower age bound; like the other setters down to AbilityDiffHigh, it calls DidChangeValue
        /// with its own exported key after storing.
        /// </summary>
        [Export("AgeLow")]
        public NSNumber AgeLow
        {
            get { return _ageLow; }
            set
            {
                _ageLow = value;
                DidChangeValue("AgeLow");
            }
        }

        /// <summary>
        /// Upper age bound; it starts at 0, the same as the lower bound.
        /// </summary>
        [Export("AgeHigh")]
        public NSNumber AgeHigh
        {
            get { return _ageHigh; }
            set
            {
                _ageHigh = value;
                DidChangeValue("AgeHigh");
            }
        }

        /// <summary>
        /// Exposed as a plain bool under "Regen"; the setter notifies under the same key.
        /// </summary>
        [Export("Regen")]
        public bool Regen
        {
            get { return _regen; }
            set
            {
                _regen = value;
                DidChangeValue("Regen");
            }
        }

        /// <summary>
        /// EU national flag under "EUNational"; the stored value starts false.
        /// </summary>
        [Export("EUNational")]
        public bool EUNational
        {
            get { return _euNational; }
            set
            {
                _euNational = value;
                DidChangeValue("EUNational");
            }

        }

        /// <summary>
        /// Lower bound on international caps; starts at 0.
        /// </summary>
        [Export("IntCapsLow")]
        public NSNumber IntCapsLow
        {
            get { return _intCapsLow; }
            set
            {
                _intCapsLow = value;
                DidChangeValue("IntCapsLow");
            }
        }

        /// <summary>
        /// Upper bound on international caps; also starts at 0.
        /// </summary>
        [Export("IntCapsHigh")]
        public NSNumber IntCapsHigh
        {
            get { return _intCapsHigh; }
            set
            {
                _intCapsHigh = value;
                DidChangeValue("IntCapsHigh");
            }
        }

        /// <summary>
        /// Lower bound on international goals, paired with IntGoalsHigh below.
        /// </summary>
        [Export("IntGoalsLow")]
        public NSNumber IntGoalsLow
        {
            get { return _intGoalsLow; }
            set
            {
                _intGoalsLow = value;
                DidChangeValue("IntGoalsLow");
            }
        }

        /// <summary>
        /// Upper bound on international goals; starts at 0, and the setter notifies under
        /// "IntGoalsHigh".
        /// </summary>
        [Export("IntGoalsHigh")]
        public NSNumber IntGoalsHigh
        {
            get { return _intGoalsHigh; }
            set
            {
                _intGoalsHigh = value;
                DidChangeValue("IntGoalsHigh");
            }
        }

        /// <summary>
        /// Home reputation bounds start at 0 to 10000; both setters notify under their own keys.
        /// </summary>
        [Export("RepHomeLow")]
        public NSNumber RepHomeLow
        {
            get { return _repHomeLow; }
            set
            {
                _repHomeLow = value;
                DidChangeValue("RepHomeLow");
            }
        }

        [Export("RepHomeHigh")]
        public NSNumber RepHomeHigh
        {
            get { return _repHomeHigh; }
            set
            {
                _repHomeHigh = value;
                DidChangeValue("RepHomeHigh");
            }
        }


        /// <summary>
        /// Current reputation bounds, also 0 to 10000 by default.
        /// </summary>
        [Export("RepCurrentLow")]
        public NSNumber RepCurrentLow
        {
            get { return _repCurrentLow; }
            set
            {
                _repCurrentLow = value;
                DidChangeValue("RepCurrentLow");
            }
        }

        [Export("RepCurrentHigh")]
        public NSNumber RepCurrentHigh
        {
            get { return _repCurrentHigh; }
            set
            {
                _repCurrentHigh = value;
                DidChangeValue("RepCurrentHigh");
            }
        }

        /// <summary>
        /// World reputation bounds; the third of the three reputation pairs that share the 0 to
        /// 10000 default.
        /// </summary>
        [Export("RepWorldLow")]

        public NSNumber RepWorldLow
        {
            get { return _repWorldLow; }
            set
            {
                _repWorldLow = value;
                DidChangeValue("RepWorldLow");
            }
        }

        [Export("RepWorldHigh")]
        public NSNumber RepWorldHigh
        {
            get { return _repWorldHigh; }
            set
            {
                _repWorldHigh = value;
                DidChangeValue("RepWorldHigh");
            }
        }


        /// <summary>
        /// CA bounds start at 0 to 200.
        /// </summary>
        [Export("CALow")]

        public NSNumber CALow
        {
            get { return _caLow; }
            set
            {
                _caLow = value;
                DidChangeValue("CALow");
            }
        }

        [Export("CAHigh")]
        public NSNumber CAHigh
        {
            get { return _caHigh; }
            set
            {
                _caHigh = value;
                DidChangeValue("CAHigh");
            }
        }

        /// <summary>
        /// PA bounds share the 0 to 200 default with CA; the fields are declared in the order CA
        /// low, PA low, CA high, PA high.
        /// </summary>
        [Export("PALow")]

        public NSNumber PALow
        {
            get { return _paLow; }
            set
            {
                _paLow = value;
                DidChangeValue("PALow");
            }
        }

        [Export("PAHigh")]
        public NSNumber PAHigh
        {
            get { return _paHigh; }
            set
            {
                _paHigh = value;
                DidChangeValue("PAHigh");
            }
        }

        /// <summary>
        /// Bounds on the difference between abilities, 0 to 200 by default; the last pair whose
        /// setters call DidChangeValue.
        /// </summary>
        [Export("AbilityDiffLow")]

        public NSNumber AbilityDiffLow
        {
            get { return _abilityDiffLow; }
            set
            {
                _abilityDiffLow = value;
                DidChangeValue("AbilityDiffLow");
            }
        }

        [Export("AbilityDiffHigh")]
        public NSNumber AbilityDiffHigh
        {
            get { return _abilityDiffHigh; }
            set
            {
                _abilityDiffHigh = value;
                DidChangeValue("AbilityDiffHigh");
            }
        }



        /// <summary>
        /// Months-left bounds; from here to the end of the file the setters only store the value
        /// and make no DidChangeValue call.
        /// </summary>
        [Export("MonthsLeftLow")]

        public NSNumber MonthsLeftLow
        {
            get { return monthsLeftLow; }
            set
            {
                monthsLeftLow = value;
            }
        }

        [Export("MonthsLeftHigh")]
        public NSNumber MonthsLeftHigh
        {
            get { return monthsLeftHigh; }
            set
            {
                monthsLeftHigh = value;
            }
        }


        /// <summary>
        /// Contract expiry bounds kept as plain numbers; they start at 0 to 20 like the pairs that
        /// follow.
        /// </summary>
        [Export("ContractExpiryDateLow")]

        public NSNumber ContractExpiryDateLow
        {
            get { return contractExpiryDateLow; }
            set
            {
                contractExpiryDateLow = value;
            }
        }

        [Export("ContractExpiryDateHigh")]
        public NSNumber ContractExpiryDateHigh
        {
            get { return contractExpiryDateHigh; }
            set
            {
                contractExpiryDateHigh = value;
            }
        }


        /// <summary>
        /// Bounds on when the contract started, stored as numbers under "ContractStartedLow" and
        /// "ContractStartedHigh".
        /// </summary>
        [Export("ContractStartedLow")]
        public NSNumber ContractStartedLow
        {
            get { return contractStartedLow; }
            set
            {
                contractStartedLow = value;
            }
        }

        [Export("ContractStartedHigh")]
        public NSNumber ContractStartedHigh
        {
            get { return contractStartedHigh; }
            set
            {
                contractStartedHigh = value;
            }
        }

        /// <summary>
        /// Appearance bonus bounds; the getter returns the field directly and the setter replaces
        /// it.
        /// </summary>
        [Export("AppearanceBonusLow")]
        public NSNumber AppearanceBonusLow
        {
            get { return appearanceBonusLow; }
            set
            {
                appearanceBonusLow = value;
            }
        }


        [Export("AppearanceBonusHigh")]
        public NSNumber AppearanceBonusHigh
        {
            get { return appearanceBonusHigh; }
            set
            {
                appearanceBonusHigh = value;
            }
        }


        /// <summary>
        /// Goal bonus bounds, 0 to 20 by default.
        /// </summary>
        [Export("GoalBonusLow")]
        public NSNumber GoalBonusLow
        {
            get { return goalBonusLow; }
            set
            {
                goalBonusLow = value;
            }
        }

        [Export("GoalBonusHigh")]
        public NSNumber GoalBonusHigh
        {
            get { return goalBonusHigh; }
            set
            {
                goalBonusHigh = value;
            }
        }


        /// <summary>
        /// Clean sheet bonus bounds, 0 to 20 by default.
        /// </summary>
        [Export("CleanSheetBonusLow")]
        public NSNumber CleanSheetBonusLow
        {
            get { return cleanSheetBonusLow; }
            set
            {
                cleanSheetBonusLow = value;
            }
        }

        [Export("CleanSheetBonusHigh")]
        public NSNumber CleanSheetBonusHigh
        {
            get { return cleanSheetBonusHigh; }
            set
            {
                cleanSheetBonusHigh = value;
            }
        }




        /// <summary>
        /// The exported key is "WagesLow", not the property name, so bindings must use "WagesLow"
        /// to reach WagePerWeekLow.
        /// </summary>
        [Export("WagesLow")]
        public NSNumber WagePerWeekLow
        {
            get { return wagePerWeekLow; }
            set
            {
                wagePerWeekLow = value;
            }

        }

        /// <summary>
        /// Exported as "WagesHigh"; it starts at 0, the same as the lower wage bound.
        /// </summary>
        [Export("WagesHigh")]

        public NSNumber WagePerWeekHigh
        {
            get { return wagePerWeekHigh; }
            set
            {
                wagePerWeekHigh = value;
            }
        }


        /// <summary>
        /// Contract type as a numeric range; it is separate from the ContractStatus pick list and
        /// its selected index.
        /// </summary>
        [Export("ContractTypeLow")]
        public NSNumber ContractTypeLow
        {
            get { return contractTypeLow; }
            set
            {
                contractTypeLow = value;
            }
        }

        [Export("ContractTypeHigh")]
        public NSNumber ContractTypeHigh
        {
            get { return contractTypeHigh; }
            set
            {
                contractTypeHigh = value;
            }
        }


        /// <summary>
        /// Team status bounds under "TeamStatusLow" and "TeamStatusHigh".
        /// </summary>
        [Export("TeamStatusLow")]

        public NSNumber TeamStatusLow
        {
            get { return teamStatusLow; }
            set
            {
                teamStatusLow = value;
            }
        }

        [Export("TeamStatusHigh")]

        public NSNumber TeamStatusHigh
        {
            get { return teamStatusHigh; }

            set
            {
                teamStatusHigh = value;
            }

        }

        /// <summary>
        /// Transfer status bounds; only stored, with no checks against each other.
        /// </summary>
        [Export("TransferStatusLow")]

        public NSNumber TransferStatusLow
        {
            get { return transferStatusLow; }
            set
            {
                transferStatusLow = value;
            }
        }

        [Export("TransferStatusHigh")]

        public NSNumber TransferStatusHigh
        {
            get { return transferStatusHigh; }
            set
            {
                transferStatusHigh = value;
            }
        }


        /// <summary>
        /// Agreed price bounds, 0 to 20 by default.
        /// </summary>
        [Export("AgreedPriceLow")]
        public NSNumber AgreedPriceLow
        {
            get { return agreedPriceLow; }
            set
            {
                agreedPriceLow = value;
            }
        }


        [Export("AgreedPriceHigh")]
        public NSNumber AgreedPriceHigh
        {
            get { return agreedPriceHigh; }
            set
            {
                agreedPriceHigh = value;
            }
        }


        /// <summary>
        /// Happiness bounds; the getter and setter pass the NSNumber through unchanged.
        /// </summary>
        [Export("HappinessLow")]
        public NSNumber HappinessLow
        {
            get { return happinessLow; }
            set
            {
                happinessLow = value;
            }
        }


        [Export("HappinessHigh")]
        public NSNumber HappinessHigh
        {
            get { return happinessHigh; }
            set
            {
                happinessHigh = value;
            }
        }


        /// <summary>
        /// Bounds on the total number of unhappiness motives.
        /// </summary>
        [Export("NumberOfUnhappinessMotivesLow")]

        public NSNumber NumberOfUnhappinessMotivesLow
        {
            get { return numberOfUnhappinessMotivesLow; }
            set
            {
                numberOfUnhappinessMotivesLow = value;
            }
        }

        [Export("NumberOfUnhappinessMotivesHigh")]

        public NSNumber NumberOfUnhappinessMotivesHigh
        {
            get { return numberOfUnhappinessMotivesHigh; }
            set
            {
                numberOfUnhappinessMotivesHigh = value;
            }
        }

        /// <summary>
        /// Bounds on the number of current unhappiness motives, kept apart from the total above.
        /// </summary>
        [Export("NumberOfCurrentUnhappinessMotivesLow")]
        public NSNumber NumberOfCurrentUnhappinessMotivesLow
        {
            get { return numberOfCurrentUnhappinessMotivesLow; }
            set
            {
                numberOfCurrentUnhappinessMotivesLow = value;
            }
        }


        [Export("NumberOfCurrentUnhappinessMotivesHigh")]

        public NSNumber NumberOfCurrentUnhappinessMotivesHigh
        {
            get { return numberOfCurrentUnhappinessMotivesHigh; }
            set
            {
                numberOfCurrentUnhappinessMotivesHigh = value;
            }
        }


        /// <summary>
        /// Squad number bounds, 0 to 20 by default.
        /// </summary>
        [Export("SquadNumberLow")]

        public NSNumber SquadNumberLow
        {
            get { return squadNumberLow; }
            set
            {
                squadNumberLow = value;
            }
        }

        [Export("SquadNumberHigh")]

        public NSNumber SquadNumberHigh
        {
            get { return squadNumberHigh; }
            set
            {
                squadNumberHigh = value;
            }
        }


        /// <summary>
        /// Numeric job type range under "JobTypeLow"; the job pick list has its own index, and
        /// setting one does not update the other.
        /// </summary>
        [Export("JobTypeLow")]
        public NSNumber JobTypeLow
        {
            get { return jobTypeLow; }
            set
            {
                jobTypeLow = value;
            }

        }


        [Export("JobTypeHigh")]
        public NSNumber JobTypeHigh
        {
            get { return jobTypeHigh; }
            set
            {
                jobTypeHigh = value;
            }
        }


        /// <summary>
        /// Chairman business bounds; the fields use an underscore (chairman_business...) while the
        /// exported keys drop it.
        /// </summary>
        [Export("ChairmanBusinessLow")]
        public NSNumber ChairmanBusinessLow
        {
            get { return chairman_businessLow; }
            set
            {
                chairman_businessLow = value;
            }

        }

        [Export("ChairmanBusinessHigh")]

        public NSNumber ChairmanBusinessHigh
        {
            get { return chairman_businessHigh; }
            set
            {
                chairman_businessHigh = value;
            }
        }


        /// <summary>
        /// Chairman interference bounds, exported as "ChairmanInterferenceLow" and
        /// "ChairmanInterferenceHigh".
        /// </summary>
        [Export("ChairmanInterferenceLow")]
        public NSNumber ChairmanInterferenceLow
        {
            get { return chairman_interferenceLow; }
            set
            {
                chairman_interferenceLow = value;
            }

        }

        [Export("ChairmanInterferenceHigh")]

        public NSNumber ChairmanInterferenceHigh
        {
            get { return chairman_interferenceHigh; }
            set
            {
                chairman_interferenceHigh = value;
            }
        }


        /// <summary>
        /// Chairman patience bounds, 0 to 20 by default.
        /// </summary>
        [Export("ChairmanPatienceLow")]
        public NSNumber ChairmanPatienceLow
        {
            get { return chairman_patienceLow; }
            set
            {
                chairman_patienceLow = value;
            }

        }

        [Export("ChairmanPatienceHigh")]

        public NSNumber ChairmanPatienceHigh
        {
            get { return chairman_patienceHigh; }
            set
            {
                chairman_patienceHigh = value;
            }
        }


        /// <summary>
        /// Chairman resources bounds; the last of the four chairman pairs.
        /// </summary>
        [Export("ChairmanResourcesLow")]
        public NSNumber ChairmanResourcesLow
        {
            get { return chairman_resourcesLow; }
            set
            {
                chairman_resourcesLow = value;
            }
        }


        [Export("ChairmanResourcesHigh")]
        public NSNumber ChairmanResourcesHigh
        {
            get { return chairman_resourcesHigh; }
            set
            {
                chairman_resourcesHigh = value;
            }
        }


        /// <summary>
        /// Coaching attacking bounds; the first of ten coaching pairs, each exported as "Coaching"
        /// followed by the attribute and "Low" or "High".
        /// </summary>
        [Export("CoachingAttackingLow")]
        public NSNumber CoachingAttackingLow
        {
            get { return coachingAttackingLow; }
            set
            {
                coachingAttackingLow = value;
            }

        }

        [Export("CoachingAttackingHigh")]

        public NSNumber CoachingAttackingHigh
        {
            get { return coachingAttackingHigh; }
            set
            {
                coachingAttackingHigh = value;
            }
        }


        /// <summary>
        /// Coaching defending bounds, 0 to 20 by default.
        /// </summary>
        [Export("CoachingDefendingLow")]
        public NSNumber CoachingDefendingLow
        {
            get { return coachingDefendingLow; }
            set
            {
                coachingDefendingLow = value;
            }

        }

        [Export("CoachingDefendingHigh")]

        public NSNumber CoachingDefendingHigh
        {
            get { return coachingDefendingHigh; }
            set
            {
                coachingDefendingHigh = value;
            }
        }


        /// <summary>
        /// Coaching fitness bounds.
        /// </summary>
        [Export("CoachingFitnessLow")]
        public NSNumber CoachingFitnessLow
        {
            get { return coachingFitnessLow; }
            set
            {
                coachingFitnessLow = value;
            }

        }

        [Export("CoachingFitnessHigh")]

        public NSNumber CoachingFitnessHigh
        {
            get { return coachingFitnessHigh; }
            set
            {
                coachingFitnessHigh = value;
            }
        }


        /// <summary>
        /// Coaching goalkeepers bounds.
        /// </summary>
        [Export("CoachingGoalkeepersLow")]
        public NSNumber CoachingGoalkeepersLow
        {
            get { return coachingGoalkeepersLow; }
            set
            {
                coachingGoalkeepersLow = value;
            }

        }

        [Export("CoachingGoalkeepersHigh")]

        public NSNumber CoachingGoalkeepersHigh
        {
            get { return coachingGoalkeepersHigh; }
            set
            {
                coachingGoalkeepersHigh = value;
            }
        }


        /// <summary>
        /// Coaching mental bounds.
        /// </summary>
        [Export("CoachingMentalLow")]
        public NSNumber CoachingMentalLow
        {
            get { return coachingMentalLow; }
            set
            {
                coachingMentalLow = value;
            }

        }

        [Export("CoachingMentalHigh")]
        public NSNumber CoachingMentalHigh
        {
            get { return coachingMentalHigh; }
            set
            {
                coachingMentalHigh = value;
            }
        }



        /// <summary>
        /// Coaching player bounds.
        /// </summary>
        [Export("CoachingPlayerLow")]
        public NSNumber CoachingPlayerLow
        {
            get { return coachingPlayerLow; }
            set
            {
                coachingPlayerLow = value;
            }

        }

        [Export("CoachingPlayerHigh")]

        public NSNumber CoachingPlayerHigh
        {
            get { return coachingPlayerHigh; }
            set
            {
                coachingPlayerHigh = value;
            }
        }

        /// <summary>
        /// Coaching tactical bounds.
        /// </summary>
        [Export("CoachingTacticalLow")]
        public NSNumber CoachingTacticalLow
        {
            get { return coachingTacticalLow; }
            set
            {
                coachingTacticalLow = value;
            }

        }

        [Export("CoachingTacticalHigh")]
        public NSNumber CoachingTacticalHigh
        {
            get { return coachingTacticalHigh; }
            set
            {
                coachingTacticalHigh = value;
            }
        }



        /// <summary>
        /// Coaching technical bounds.
        /// </summary>
        [Export("CoachingTechnicalLow")]
        public NSNumber CoachingTechnicalLow
        {
            get { return coachingTechnicalLow; }
            set
            {
                coachingTechnicalLow = value;
            }

        }

        [Export("CoachingTechnicalHigh")]

        public NSNumber CoachingTechnicalHigh
        {
            get { return coachingTechnicalHigh; }
            set
            {
                coachingTechnicalHigh = value;
            }
        }




        /// <summary>
        /// Coaching man management bounds.
        /// </summary>
        [Export("CoachingManManagementLow")]
        public NSNumber CoachingManManagementLow
        {
            get { return coachingManManagementLow; }
            set
            {
                coachingManManagementLow = value;
            }

        }

        [Export("CoachingManManagementHigh")]

        public NSNumber CoachingManManagementHigh
        {
            get { return coachingManManagementHigh; }
            set
            {
                coachingManManagementHigh = value;
            }
        }




        /// <summary>
        /// Coaching bounds for working with youngsters; the last coaching pair.
        /// </summary>
        [Export("CoachingWorkingWithYoungstersLow")]
        public NSNumber CoachingWorkingWithYoungstersLow
        {
            get { return coachingWorkingWithYoungstersLow; }
            set
            {
                coachingWorkingWithYoungstersLow = value;
            }

        }

        [Export("CoachingWorkingWithYoungstersHigh")]

        public NSNumber CoachingWorkingWithYoungstersHigh
        {
            get { return coachingWorkingWithYoungstersHigh; }
            set
            {
                coachingWorkingWithYoungstersHigh = value;
            }
        }


        /// <summary>
        /// Mental adaptability bounds; the first of eight mental pairs.
        /// </summary>
        [Export("MentalAdaptabilityLow")]
        public NSNumber MentalAdaptabilityLow
        {
            get { return mentalAdaptabilityLow; }
            set
            {
                mentalAdaptabilityLow = value;
            }

        }

        [Export("MentalAdaptabilityHigh")]

        public NSNumber MentalAdaptabilityHigh
        {
            get { return mentalAdaptabilityHigh; }
            set
            {
                mentalAdaptabilityHigh = value;
            }
        }


        /// <summary>
        /// The exported key capitalises "Determination" while the backing field is spelled
        /// mentaldetermination...; only the exported key matters to bindings.
        /// </summary>
        [Export("MentalDeterminationLow")]
        public NSNumber MentalDeterminationLow
        {
            get { return mentaldeterminationLow; }
            set
            {
                mentaldeterminationLow = value;
            }
        }


        [Export("MentalDeterminationHigh")]
        public NSNumber MentalDeterminationHigh
        {
            get { return mentaldeterminationHigh; }
            set
            {
                mentaldeterminationHigh = value;
            }
        }


        /// <summary>
        /// Bounds on judging player ability.
        /// </summary>
        [Export("MentalJudgingPlayerAbilityLow")]
        public NSNumber MentalJudgingPlayerAbilityLow
        {
            get { return mentaljudgingPlayerAbilityLow; }
            set
            {
                mentaljudgingPlayerAbilityLow = value;
            }
        }


        [Export("MentalJudgingPlayerAbilityHigh")]
        public NSNumber MentalJudgingPlayerAbilityHigh
        {
            get { return mentaljudgingPlayerAbilityHigh; }
            set
            {
                mentaljudgingPlayerAbilityHigh = value;
            }
        }


        /// <summary>
        /// Bounds on judging player potential, kept separate from judging ability above.
        /// </summary>
        [Export("MentalJudgingPlayerPotentialLow")]
        public NSNumber MentalJudgingPlayerPotentialLow
        {
            get { return mentaljudgingPlayerPotentialLow; }
            set
            {
                mentaljudgingPlayerPotentialLow = value;
            }
        }


        [Export("MentalJudgingPlayerPotentialHigh")]
        public NSNumber MentalJudgingPlayerPotentialHigh
        {
            get { return mentaljudgingPlayerPotentialHigh; }
            set
            {
                mentaljudgingPlayerPotentialHigh = value;
            }
        }


        /// <summary>
        /// Level of discipline bounds.
        /// </summary>
        [Export("MentalLevelOfDisciplineLow")]

        public NSNumber MentalLevelOfDisciplineLow
        {
            get { return mentallevelOfDisciplineLow; }
            set
            {
                mentallevelOfDisciplineLow = value;
            }
        }

        [Export("MentalLevelOfDisciplineHigh")]
        public NSNumber MentalLevelOfDisciplineHigh
        {
            get { return mentallevelOfDisciplineHigh; }
            set
            {
                mentallevelOfDisciplineHigh = value;
            }
        }

        /// <summary>
        /// Motivating bounds.
        /// </summary>
        [Export("MentalMotivatingLow")]
        public NSNumber MentalMotivatingLow
        {
            get { return mentalmotivatingLow; }
            set
            {
                mentalmotivatingLow = value;
            }
        }


        [Export("MentalMotivatingHigh")]
        public NSNumber MentalMotivatingHigh
        {
            get { return mentalmotivatingHigh; }
            set
            {
                mentalmotivatingHigh = value;
            }
        }


        /// <summary>
        /// Physiotherapy bounds, grouped with the mental pairs by field name.
        /// </summary>
        [Export("MentalPhysiotherapyLow")]
        public NSNumber MentalPhysiotherapyLow
        {
            get { return mentalphysiotherapyLow; }
            set
            {
                mentalphysiotherapyLow = value;
            }
        }


        [Export("MentalPhysiotherapyHigh")]
        public NSNumber MentalPhysiotherapyHigh
        {
            get { return mentalphysiotherapyHigh; }
            set
            {
                mentalphysiotherapyHigh = value;
            }
        }


        /// <summary>
        /// Tactical knowledge bounds; the last mental pair.
        /// </summary>
        [Export("MentalTacticalKnowledgeLow")]
        public NSNumber MentalTacticalKnowledgeLow
        {
            get { return mentaltacticalKnowledgeLow; }
            set
            {
                mentaltacticalKnowledgeLow = value;
            }
        }


        [Export("MentalTacticalKnowledgeHigh")]
        public NSNumber MentalTacticalKnowledgeHigh
        {
            get { return mentaltacticalKnowledgeHigh; }
            set
            {
                mentaltacticalKnowledgeHigh = value;
            }
        }


        /// <summary>
        /// Personality adaptability bounds; backed by personality_adaptability..., not by the
        /// mental adaptability fields.
        /// </summary>
        [Export("PersonalityAdaptabilityLow")]
        public NSNumber PersonalityAdaptabilityLow
        {
            get { return personality_adaptabilityLow; }
            set
            {
                personality_adaptabilityLow = value;
            }

        }

        [Export("PersonalityAdaptabilityHigh")]

        public NSNumber PersonalityAdaptabilityHigh
        {
            get { return personality_adaptabilityHigh; }
            set
            {
                personality_adaptabilityHigh = value;
            }
        }


        /// <summary>
        /// Ambition bounds.
        /// </summary>
        [Export("PersonalityAmbitionLow")]
        public NSNumber PersonalityAmbitionLow
        {
            get { return personality_ambitionLow; }
            set
            {
                personality_ambitionLow = value;
            }
        }


        [Export("PersonalityAmbitionHigh")]
        public NSNumber PersonalityAmbitionHigh
        {
            get { return personality_ambitionHigh; }
            set
            {
                personality_ambitionHigh = value;
            }
        }


        /// <summary>
        /// Loyalty bounds.
        /// </summary>
        [Export("PersonalityLoyaltyLow")]
        public NSNumber PersonalityLoyaltyLow
        {
            get { return personality_loyaltyLow; }
            set
            {
                personality_loyaltyLow = value;
            }
        }


        [Export("PersonalityLoyaltyHigh")]
        public NSNumber PersonalityLoyaltyHigh
        {
            get { return personality_loyaltyHigh; }
            set
            {
                personality_loyaltyHigh = value;
            }
        }


        /// <summary>
        /// Pressure bounds.
        /// </summary>
        [Export("PersonalityPressureLow")]
        public NSNumber PersonalityPressureLow
        {
            get { return personality_pressureLow; }
            set
            {
                personality_pressureLow = value;
            }

        }

        [Export("PersonalityPressureHigh")]

        public NSNumber PersonalityPressureHigh
        {
            get { return personality_pressureHigh; }
            set
            {
                personality_pressureHigh = value;
            }

        }


        /// <summary>
        /// Professionalism bounds.
        /// </summary>
        [Export("PersonalityProfessionalLow")]
        public NSNumber PersonalityProfessionalLow
        {
            get { return personality_professionalLow; }
            set
            {
                personality_professionalLow = value;
            }

        }

        [Export("PersonalityProfessionalHigh")]

        public NSNumber PersonalityProfessionalHigh
        {
            get { return personality_professionalHigh; }
            set
            {
                personality_professionalHigh = value;
            }
        }


        /// <summary>
        /// Sportsmanship bounds.
        /// </summary>
        [Export("PersonalitySportsmanshipLow")]
        public NSNumber PersonalitySportsmanshipLow
        {
            get { return personality_sportsmanshipLow; }
            set
            {
                personality_sportsmanshipLow = value;
            }

        }

        [Export("PersonalitySportsmanshipHigh")]

        public NSNumber PersonalitySportsmanshipHigh
        {
            get { return personality_sportsmanshipHigh; }
            set
            {
                personality_sportsmanshipHigh = value;
            }
        }


        /// <summary>
        /// Temperament bounds.
        /// </summary>
        [Export("PersonalityTemperamentLow")]
        public NSNumber PersonalityTemperamentLow
        {
            get { return personality_temperamentLow; }
            set
            {
                personality_temperamentLow = value;
            }

        }

        [Export("PersonalityTemperamentHigh")]

        public NSNumber PersonalityTemperamentHigh
        {
            get { return personality_temperamentHigh; }
            set
            {
                personality_temperamentHigh = value;
            }

        }


        /// <summary>
        /// Controversy bounds; the last personality pair.
        /// </summary>
        [Export("PersonalityControversyLow")]
        public NSNumber PersonalityControversyLow
        {
            get { return personality_controversyLow; }
            set
            {
                personality_controversyLow = value;
            }

        }

        [Export("PersonalityControversyHigh")]

        public NSNumber PersonalityControversyHigh
        {
            get { return personality_controversyHigh; }
            set
            {
                personality_controversyHigh = value;
            }
        }


        /// <summary>
        /// Non-tactical bounds for buying players; the first of four non-tactical pairs.
        /// </summary>
        [Export("NonTacticalBuyingPlayersLow")]
        public NSNumber NonTacticalBuyingPlayersLow
        {
            get { return nonTacticalbuyingPlayersLow; }
            set
            {
                nonTacticalbuyingPlayersLow = value;
            }
        }


        [Export("NonTacticalBuyingPlayersHigh")]
        public NSNumber NonTacticalBuyingPlayersHigh
        {
            get { return nonTacticalbuyingPlayersHigh; }
            set
            {
                nonTacticalbuyingPlayersHigh = value;
            }
        }


        /// <summary>
        /// Hardness of training bounds.
        /// </summary>
        [Export("NonTacticalHardnessOfTrainingLow")]
        public NSNumber NonTacticalHardnessOfTrainingLow
        {
            get { return nonTacticalhardnessOfTrainingLow; }
            set
            {
                nonTacticalhardnessOfTrainingLow = value;
            }
        }


        [Export("NonTacticalHardnessOfTrainingHigh")]
        public NSNumber NonTacticalHardnessOfTrainingHigh
        {
            get { return nonTacticalhardnessOfTrainingHigh; }
            set
            {
                nonTacticalhardnessOfTrainingHigh = value;
            }
        }


        /// <summary>
        /// Mind games bounds.
        /// </summary>
        [Export("NonTacticalMindGamesLow")]
        public NSNumber NonTacticalMindGamesLow
        {
            get { return nonTacticalmindGamesLow; }
            set
            {
                nonTacticalmindGamesLow = value;
            }
        }


        [Export("NonTacticalMindGamesHigh")]
        public NSNumber NonTacticalMindGamesHigh
        {
            get { return nonTacticalmindGamesHigh; }
            set
            {
                nonTacticalmindGamesHigh = value;
            }
        }


        /// <summary>
        /// Squad rotation bounds.
        /// </summary>
        [Export("NonTacticalSquadRotationLow")]
        public NSNumber NonTacticalSquadRotationLow
        {
            get { return nonTacticalsquadRotationLow; }
            set
            {
                nonTacticalsquadRotationLow = value;
            }

        }

        [Export("NonTacticalSquadRotationHigh")]

        public NSNumber NonTacticalSquadRotationHigh
        {
            get { return nonTacticalsquadRotationHigh; }
            set
            {
                nonTacticalsquadRotationHigh = value;
            }
        }


        /// <summary>
        /// Assistant manager role rating bounds; the first of seven role pairs backed by roles_...
        /// fields.
        /// </summary>
        [Export("RolesAssistantManagerLow")]
        public NSNumber RolesAssistantManagerLow
        {
            get { return roles_assistantManagerLow; }
            set
            {
                roles_assistantManagerLow = value;
            }

        }

        [Export("RolesAssistantManagerHigh")]

        public NSNumber RolesAssistantManagerHigh
        {
            get { return roles_assistantManagerHigh; }
            set
            {
                roles_assistantManagerHigh = value;
            }
        }


        /// <summary>
        /// Coach role rating bounds.
        /// </summary>
        [Export("RolesCoachLow")]
        public NSNumber RolesCoachLow
        {
            get { return roles_coachLow; }
            set
            {
                roles_coachLow = value;
            }

        }

        [Export("RolesCoachHigh")]

        public NSNumber RolesCoachHigh
        {
            get { return roles_coachHigh; }
            set
            {
                roles_coachHigh = value;
            }
        }


        /// <summary>
        /// Fitness coach role rating bounds.
        /// </summary>
        [Export("RolesFitnessCoachLow")]
        public NSNumber RolesFitnessCoachLow
        {
            get { return roles_fitnessCoachLow; }
            set
            {
                roles_fitnessCoachLow = value;
            }

        }

        [Export("RolesFitnessCoachHigh")]

        public NSNumber RolesFitnessCoachHigh
        {
            get { return roles_fitnessCoachHigh; }
            set
            {
                roles_fitnessCoachHigh = value;
            }
        }


        /// <summary>
        /// Goalkeeping coach role rating bounds.
        /// </summary>
        [Export("RolesGoalkeepingCoachLow")]
        public NSNumber RolesGoalkeepingCoachLow
        {
            get { return roles_goalkeepingCoachLow; }
            set
            {
                roles_goalkeepingCoachLow = value;
            }

        }

        [Export("RolesGoalkeepingCoachHigh")]

        public NSNumber RolesGoalkeepingCoachHigh
        {
            get { return roles_goalkeepingCoachHigh; }
            set
            {
                roles_goalkeepingCoachHigh = value;
            }
        }


        /// <summary>
        /// Manager role rating bounds.
        /// </summary>
        [Export("RolesManagerLow")]
        public NSNumber RolesManagerLow
        {
            get { return roles_managerLow; }
            set
            {
                roles_managerLow = value;
            }

        }

        [Export("RolesManagerHigh")]

        public NSNumber RolesManagerHigh
        {
            get { return roles_managerHigh; }
            set
            {
                roles_managerHigh = value;
            }
        }



        /// <summary>
        /// Physio role rating bounds.
        /// </summary>
        [Export("RolesPhysioLow")]
        public NSNumber RolesPhysioLow
        {
            get { return roles_physioLow; }
            set
            {
                roles_physioLow = value;
            }

        }

        [Export("RolesPhysioHigh")]

        public NSNumber RolesPhysioHigh
        {
            get { return roles_physioHigh; }
            set
            {
                roles_physioHigh = value;
            }
        }


        /// <summary>
        /// Scout role rating bounds; the last role pair.
        /// </summary>
        [Export("RolesScoutLow")]
        public NSNumber RolesScoutLow
        {
            get { return roles_scoutLow; }
            set
            {
                roles_scoutLow = value;
            }
        }

        [Export("RolesScoutHigh")]
        public NSNumber RolesScoutHigh
        {
            get { return roles_scoutHigh; }
            set
            {
                roles_scoutHigh = value;
            }
        }


        /// <summary>
        /// Tactical attacking bounds; the first of fourteen tactical pairs.
        /// </summary>
        [Export("TacticalAttackingLow")]
        public NSNumber TacticalAttackingLow
        {
            get { return tacticalattackingLow; }
            set
            {
                tacticalattackingLow = value;
            }

        }

        [Export("TacticalAttackingHigh")]

        public NSNumber TacticalAttackingHigh
        {
            get { return tacticalattackingHigh; }
            set
            {
                tacticalattackingHigh = value;
            }
        }


        /// <summary>
        /// Tactical depth bounds.
        /// </summary>
        [Export("TacticalDepthLow")]
        public NSNumber TacticalDepthLow
        {
            get { return tacticaldepthLow; }
            set
            {
                tacticaldepthLow = value;
            }

        }

        [Export("TacticalDepthHigh")]
        public NSNumber TacticalDepthHigh
        {
            get { return tacticaldepthHigh; }
            set
            {
                tacticaldepthHigh = value;
            }
        }


        /// <summary>
        /// Directness bounds.
        /// </summary>
        [Export("TacticalDirectnessLow")]
        public NSNumber TacticalDirectnessLow
        {
            get { return tacticaldirectnessLow; }
            set
            {
                tacticaldirectnessLow = value;
            }

        }

        [Export("TacticalDirectnessHigh")]
        public NSNumber TacticalDirectnessHigh
        {
            get { return tacticaldirectnessHigh; }
            set
            {
                tacticaldirectnessHigh = value;
            }
        }


        /// <summary>
        /// Flamboyancy bounds.
        /// </summary>
        [Export("TacticalFlamboyancyLow")]
        public NSNumber TacticalFlamboyancyLow
        {
            get { return tacticalflamboyancyLow; }
            set
            {
                tacticalflamboyancyLow = value;
            }

        }

        [Export("TacticalFlamboyancyHigh")]

        public NSNumber TacticalFlamboyancyHigh
        {
            get { return tacticalflamboyancyHigh; }
            set
            {
                tacticalflamboyancyHigh = value;
            }
        }


        /// <summary>
        /// Flexibility bounds.
        /// </summary>
        [Export("TacticalFlexibilityLow")]
        public NSNumber TacticalFlexibilityLow
        {
            get { return tacticalflexibilityLow; }
            set
            {
                tacticalflexibilityLow = value;
            }

        }

        [Export("TacticalFlexibilityHigh")]

        public NSNumber TacticalFlexibilityHigh
        {
            get { return tacticalflexibilityHigh; }
            set
            {
                tacticalflexibilityHigh = value;
            }
        }


        /// <summary>
        /// Free roles bounds.
        /// </summary>
        [Export("TacticalFreeRolesLow")]
        public NSNumber TacticalFreeRolesLow
        {
            get { return tacticalfreeRolesLow; }
            set
            {
                tacticalfreeRolesLow = value;
            }

        }

        [Export("TacticalFreeRolesHigh")]

        public NSNumber TacticalFreeRolesHigh
        {
            get { return tacticalfreeRolesHigh; }
            set
            {
                tacticalfreeRolesHigh = value;
            }
        }


        /// <summary>
        /// Marking bounds.
        /// </summary>
        [Export("TacticalMarkingLow")]
        public NSNumber TacticalMarkingLow
        {
            get { return tacticalmarkingLow; }
            set
            {
                tacticalmarkingLow = value;
            }

        }


        [Export("TacticalMarkingHigh")]
        public NSNumber TacticalMarkingHigh
        {
            get { return tacticalmarkingHigh; }
            set
            {
                tacticalmarkingHigh = value;
            }
        }


        /// <summary>
        /// Offside bounds; the key spells it "OffSide".
        /// </summary>
        [Export("TacticalOffSideLow")]
        public NSNumber TacticalOffSideLow
        {
            get { return tacticaloffSideLow; }
            set
            {
                tacticaloffSideLow = value;
            }

        }

        [Export("TacticalOffSideHigh")]
        public NSNumber TacticalOffSideHigh
        {
            get { return tacticaloffSideHigh; }
            set
            {
                tacticaloffSideHigh = value;
            }
        }


        /// <summary>
        /// Pressing bounds.
        /// </summary>
        [Export("TacticalPressingLow")]
        public NSNumber TacticalPressingLow
        {
            get { return tacticalpressingLow; }
            set
            {
                tacticalpressingLow = value;
            }

        }

        [Export("TacticalPressingHigh")]
        public NSNumber TacticalPressingHigh
        {
            get { return tacticalpressingHigh; }
            set
            {
                tacticalpressingHigh = value;
            }
        }

        /// <summary>
        /// Sitting back bounds.
        /// </summary>
        [Export("TacticalSittingBackLow")]
        public NSNumber TacticalSittingBackLow
        {
            get { return tacticalsittingBackLow; }
            set
            {
                tacticalsittingBackLow = value;
            }

        }

        [Export("TacticalSittingBackHigh")]
        public NSNumber TacticalSittingBackHigh
        {
            get { return tacticalsittingBackHigh; }
            set
            {
                tacticalsittingBackHigh = value;
            }
        }


        /// <summary>
        /// Tempo bounds.
        /// </summary>
        [Export("TacticalTempoLow")]
        public NSNumber TacticalTempoLow
        {
            get { return tacticaltempoLow; }
            set
            {
                tacticaltempoLow = value;
            }

        }

        [Export("TacticalTempoHigh")]

        public NSNumber TacticalTempoHigh
        {
            get { return tacticaltempoHigh; }
            set
            {
                tacticaltempoHigh = value;
            }
        }


        /// <summary>
        /// Use of playmaker bounds.
        /// </summary>
        [Export("TacticalUseOfPlaymakerLow")]
        public NSNumber TacticalUseOfPlaymakerLow
        {
            get { return tacticaluseOfPlaymakerLow; }
            set
            {
                tacticaluseOfPlaymakerLow = value;
            }
        }


        [Export("TacticalUseOfPlaymakerHigh")]
        public NSNumber TacticalUseOfPlaymakerHigh
        {
            get { return tacticaluseOfPlaymakerHigh; }
            set
            {
                tacticaluseOfPlaymakerHigh = value;
            }
        }


        /// <summary>
        /// Use of substitutions bounds.
        /// </summary>
        [Export("TacticalUseOfSubstitutionsLow")]
        public NSNumber TacticalUseOfSubstitutionsLow
        {
            get { return tacticaluseOfSubstitutionsLow; }
            set
            {
                tacticaluseOfSubstitutionsLow = value;
            }
        }


        [Export("TacticalUseOfSubstitutionsHigh")]
        public NSNumber TacticalUseOfSubstitutionsHigh
        {
            get { return tacticaluseOfSubstitutionsHigh; }
            set
            {
                tacticaluseOfSubstitutionsHigh = value;
            }
        }


        /// <summary>
        /// Width bounds; the last tactical pair.
        /// </summary>
        [Export("TacticalWidthLow")]
        public NSNumber TacticalWidthLow
        {
            get { return tacticalwidthLow; }
            set
            {
                tacticalwidthLow = value;
            }

        }

        [Export("TacticalWidthHigh")]

        public NSNumber TacticalWidthHigh
        {
            get { return tacticalwidthHigh; }
            set
            {
                tacticalwidthHigh = value;
            }
        }

        /// <summary>
        /// Getter-only key returning 20 on every read through NSNumber's implicit conversion from
        /// int; with no setter, bindings can read it but not change it.
        /// </summary>
        [Export("Stars_MaximumValue")]

        public NSNumber Stars_MaximumValue
        {
            get { return 20; }
        }

        /// <summary>
        /// Getter-only key returning 0 on every read; the pair gives bound controls a fixed range
        /// of 0 to 20.
        /// </summary>
        [Export("Stars_MinimumValue")]
        public NSNumber Stars_MinimumValue
        {
            get { return 0; }
        }

        /// <summary>
        /// Star strength bounds; the backing fields are declared near the end of the class, and
        /// their initializers still run before the constructor body, so these properties read 0 and
        /// 7 from the start.
        /// </summary>
        [Export("Stars_StrengthLow")]
        public NSNumber Stars_StrengthLow
        {
            get { return stars_StrengthLow; }
            set
            {
                stars_StrengthLow = value;
            }
        }
        [Export("Stars_StrengthHigh")]
        public NSNumber Stars_StrengthHigh
        {
            get { return stars_StrengthHigh; }
            set
            {
                stars_StrengthHigh = value;
            }
        }

        /// <summary>
        /// Star aerobic bounds, 0 to 7 by default.
        /// </summary>
        [Export("Stars_AerobicLow")]
        public NSNumber Stars_AerobicLow
        {
            get { return stars_AerobicLow; }
            set
            {
                stars_AerobicLow = value;
            }

        }

        [Export("Stars_AerobicHigh")]

        public NSNumber Stars_AerobicHigh
        {
            get { return stars_AerobicHigh; }
            set
            {
                stars_AerobicHigh = value;
            }
        }

        /// <summary>
        /// Star goalkeeping bounds.
        /// </summary>
        [Export("Stars_GoalkeepingLow")]
        public NSNumber Stars_GoalkeepingLow
        {
            get { return stars_GoalkeepingLow; }
            set
            {
                stars_GoalkeepingLow = value;
            }

        }

        [Export("Stars_GoalkeepingHigh")]

        public NSNumber Stars_GoalkeepingHigh
        {
            get { return stars_GoalkeepingHigh; }
            set
            {
                stars_GoalkeepingHigh = value;
            }
        }

        /// <summary>
        /// Star tactics bounds.
        /// </summary>
        [Export("Stars_TacticsLow")]
        public NSNumber Stars_TacticsLow
        {
            get { return stars_TacticsLow; }
            set
            {
                stars_TacticsLow = value;
            }

        }

        [Export("Stars_TacticsHigh")]
        public NSNumber Stars_TacticsHigh
        {
            get { return stars_TacticsHigh; }
            set
            {
                stars_TacticsHigh = value;
            }
        }

        /// <summary>
        /// Star ball control bounds.
        /// </summary>
        [Export("Stars_BallControlLow")]
        public NSNumber Stars_BallControlLow
        {
            get { return stars_BallControlLow; }
            set
            {
                stars_BallControlLow = value;
            }
        }

        [Export("Stars_BallControlHigh")]
        public NSNumber Stars_BallControlHigh
        {
            get { return stars_BallControlHigh; }
            set
            {
                stars_BallControlHigh = value;
            }
        }

        /// <summary>
        /// Star defending bounds.
        /// </summary>
        [Export("Stars_DefendingLow")]
        public NSNumber Stars_DefendingLow
        {
            get { return stars_DefendingLow; }
            set
            {
                stars_DefendingLow = value;
            }

        }

        [Export("Stars_DefendingHigh")]

        public NSNumber Stars_DefendingHigh
        {
            get { return stars_DefendingHigh; }
            set
            {
                stars_DefendingHigh = value;
            }
        }

        /// <summary>
        /// Star attacking bounds.
        /// </summary>
        [Export("Stars_AttackingLow")]

        public NSNumber Stars_AttackingLow
        {
            get { return stars_AttackingLow; }
            set
            {
                stars_AttackingLow = value;
            }
        }

        [Export("Stars_AttackingHigh")]
        public NSNumber Stars_AttackingHigh
        {
            get { return stars_AttackingHigh; }
            set
            {
                stars_AttackingHigh = value;
            }
        }

        /// <summary>
        /// Star shooting bounds.
        /// </summary>
        [Export("Stars_ShootingLow")]

        public NSNumber Stars_ShootingLow
        {
            get { return stars_ShootingLow; }
            set
            {
                stars_ShootingLow = value;
            }
        }

        [Export("Stars_ShootingHigh")]
        public NSNumber Stars_ShootingHigh
        {
            get { return stars_ShootingHigh; }
            set
            {
                stars_ShootingHigh = value;
            }
        }

        /// <summary>
        /// Star set pieces bounds; the last star pair.
        /// </summary>
        [Export("Stars_SetPiecesLow")]

        public NSNumber Stars_SetPiecesLow
        {
            get { return stars_SetPiecesLow; }
            set
            {
                stars_SetPiecesLow = value;
            }
        }

        [Export("Stars_SetPiecesHigh")]
        public NSNumber Stars_SetPiecesHigh
        {
            get { return stars_SetPiecesHigh; }
            set
            {
                stars_SetPiecesHigh = value;
            }
        }


        /// <summary>
        /// Backing fields for the nine star pairs; each starts at 0 to 7, inside the fixed 0 to 20
        /// given by Stars_MinimumValue and Stars_MaximumValue.
        /// </summary>
        NSNumber stars_StrengthLow = 0;
        NSNumber stars_StrengthHigh = 7;

        NSNumber stars_AerobicLow = 0;
        NSNumber stars_AerobicHigh = 7;

        NSNumber stars_GoalkeepingLow = 0;
        NSNumber stars_GoalkeepingHigh = 7;

        NSNumber stars_TacticsLow = 0;
        NSNumber stars_TacticsHigh = 7;

        NSNumber stars_BallControlLow = 0;
        NSNumber stars_BallControlHigh = 7;

        NSNumber stars_DefendingLow = 0;
        NSNumber stars_DefendingHigh = 7;

        NSNumber stars_AttackingLow = 0;
        NSNumber stars_AttackingHigh = 7;

        NSNumber stars_ShootingLow = 0;
        NSNumber stars_ShootingHigh = 7;

        NSNumber stars_SetPiecesLow = 0;
        NSNumber stars_SetPiecesHigh = 7;



        /// <summary>
        /// The class declares no outlets, so the body is empty and calling it has no effect.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
        }
    }
}
