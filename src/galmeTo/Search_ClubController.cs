/*
 * Holds the criteria of a club search form as key-value-coding properties that Cocoa bindings read
 * and write. These are a name, a low and a high NSNumber bound for each numeric club attribute,
 * and three pick lists with their selected indexes. The constructor makes the controller its own
 * Content and builds a nation list from DataLoader.Nations, sorted and led by a blank entry. It
 * also builds fixed club-status and SugarDaddy lists whose labels come from the main window's
 * string lookup. Most setters post DidChangeValue so bound views refresh, and the internal
 * selected-item getters turn indexes into values, with fallbacks for missing lists, out-of-range
 * indexes or unexpected keys.
 */
using System;

using System.Linq;
using ZalsaTia.GameObjects;
using MonoMac.AppKit;
using MonoMac.Foundation;
using ZalsaTia;
using System.Collections.Generic;
namespace galmeTo
{

	/// <summary>
	/// Register exposes the class to the Objective-C runtime under this name, so a nib can create
	/// it through the IntPtr constructor below.
	/// </summary>
	[Register ("Search_ClubController")]
    public class Search_ClubController : NSObjectController
    {

        /// <summary>
        /// Starts as an empty NSString rather than null, so a bound text field shows an empty
        /// value.
        /// </summary>
        private NSString name = new NSString(string.Empty);

		/// <summary>
		/// Each attribute has a Low and a High bound kept as NSNumber, so bindings can pass values
		/// straight through; these starting values are what the form shows before any edit, and
		/// each new controller starts from them again.
		/// </summary>
		private NSNumber ageAverageLow = 0;
		private NSNumber ageAverageHigh = 0;

		private NSNumber reputationLow = -1;
		private NSNumber reputationHigh = 10000;

		private NSNumber coporateFacilitiesLow = -1;
		private NSNumber coporateFacilitiesHigh = 20;

		private NSNumber trainingFacilitiesLow = -1;
		private NSNumber trainingFacilitiesHigh = 20;

		private NSNumber youthFacilitiesLow = -1;
		private NSNumber youthFacilitiesHigh = 20;

		private NSNumber youthAcademyLow = -1;
		private NSNumber youthAcademyHigh = 20;

		private NSNumber youthRecruitmentLow = -1;
		private NSNumber youthRecruitmentHigh = 20;

		private NSNumber moraleLow = -1;
		private NSNumber moraleHigh = 20;

		private NSNumber averageAttendanceLow = 0;
		private NSNumber averageAttendanceHigh = 0;

		private NSNumber minimumAttendanceLow = 0;
		private NSNumber minimumAttendanceHigh = 0;

		private NSNumber maximumAttendanceLow = 0;
		private NSNumber maximumAttendanceHigh = 0;

		private NSNumber capacityLow = 0;
		private NSNumber capacityHigh = 0;

		private NSNumber balanceLow = 0;
		private NSNumber balanceHigh = 0;

		private NSNumber seasonTransferBudgetLow = 0;
		private NSNumber seasonTransferBudgetHigh = 0;

		private NSNumber remainingTransferBudgetLow = 0;
		private NSNumber remainingTransferBudgetHigh = 0;

		private NSNumber wageBudgetLow = 0;
		private NSNumber wageBudgetHigh = 0;

		/// <summary>
		/// These arrays are built once, in order (nations, status, SugarDaddy), in the constructor;
		/// if it throws partway, the later ones stay null, and the selected-item getters return
		/// their fallback values.
		/// </summary>
		private ComboObjectValue[] SugarDaddyNS = null;
		private ComboObjectValue[] ClubStatusNS = null;
		private ComboObjectValue[] NationsNS = null;

		/// <summary>
		/// Index 0 is the first entry of each list: the blank nation, the blank-labelled status and
		/// the first SugarDaddy entry.
		/// </summary>
		private int sugarDaddyItems_SelectedIndex = 0;
		private int clubStatusItems_SelectedIndex = 0;
		private int nation_SelectedIndex = 0;



        public Search_ClubController (IntPtr handle) : base (handle)
        {
			// Any exception while building the lists is logged and swallowed, so the controller is
			// still created, with any list not yet assigned left null.
			try
			{
            	// Makes the controller its own content object, so bindings made through it resolve
            	// against the exported properties of this class.
            	Content = this;
				

				List<ComboObjectValue>lst;
				List<Nation>nLst = null;
				// Presizes the list from the count when nations are loaded; otherwise the list
				// stays empty and only the blank entry is built below.
				if(DataLoader.Nations != null)
					nLst = new List<Nation>(DataLoader.Nations.Count);
				else
					nLst = new List<Nation>();
				if(DataLoader.Nations != null)
				{
					foreach(Nation n in DataLoader.Nations)
						nLst.Add(n);
					// Sorts with Nation's default comparison, so the on-screen order follows
					// however Nation compares itself.
					nLst.Sort();
				}

				// One extra slot keeps index 0 for a blank entry with a null key, so sorted nation
				// i lands at i + 1; with 3 nations the array has length 4 and the second sorted
				// nation sits at index 2.
				NationsNS = new ComboObjectValue[nLst.Count + 1];
				NationsNS[0] = new ComboObjectValue(null,string.Empty);

				for(int i = 0;i < nLst.Count;i++)
				{
					var nation = nLst[i];
					NationsNS[i + 1] = new ComboObjectValue(nation,nation.Name);
				}

				// Starting on the blank entry makes SelectedNation return null until the user
				// picks a nation.
				nation_SelectedIndex = 0;


				lst = new List<ComboObjectValue>();
				// The blank first entry carries Professional as its key, so
				// ClubStatusItems_SelectedItem gives Professional for both index 0 and index 1;
				// only the index tells them apart.
				lst.Add(new ComboObjectValue(ZalsaTia.GameObjects.ClubStatus.Professional,string.Empty));
				lst.Add(new ComboObjectValue(ZalsaTia.GameObjects.ClubStatus.Professional,AppWindows.mainFrm.getString("XmlLanguageProvider_25")));
				lst.Add(new ComboObjectValue(ZalsaTia.GameObjects.ClubStatus.SemiProfessional,AppWindows.mainFrm.getString("XmlLanguageProvider_26")));
				lst.Add(new ComboObjectValue(ZalsaTia.GameObjects.ClubStatus.Amateur,AppWindows.mainFrm.getString("XmlLanguageProvider_27")));
				ClubStatusNS = lst.ToArray();

				// ToArray has already copied the items, so clearing and reusing lst leaves
				// ClubStatusNS unchanged.
				lst.Clear();

				// Keys are boxed Byte values 0 to 3, which SugarDaddyItems_SelectedItem unboxes
				// with a Byte cast; a key boxed as any other type would fail that cast.
				lst.Add(new ComboObjectValue((Byte)0,"125323867675: Ignoruj"));
				lst.Add(new ComboObjectValue((Byte)1,AppWindows.mainFrm.getString("XmlLanguageProvider_36")));
				lst.Add(new ComboObjectValue((Byte)2,AppWindows.mainFrm.getString("XmlLanguageProvider_48")));
				lst.Add(new ComboObjectValue((Byte)3,AppWindows.mainFrm.getString("XmlLanguageProvider_53")));

				SugarDaddyNS = lst.ToArray();
			}
			catch(Exception er)
			{
				ErrorLogger.createErrorLog(er);
			}
        }

		#region properties


		/// <summary>
		/// Read-only to bindings; the array is fixed after construction.
		/// </summary>
		[Export("NationsList")]
		public ComboObjectValue[] NationsList
		{
			get{ 
				return NationsNS;
			}

		}

		/// <summary>
		/// The setter only stores the index and posts no change notification.
		/// </summary>
		[Export("Nation_SelectedIndex")]
		public int Nation_SelectedIndex
		{
			get{
				return nation_SelectedIndex;
			}
			set{
				nation_SelectedIndex = value;
			}
		}

		/// <summary>
		/// Returns null when the list is missing, the index is past the end, or the entry is the
		/// blank one, whose null key fails the Nation type test.
		/// </summary>
		internal Nation SelectedNation
		{
			get
			{
				if(NationsList == null || nation_SelectedIndex >= NationsList.Length)
					return null;
				if(NationsList[nation_SelectedIndex].Key is Nation)
					return (Nation)NationsList[nation_SelectedIndex].Key;
				return null;
			}
		}

		/// <summary>
		/// Stores the bound text as given, with no change notification.
		/// </summary>
		[Export("Name")]
		public NSString Name 
		{ 
			get{
				return name;
			}
			set{
				name = value;
			}
		}




		[Export("ClubStatusItems")]
		public ComboObjectValue[] ClubStatusItems
		{
			get{ 
				return ClubStatusNS;
			}

		}

		/// <summary>
		/// Falls back to Amateur when the list is missing, the index is past the end, or the key is
		/// not a ClubStatus; for example index 2 gives SemiProfessional, index 0 gives Professional
		/// and index 9 gives Amateur.
		/// </summary>
		internal ClubStatus ClubStatusItems_SelectedItem
		{
			get
			{
				if(ClubStatusItems == null || clubStatusItems_SelectedIndex >= ClubStatusItems.Length)
					return ClubStatus.Amateur;
				if(ClubStatusItems[clubStatusItems_SelectedIndex].Key is ClubStatus)
					return (ClubStatus)ClubStatusItems[clubStatusItems_SelectedIndex].Key;
				return ClubStatus.Amateur;
			}
		}

		/// <summary>
		/// Stores the index, then posts DidChangeValue under the exported key so observers of the
		/// binding re-read it.
		/// </summary>
		[Export("ClubStatusItems_SelectedIndex")]
		public int ClubStatusItems_SelectedIndex
		{
			get{
				return clubStatusItems_SelectedIndex;
			}
			set{
				clubStatusItems_SelectedIndex = value;
				DidChangeValue("ClubStatusItems_SelectedIndex");
			}
		}

	

		/// <summary>
		/// Each bound pair follows this pattern: store the value, then post DidChangeValue with a
		/// key string that must match the Export name, or observers are not told of the change.
		/// </summary>
		[Export("AgeAverageLow")]
		public NSNumber AgeAverageLow
		{
			get
			{
				return ageAverageLow;
			}
			set
			{
				ageAverageLow = value;
				DidChangeValue("AgeAverageLow");
			}
		}

		[Export("AgeAverageHigh")]
		public NSNumber AgeAverageHigh
		{
			get
			{
				return ageAverageHigh;
			}
			set
			{
				ageAverageHigh = value;
				DidChangeValue("AgeAverageHigh");
			}
		}

		/// <summary>
		/// This pair starts at -1 and 10000, not 0 and 0 like the age pair.
		/// </summary>
		[Export("ReputationLow")]
		public NSNumber ReputationLow
		{
			get
			{
				return reputationLow;
			}
			set
			{
				reputationLow = value;
				DidChangeValue("ReputationLow");
			}
		}

		[Export("ReputationHigh")]
		public NSNumber ReputationHigh
		{
			get
			{
				return reputationHigh;
			}
			set
			{
				reputationHigh = value;
				DidChangeValue("ReputationHigh");
			}
		}

		/// <summary>
		/// The facility, youth, and morale pairs that follow all start at -1 and 20.
		/// </summary>
		[Export("CoporateFacilitiesLow")]
		public NSNumber CoporateFacilitiesLow
		{
			get
			{
				return coporateFacilitiesLow;
			}
			set
			{
				coporateFacilitiesLow = value;
				DidChangeValue("CoporateFacilitiesLow");
			}
		}

		[Export("CoporateFacilitiesHigh")]
		public NSNumber CoporateFacilitiesHigh
		{
			get
			{
				return coporateFacilitiesHigh;
			}
			set
			{
				coporateFacilitiesHigh = value;
				DidChangeValue("CoporateFacilitiesHigh");
			}
		}

		[Export("TrainingFacilitiesLow")]
		public NSNumber TrainingFacilitiesLow
		{
			get
			{
				return trainingFacilitiesLow;
			}
			set
			{
				trainingFacilitiesLow = value;
				DidChangeValue("TrainingFacilitiesLow");
			}
		}

		[Export("TrainingFacilitiesHigh")]
		public NSNumber TrainingFacilitiesHigh
		{
			get
			{
				return trainingFacilitiesHigh;
			}
			set
			{
				trainingFacilitiesHigh = value;
				DidChangeValue("TrainingFacilitiesHigh");
			}
		}

		[Export("YouthFacilitiesLow")]
		public NSNumber YouthFacilitiesLow
		{
			get
			{
				return youthFacilitiesLow;
			}
			set
			{
				youthFacilitiesLow = value;
				DidChangeValue("YouthFacilitiesLow");
			}
		}

		[Export("YouthFacilitiesHigh")]
		public NSNumber YouthFacilitiesHigh
		{
			get
			{
				return youthFacilitiesHigh;
			}
			set
			{
				youthFacilitiesHigh = value;
				DidChangeValue("YouthFacilitiesHigh");
			}
		}

		[Export("YouthAcademyLow")]
		public NSNumber YouthAcademyLow
		{
			get
			{
				return youthAcademyLow;
			}
			set
			{
				youthAcademyLow = value;
				DidChangeValue("YouthAcademyLow");
			}
		}

		[Export("YouthAcademyHigh")]
		public NSNumber YouthAcademyHigh
		{
			get
			{
				return youthAcademyHigh;
			}
			set
			{
				youthAcademyHigh = value;
				DidChangeValue("YouthAcademyHigh");
			}
		}

		[Export("YouthRecruitmentLow")]
		public NSNumber YouthRecruitmentLow
		{
			get
			{
				return youthRecruitmentLow;
			}
			set
			{
				youthRecruitmentLow = value;
				DidChangeValue("YouthRecruitmentLow");
			}
		}

		[Export("YouthRecruitmentHigh")]
		public NSNumber YouthRecruitmentHigh
		{
			get
			{
				return youthRecruitmentHigh;
			}
			set
			{
				youthRecruitmentHigh = value;
				DidChangeValue("YouthRecruitmentHigh");
			}
		}

		[Export("MoraleLow")]
		public NSNumber MoraleLow
		{
			get
			{
				return moraleLow;
			}
			set
			{
				moraleLow = value;
				DidChangeValue("MoraleLow");
			}
		}

		[Export("MoraleHigh")]
		public NSNumber MoraleHigh
		{
			get
			{
				return moraleHigh;
			}
			set
			{
				moraleHigh = value;
				DidChangeValue("MoraleHigh");
			}
		}

		/// <summary>
		/// The three attendance pairs that follow start with both bounds at 0.
		/// </summary>
		[Export("AverageAttendanceLow")]
		public NSNumber AverageAttendanceLow
		{
			get
			{
				return averageAttendanceLow;
			}
			set
			{
				averageAttendanceLow = value;
				DidChangeValue("AverageAttendanceLow");
			}
		}

		[Export("AverageAttendanceHigh")]
		public NSNumber AverageAttendanceHigh
		{
			get
			{
				return averageAttendanceHigh;
			}
			set
			{
				averageAttendanceHigh = value;
				DidChangeValue("AverageAttendanceHigh");
			}
		}

		[Export("MinimumAttendanceLow")]
		public NSNumber MinimumAttendanceLow
		{
			get
			{
				return minimumAttendanceLow;
			}
			set
			{
				minimumAttendanceLow = value;
				DidChangeValue("MinimumAttendanceLow");
			}
		}

		[Export("MinimumAttendanceHigh")]
		public NSNumber MinimumAttendanceHigh
		{
			get
			{
				return minimumAttendanceHigh;
			}
			set
			{
				minimumAttendanceHigh = value;
				DidChangeValue("MinimumAttendanceHigh");
			}
		}

		[Export("MaximumAttendanceLow")]
		public NSNumber MaximumAttendanceLow
		{
			get
			{
				return maximumAttendanceLow;
			}
			set
			{
				maximumAttendanceLow = value;
				DidChangeValue("MaximumAttendanceLow");
			}
		}

		[Export("MaximumAttendanceHigh")]
		public NSNumber MaximumAttendanceHigh
		{
			get
			{
				return maximumAttendanceHigh;
			}
			set
			{
				maximumAttendanceHigh = value;
				DidChangeValue("MaximumAttendanceHigh");
			}
		}

		/// <summary>
		/// Capacity bounds start at 0 and 0, like the attendance pairs.
		/// </summary>
		[Export("CapacityLow")]
		public NSNumber CapacityLow
		{
			get
			{
				return capacityLow;
			}
			set
			{
				capacityLow = value;
				DidChangeValue("CapacityLow");
			}
		}

		[Export("CapacityHigh")]
		public NSNumber CapacityHigh
		{
			get
			{
				return capacityHigh;
			}
			set
			{
				capacityHigh = value;
				DidChangeValue("CapacityHigh");
			}
		}




		/// <summary>
		/// Read-only to bindings; the array is built in the constructor and is null if construction
		/// failed before it.
		/// </summary>
		[Export("SugarDaddyItems")]
		public ComboObjectValue[] SugarDaddyItems
		{
			get{ 
				return SugarDaddyNS;
			}

		}

		/// <summary>
		/// Returns 0 when the list is missing or the index is past the end, and the catch also
		/// turns any exception into 0, such as a negative index or a key not boxed as Byte; index 3
		/// gives 3 and index 7 gives 0.
		/// </summary>
		internal byte SugarDaddyItems_SelectedItem
		{
			get
			{
				try
				{
					if(SugarDaddyItems == null || sugarDaddyItems_SelectedIndex >= SugarDaddyItems.Length)
						return 0;
					return (Byte) SugarDaddyItems[sugarDaddyItems_SelectedIndex].Key;
				}
				catch
				{
					return 0;
				}
			}
		}

		/// <summary>
		/// Stores the index and posts DidChangeValue so the bound popup and its observers stay in
		/// step.
		/// </summary>
		[Export("SugarDaddyItems_SelectedIndex")]
		public int SugarDaddyItems_SelectedIndex
		{
			get{
				return sugarDaddyItems_SelectedIndex;
			}
			set{
				sugarDaddyItems_SelectedIndex = value;
				DidChangeValue("SugarDaddyItems_SelectedIndex");
			}
		}

	

		/// <summary>
		/// The balance and budget pairs from here on all start with both bounds at 0.
		/// </summary>
		[Export("BalanceLow")]
		public NSNumber BalanceLow
		{
			get
			{
				return balanceLow;
			}
			set
			{
				balanceLow = value;
				DidChangeValue("BalanceLow");
			}
		}

		[Export("BalanceHigh")]
		public NSNumber BalanceHigh
		{
			get
			{
				return balanceHigh;
			}
			set
			{
				balanceHigh = value;
				DidChangeValue("BalanceHigh");
			}
		}

		[Export("SeasonTransferBudgetLow")]
		public NSNumber SeasonTransferBudgetLow
		{
			get
			{
				return seasonTransferBudgetLow;
			}
			set
			{
				seasonTransferBudgetLow = value;
				DidChangeValue("SeasonTransferBudgetLow");
			}
		}

		[Export("SeasonTransferBudgetHigh")]
		public NSNumber SeasonTransferBudgetHigh
		{
			get
			{
				return seasonTransferBudgetHigh;
			}
			set
			{
				seasonTransferBudgetHigh = value;
				DidChangeValue("SeasonTransferBudgetHigh");
			}
		}

		[Export("RemainingTransferBudgetLow")]
		public NSNumber RemainingTransferBudgetLow
		{
			get
			{
				return remainingTransferBudgetLow;
			}
			set
			{
				remainingTransferBudgetLow = value;
				DidChangeValue("RemainingTransferBudgetLow");
			}
		}

		[Export("RemainingTransferBudgetHigh")]
		public NSNumber RemainingTransferBudgetHigh
		{
			get
			{
				return remainingTransferBudgetHigh;
			}
			set
			{
				remainingTransferBudgetHigh = value;
				DidChangeValue("RemainingTransferBudgetHigh");
			}
		}

		/// <summary>
		/// Same store-then-notify pattern as the other bounds.
		/// </summary>
		[Export("WageBudgetLow")]
		public NSNumber WageBudgetLow
		{
			get
			{
				return wageBudgetLow;
			}
			set
			{
				wageBudgetLow = value;
				DidChangeValue("WageBudgetLow");
			}
		}

		[Export("WageBudgetHigh")]
		public NSNumber WageBudgetHigh
		{
			get
			{
				return wageBudgetHigh;
			}
			set
			{
				wageBudgetHigh = value;
				DidChangeValue("WageBudgetHigh");
			}
		}
		#endregion

		/// <summary>
		/// Has an empty body; the class declares no outlets to release.
		/// </summary>
		void ReleaseDesignerOutlets ()
		{
		}

    }
}
