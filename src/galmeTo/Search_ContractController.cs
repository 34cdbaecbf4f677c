/*
 * Backs a contract search panel through Cocoa bindings, with the controller serving as its own
 * content object. The constructor builds localized option lists for five pickers: contract status,
 * contract type, team status, transfer status and job. Exported properties expose those lists,
 * their selected indexes, the value, asking price and wage ranges, and the release-clause toggles
 * and bounds. The team-name search field autocompletes through three handlers that share two
 * flags. A text change asks the field editor to complete, a handled editing command suppresses the
 * next completion, and the completion filter returns prefix matches sorted alphabetically.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AppWindows;
using FMRTE_MacOS;
using MonoMac.AppKit;
using MonoMac.Foundation;
using MonoMac.ObjCRuntime;

using ZalsaTia;
using ZalsaTia.GameObjects;
using ZalsaTia.Helpers;

namespace galmeTo {
    /// <summary>
    /// Register makes the class known to the Objective-C runtime under this name, so a nib can
    /// instantiate it and bind to its exported keys.
    /// </summary>
    [Register("Search_ContractController")]
    public class Search_ContractController : NSObjectController {
        /// <summary>
        /// Backing field for TeamName; only that property's setter posts a key-value change
        /// notification.
        /// </summary>
        private NSString _teamName;

        /// <summary>
        /// Option arrays handed to the pickers; each one starts with an empty entry, so the default
        /// selected index of 0 points at the blank choice.
        /// </summary>
        private NSArray ContractStatusNS = null;
        private NSArray ContractTypesNS = null;
        private int contractTypes_SelectedIndex = 0;
        private int contractStatus_SelectedIndex = 0;
        /// <summary>
        /// Team-status and job options are key/label pairs, so a selected index can be turned back
        /// into an enum key as well as shown as text.
        /// </summary>
        private ComboObjectValue[] TeamStatusNS = null;
        private ComboObjectValue[] ContractJobNS = null;
        private NSArray TransferStatusNS = null;
        private int contractJob_SelectedIndex = 0;
        private int teamStatus_SelectedIndex = 0;
        private int transferStatus_SelectedIndex = 0;
        /// <summary>
        /// Range bounds start at zero through the implicit int-to-NSNumber conversion, so bindings
        /// never read a null number before the user types.
        /// </summary>
        private NSNumber valueLow = 0;
        private NSNumber valueHigh = 0;
        private NSNumber askValueLow = 0;
        private NSNumber askValueHigh = 0;
        private NSNumber wagesLow = 0;
        private NSNumber wagesHigh = 0;

        /// <summary>
        /// Set while the field editor runs completion, so a text change raised by the completion
        /// itself does not start another completion.
        /// </summary>
        private Boolean completePosting = false;
        /// <summary>
        /// Set after an editing command has run in the search field, so the text change that
        /// command causes skips autocompletion once.
        /// </summary>
        private Boolean commandHandling = false;

        /// <summary>
        /// Release-fee bounds come in low/high pairs, while the three wage-change filters below
        /// keep only a low bound.
        /// </summary>
        private NSNumber minimumReleaseFeeLow = 0;
        private NSNumber minimumReleaseFeeHigh = 0;
        private NSNumber nonPromotionReleaseLow = 0;
        private NSNumber nonPromotionReleaseHigh = 0;
        private NSNumber relegationReleaseLow = 0;
        private NSNumber relegationReleaseHigh = 0;
        private NSNumber promotionWageRiseLow = 0;
        private NSNumber relegationWageDropLow = 0;
        private NSNumber yearlyWageRiseLow = 0;

        /// <summary>
        /// Checkbox states that switch the matching release-clause and wage-change bounds on or
        /// off.
        /// </summary>
        private bool minimumReleaseFee = false;
        private bool nonPromotionRelease = false;
        private bool relegationRelease = false;
        private bool promotionWageRise = false;
        private bool relegationWageDrop = false;
        private bool yearlyWageRise = false;


        /// <summary>
        /// The IntPtr constructor is the one the runtime calls when it creates this object from a
        /// nib, so all option lists are built here before any binding reads them.
        /// </summary>
        public Search_ContractController(IntPtr handle) : base(handle) {
            try {
                // Making the controller its own content lets bindings that go through the
                // controller's content reach this object's exported properties.
                Content = this;

                // One list is reused for each string picker; Clear between uses keeps one picker's
                // entries out of the next.
                var strList = new List<String>();

                strList.Add(string.Empty);
                strList.Add(mainFrm.getString(usDict.Active));
                strList.Add(mainFrm.getString(usDict.Incoming));
                strList.Add(mainFrm.getString(usDict.Players_available_on_Free_Transfer));
                strList.Add(mainFrm.getString(usDict.Players_available_on_Give_me_offers));

                this.ContractStatusNS = NSArray.FromStrings(strList.ToArray());

                strList.Clear();
                strList.Add(string.Empty);
                strList.Add(mainFrm.getString(usDict.Trialist));
                strList.Add(mainFrm.getString(usDict.Signed_Professional));
                strList.Add(mainFrm.getString(usDict.Signed_Youth_Player));
                this.ContractTypesNS = NSArray.FromStrings(strList.ToArray());

                // The blank entry is keyed TeamStatus.Null, so ContractTeamStatus_SelectedItem
                // yields Null when index 0 is selected.
                List<ComboObjectValue> comboObjList = new List<ComboObjectValue>();
                comboObjList.Add(new ComboObjectValue(TeamStatus.Null, string.Empty));
                comboObjList.Add(new ComboObjectValue(TeamStatus.Indispensable, mainFrm.getString(usDict.Indispensable)));
                comboObjList.Add(new ComboObjectValue(TeamStatus.FirstTeam, mainFrm.getString(usDict.First_Team_Player)));
                comboObjList.Add(new ComboObjectValue(TeamStatus.SquadRotation, mainFrm.getString(usDict.Squad_Player)));
                comboObjList.Add(new ComboObjectValue(TeamStatus.Backup, mainFrm.getString(usDict.Backup_Player)));
                comboObjList.Add(new ComboObjectValue(TeamStatus.HotProspect, mainFrm.getString(usDict.Young_Prospect)));
                comboObjList.Add(new ComboObjectValue(TeamStatus.DecentYoung, mainFrm.getString(usDict.Young_Decent)));
                comboObjList.Add(new ComboObjectValue(TeamStatus.NotNeeded, mainFrm.getString(usDict.Not_Needed)));
                this.TeamStatusNS = comboObjList.ToArray();

                strList.Clear();
                strList.Add(string.Empty);
                strList.Add(mainFrm.getString(usDict.Players_on_transfer_list));
                strList.Add(mainFrm.getString(usDict.Players_not_on_transfer_list));
                this.TransferStatusNS = NSArray.FromStrings(strList.ToArray());

                comboObjList.Clear();
                comboObjList.Add(new ComboObjectValue(JobType.AstManager, string.Empty));
                comboObjList.Add(new ComboObjectValue(JobType.AstManager, mainFrm.getString(usDict.Assistant_Manager)));
                comboObjList.Add(new ComboObjectValue(JobType.Chairman, mainFrm.getString(usDict.Chairman)));
                comboObjList.Add(new ComboObjectValue(JobType.Coach, mainFrm.getString(usDict.Coach)));
                comboObjList.Add(new ComboObjectValue(JobType.Director, mainFrm.getString(usDict.Director)));
                comboObjList.Add(new ComboObjectValue(JobType.DirectorOfFootball, mainFrm.getString(usDict.Director_of_Football)));
                comboObjList.Add(new ComboObjectValue(JobType.FirstTeamCoach, mainFrm.getString(usDict.First_Team_Coach)));
                comboObjList.Add(new ComboObjectValue(JobType.FitnessCoach, mainFrm.getString(usDict.First_Team_Fitness_Coach)));
                comboObjList.Add(new ComboObjectValue(JobType.Free, mainFrm.getString(usDict.Unemployed)));
                comboObjList.Add(new ComboObjectValue(JobType.GeneralManager, mainFrm.getString(usDict.General_Manager)));
                comboObjList.Add(new ComboObjectValue(JobType.GKCoach, mainFrm.getString(usDict.Goal_Keeping_Coach)));
                comboObjList.Add(new ComboObjectValue(JobType.Manager, mainFrm.getString(usDict.Manager)));
                comboObjList.Add(new ComboObjectValue(JobType.ManagingDirector, mainFrm.getString(usDict.Managing_Director)));
                comboObjList.Add(new ComboObjectValue(JobType.Physio, mainFrm.getString(usDict.Physio)));
                comboObjList.Add(new ComboObjectValue(JobType.Scout, mainFrm.getString(usDict.Scout)));
                comboObjList.Add(new ComboObjectValue(JobType.YouthCoach, mainFrm.getString(usDict.Youth_Coach)));
                this.ContractJobNS = comboObjList.ToArray();


            } catch (Exception exceptionMessage) {
                // A failure while building the lists is logged and swallowed; any list not yet
                // assigned stays null and its exported getter then returns null.
                ErrorLogger.createErrorLog(exceptionMessage);

            }
        }

        /// <summary>
        /// Returns a fixed pound sign, whatever the user's locale.
        /// </summary>
        [Export("CurrencySymbol")]
        public string CurrencySymbol {
            get {
                return "£";
            }
        }

        /// <summary>
        /// Unlike the other properties, assigning TeamName from code calls DidChangeValue, so views
        /// bound to "TeamName" are told the value changed.
        /// </summary>
        [Export("TeamName")]
        public NSString TeamName {
            get {
                return _teamName;
            }
            set {
                _teamName = value;
                DidChangeValue("TeamName");
            }
        }

        /// <summary>
        /// These range properties use plain setters: bound controls write into them, but
        /// assignments made from C# post no change notification to the views.
        /// </summary>
        [Export("ValueLow")]
        public NSNumber ValueLow {
            get {
                return this.valueLow;
            }
            set {
                this.valueLow = value;
            }
        }

        [Export("ValueHigh")]
        public NSNumber ValueHigh {
            get {
                return this.valueHigh;
            }
            set {
                this.valueHigh = value;
            }
        }

        [Export("AskValueLow")]
        public NSNumber AskValueLow {
            get {
                return this.askValueLow;
            }
            set {
                this.askValueLow = value;
            }
        }
        [Export("AskValueHigh")]
        public NSNumber AskValueHigh {
            get {
                return this.askValueHigh;
            }
            set {
                this.askValueHigh = value;
            }
        }
        [Export("WagesLow")]
        public NSNumber WagesLow {
            get {
                return this.wagesLow;
            }
            set {
                this.wagesLow = value;
            }
        }
        [Export("WagesHigh")]
        public NSNumber WagesHigh {
            get {
                return this.wagesHigh;
            }
            set {
                this.wagesHigh = value;
            }
        }

        /// <summary>
        /// Read-only list; the chosen entry is tracked only as an index in
        /// ContractTypes_SelectedIndex.
        /// </summary>
        [Export("ContractTypes")]
        public NSArray ContractTypes {
            get {
                return this.ContractTypesNS;
            }
        }

        [Export("ContractTypes_SelectedIndex")]
        public int ContractTypes_SelectedIndex {
            get {
                return contractTypes_SelectedIndex;
            }
            set {
                contractTypes_SelectedIndex = value;
            }
        }

        [Export("ContractStatus")]
        public NSArray ContractStatus {
            get {
                return this.ContractStatusNS;
            }
        }

        [Export("ContractStatus_SelectedIndex")]
        public int ContractStatus_SelectedIndex {
            get {
                return contractStatus_SelectedIndex;
            }
            set {
                contractStatus_SelectedIndex = value;
            }
        }
        /// <summary>
        /// Not exported, so only C# callers use it. It checks only that the index is below the list
        /// length. Index 2 returns TeamStatus.FirstTeam, index 0 returns Null from the blank entry,
        /// and a null list or an index of 8 or more also returns Null. A negative index would
        /// throw.
        /// </summary>
        public TeamStatus ContractTeamStatus_SelectedItem {
            get {
                if (this.ContractTeamStatus != null && this.ContractTeamStatus.Length > this.TeamStatus_SelectedIndex) {
                    ComboObjectValue item = this.ContractTeamStatus[this.TeamStatus_SelectedIndex];
                    return (TeamStatus)item.Key;
                }
                return TeamStatus.Null;
            }
        }

        /// <summary>
        /// Exposed as a C# array of key/label pairs rather than an NSArray of strings like the
        /// other pickers.
        /// </summary>
        [Export("ContractJob")]
        public ComboObjectValue[] ContractJob {
            get {
                return this.ContractJobNS;
            }
        }

        [Export("ContractJob_SelectedIndex")]
        public int ContractJob_SelectedIndex {
            get {
                return contractJob_SelectedIndex;
            }
            set {
                contractJob_SelectedIndex = value;
            }
        }

        /// <summary>
        /// The exported key is "TeamStatus" while the C# name is ContractTeamStatus, so nib
        /// bindings must use "TeamStatus".
        /// </summary>
        [Export("TeamStatus")]
        public ComboObjectValue[] ContractTeamStatus {
            get {
                return this.TeamStatusNS;
            }
        }

        /// <summary>
        /// Read by ContractTeamStatus_SelectedItem to pick the entry whose key is returned.
        /// </summary>
        [Export("TeamStatus_SelectedIndex")]
        public int TeamStatus_SelectedIndex {
            get {
                return teamStatus_SelectedIndex;
            }
            set {
                teamStatus_SelectedIndex = value;
            }
        }

        [Export("TransferStatus")]
        public NSArray TransferStatus {
            get {
                return this.TransferStatusNS;
            }
        }

        [Export("TransferStatus_SelectedIndex")]
        public int TransferStatus_SelectedIndex {
            get {
                return transferStatus_SelectedIndex;
            }
            set {
                transferStatus_SelectedIndex = value;
            }
        }

        #region Filter view with user defined team

        /// <summary>
        /// Toggle properties store the checkbox state only; the matching Low/High bounds keep their
        /// values whatever the toggle shows.
        /// </summary>
        [Export("MinimumReleaseFee")]
        public bool MinimumReleaseFee {
            get {
                return minimumReleaseFee;
            }
            set {
                minimumReleaseFee = value;
            }
        }
        [Export("NonPromotionRelease")]
        public bool NonPromotionRelease {
            get {
                return nonPromotionRelease;
            }
            set {
                nonPromotionRelease = value;
            }
        }
        [Export("RelegationRelease")]
        public bool RelegationRelease {
            get {
                return relegationRelease;
            }
            set {
                relegationRelease = value;
            }
        }
        [Export("PromotionWageRise")]
        public bool PromotionWageRise {
            get {
                return promotionWageRise;
            }
            set {
                promotionWageRise = value;
            }
        }
        [Export("RelegationWageDrop")]
        public bool RelegationWageDrop {
            get {
                return relegationWageDrop;
            }
            set {
                relegationWageDrop = value;
            }
        }
        [Export("YearlyWageRise")]
        public bool YearlyWageRise {
            get {
                return yearlyWageRise;
            }
            set {
                yearlyWageRise = value;
            }
        }

        /// <summary>
        /// Release-fee and wage-change bounds bound to the filter fields; none of them is checked
        /// against its partner, so low can exceed high.
        /// </summary>
        [Export("MinimumReleaseFeeLow")]
        public NSNumber MinimumReleaseFeeLow {
            get {
                return this.minimumReleaseFeeLow;
            }
            set {
                this.minimumReleaseFeeLow = value;
            }
        }
        [Export("MinimumReleaseFeeHigh")]
        public NSNumber MinimumReleaseFeeHigh {
            get {
                return this.minimumReleaseFeeHigh;
            }
            set {
                this.minimumReleaseFeeHigh = value;
            }
        }

        [Export("NonPromotionReleaseLow")]
        public NSNumber NonPromotionReleaseLow {
            get {
                return this.nonPromotionReleaseLow;
            }
            set {
                this.nonPromotionReleaseLow = value;
            }
        }
        [Export("NonPromotionReleaseHigh")]
        public NSNumber NonPromotionReleaseHigh {
            get {
                return this.nonPromotionReleaseHigh;
            }
            set {
                this.nonPromotionReleaseHigh = value;
            }
        }

        [Export("RelegationReleaseLow")]
        public NSNumber RelegationReleaseLow {
            get {
                return this.relegationReleaseLow;
            }
            set {
                this.relegationReleaseLow = value;
            }
        }
        [Export("RelegationReleaseHigh")]
        public NSNumber RelegationReleaseHigh {
            get {
                return this.relegationReleaseHigh;
            }
            set {
                this.relegationReleaseHigh = value;
            }
        }
        [Export("PromotionWageRiseLow")]
        public NSNumber PromotionWageRiseLow {
            get {
                return this.promotionWageRiseLow;
            }
            set {
                this.promotionWageRiseLow = value;
            }
        }
        [Export("RelegationWageDropLow")]
        public NSNumber RelegationWageDropLow {
            get {
                return this.relegationWageDropLow;
            }
            set {
                this.relegationWageDropLow = value;
            }
        }
        [Export("YearlyWageRiseLow")]
        public NSNumber YearlyWageRiseLow {
            get {
                return this.yearlyWageRiseLow;
            }
            set {
                this.yearlyWageRiseLow = value;
            }
        }

        #endregion

        #region Outlets
        /// <summary>
        /// Search field connected from the nib; it is null until the nib is loaded and is disposed
        /// in ReleaseDesignerOutlets.
        /// </summary>
        [Outlet]
        NSSearchField txtTeam {
            get;
            set;
        }
        #endregion


        /// <summary>
        /// Adds nothing beyond the base call; outlets such as txtTeam are connected by the time
        /// this runs.
        /// </summary>
        public override void AwakeFromNib() {
            base.AwakeFromNib();
        }

        /// <summary>
        /// The NSFieldEditor entry in the notification's user info is the shared text view editing
        /// the field. Completion runs only when no completion is already in progress and no command
        /// was just handled. commandHandling is cleared on every call, so a command suppresses
        /// exactly one completion.
        /// </summary>
        public void handleTextDidChange(NSNotification obj) {
            var txtView = (NSTextView)obj.UserInfo.ObjectForKey((NSString)"NSFieldEditor");

            MessageBox.Show("handleTextDidChange");

            if (!completePosting) {

                if (!commandHandling) {
                    // The flag stays set across Complete because completion can change the text
                    // and raise this handler again; the nested call then skips Complete.
                    completePosting = true;
                    txtView.Complete(null);
                    completePosting = false;
                }
            }

            if (commandHandling == true) {
                commandHandling = false;
            }
        }

        /// <summary>
        /// Runs the editing command on the text view itself when the view can handle it, and
        /// records that in commandHandling. A true result reports the command as handled, while
        /// false leaves it to the caller.
        /// </summary>
        private Boolean handleCommandSelectors(NSControl control, NSTextView textView, Selector commandSelector) {
            MessageBox.Show("handleCommandSelectors");

            Boolean retval = false;

            if (textView.RespondsToSelector(commandSelector)) {
                commandHandling = true;
                textView.PerformSelector(commandSelector, null, -1);
                retval = true;
            }

            return retval;
        }

        /// <summary>
        /// Builds completions from the text view's whole current value, not from the words or
        /// charRange it is given. Matching is a case-insensitive prefix test against a fixed list,
        /// sorted alphabetically. For example, "ch" yields only Chelsea, while "e" yields England.
        /// An empty string returns an empty array.
        /// </summary>
        private string[] handleFilterCompletions(NSControl control, NSTextView textView, string[] words, NSRange charRange, NSNumber index) {
            MessageBox.Show("handleFilterCompletions");

            string partialString = textView.Value;

            List<String> completions = new List<string>();

            var clubs = new List<Club>();
            DataLoader.Clubs = clubs;


            var proposedCompletion = new List<String>();
            proposedCompletion.Add("Arsenal");
            proposedCompletion.Add("Barcelona");
            proposedCompletion.Add("Chelsea");
            proposedCompletion.Add("Denmark");
            proposedCompletion.Add("England");


            // An empty partial string skips filtering, so no completions are offered until the
            // user has typed at least one character.
            if (partialString.Length > 0 && DataLoader.Clubs != null) {
                completions = proposedCompletion.Where(c => c.StartsWith(partialString, StringComparison.OrdinalIgnoreCase)).OrderBy(c => c).ToList();

            }



            return completions.ToArray();
        }

        #region [Auto generated code]
        /// <summary>
        /// Disposes the outlet and sets it to null, so a second call finds txtTeam null and does
        /// nothing.
        /// </summary>
        void ReleaseDesignerOutlets() {
            if (this.txtTeam != null) {
                this.txtTeam.Dispose();
                this.txtTeam = null;
            }
        }
        #endregion
    }
}
