/*
 * Holds the criteria of a general player search for a Cocoa window: low/high ranges for age,
 * international caps and goals, three reputations, ability and ratings, plus a name, several
 * yes/no flags and chosen entries from nation, division and position lists. The constructor builds
 * those lists once from the loaded game data, each with a blank first entry. It also makes the
 * controller its own content, so bindings reach its exported properties by key. Most setters store
 * the value and then signal a change for that key. Typed properties such as SelectedNation,
 * SelectedDivision and the two rating items turn stored indexes back into game objects.
 */
using ZalsaTia.GameObjects;
using AppWindows;
using MonoMac.AppKit;
using MonoMac.Foundation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace galmeTo
{
	/// <summary>
	/// The Register name is how the Objective-C runtime finds this class, for example when a nib
	/// instantiates it through the handle constructor below.
	/// </summary>
	[Register("Search_PlayerGeneralController")]
	public class Search_PlayerGeneralController : NSObjectController
	{
		/// <summary>
		/// Filter bounds are kept as NSNumber so bindings can pass them through unchanged. The
		/// starting ranges are 0–0 for age, caps and goals, 0–10000 for each reputation, and 0–200
		/// for current ability, potential ability and their difference.
		/// </summary>
		private NSString _name;
		private NSNumber _ageLow = 0;
		private NSNumber _ageHigh = 0;
		private NSNumber _intCapsLow = 0;
		private NSNumber _intCapsHigh = 0;
		private NSNumber _intGoalsLow = 0;
		private NSNumber _intGoalsHigh = 0;
		private NSNumber _repHomeLow = 0;
		private NSNumber _repHomeHigh = 10000;
		private NSNumber _repCurrentLow = 0;
		private NSNumber _repCurrentHigh = 10000;
		private NSNumber _repWorldLow = 0;
		private NSNumber _repWorldHigh = 10000;
		private NSNumber _caLow = 0;
		private NSNumber _paLow = 0;
		private NSNumber _caHigh = 200;
		private NSNumber _paHigh = 200;
		private NSNumber _abilityDiffLow = 0;
		private NSNumber _abilityDiffHigh = 200;
		/// <summary>
		/// Each flag starts false until the view sets it.
		/// </summary>
		private bool _inculdeOtherNationalities = false;
		private bool _regen = false;
		private bool _euNational = false;
		private bool _wonderkid = false;

		/// <summary>
		/// Position choices shared by both rating pickers; the two index fields select into it, and
		/// each rating range starts at 0–100.
		/// </summary>
		private ComboObjectValue[] RatingsListNS = null;
		int currentRating_SelectedIndex = 0;
		int potentialRating_SelectedIndex = 0;
		NSNumber currentRatingLow = 0;
		NSNumber currentRatingHigh = 100;
		NSNumber potentialRatingLow = 0;
		NSNumber potentialRatingHigh = 100;

		/// <summary>
		/// Sorted nations behind a blank entry at index 0, which is what a selected index of 0
		/// points at.
		/// </summary>
		private ComboObjectValue[] NationsNS = null;
		int nationSelectedIndex = 0;

		private ComboObjectValue[] DivisionsNS = null;
		int division_SelectedIndex = 0;
		
		/// <summary>
		/// Builds the nation, division and rating lists from the loaded data; a missing nation or
		/// league collection just gives a list holding only the blank entry.
		/// </summary>
		public Search_PlayerGeneralController (IntPtr handle) : base (handle)
		{
			try
			{
				// Setting the content to the controller itself lets bindings through the object
				// controller resolve keys against this class's exported properties.
				this.Content = this;
				
				//Nations
				List<Nation> nationsList = null;
				// Sizing the list from the source count avoids regrowth while copying.
				if(DataLoader.Nations != null)
				{
					nationsList = new List<Nation>(DataLoader.Nations.Count);
				}
				else
				{
					nationsList = new List<Nation>();
				}
		
				//Leagues
				List<League> leaguesList = null;
				if(DataLoader.Leagues != null)
				{
					leaguesList = new List<League>(DataLoader.Leagues.Count);
				}
				else
				{
					leaguesList = new List<League>();
				}
	
				if(DataLoader.Nations != null)
				{
					foreach (Nation nat in DataLoader.Nations)
					{
						nationsList.Add(nat);
					}
		
					// The list is ordered with Nation's default comparison, so the combo order
					// follows however Nation compares itself.
					nationsList.Sort();
				}

				// One extra slot for the blank entry shifts every nation up by one: with three
				// sorted nations the array has length 4, index 0 is blank and the nations sit at 1
				// to 3.
				NationsNS = new ComboObjectValue[nationsList.Count + 1];
				// A null key here makes SelectedNation return null for the blank choice.
				NationsNS[0] = new ComboObjectValue(null, string.Empty);

				for (int i = 0; i < nationsList.Count; i++)
				{
					Nation n = nationsList[i];
					NationsNS[i + 1] = new ComboObjectValue(n, n.Name);
				}

				nationSelectedIndex = 0;

				if(DataLoader.Leagues != null)
				{
					foreach (League n in DataLoader.Leagues)
					{
						leaguesList.Add(n);
					}
				
					leaguesList.Sort();
				}
				
				// Same layout as the nations: blank at index 0, sorted leagues from index 1.
				DivisionsNS = new ComboObjectValue[leaguesList.Count + 1];
				DivisionsNS[0] = new ComboObjectValue(null, string.Empty);

				for (int i = 0; i < leaguesList.Count; i++)
				{
					League l = leaguesList[i];
					string name = l.Name;

					DivisionsNS[i + 1] = new ComboObjectValue(l, name);
				}
		
				nationSelectedIndex = 0;

				//Current and Potential Ratings
				List<ComboObjectValue> ratingsList = new List<ComboObjectValue>();

				//Add Positions
				ratingsList.Add(new ComboObjectValue(EnumPlayerPositions.GK, string.Empty));
				// This entry and the blank one just above both carry GK, so indexes 0 and 1 both
				// resolve to GK. Each label comes from the main window's string lookup of a
				// resolved id.
				ratingsList.Add(new ComboObjectValue(EnumPlayerPositions.GK, AppWindows.mainFrm.getString(StringResolver.ResolveString(982751881))));
				ratingsList.Add(new ComboObjectValue(EnumPlayerPositions.GK, AppWindows.mainFrm.getString(StringResolver.ResolveString(982751943))));
				ratingsList.Add(new ComboObjectValue(EnumPlayerPositions.SW, AppWindows.mainFrm.getString(StringResolver.ResolveString(982752010))));
				ratingsList.Add(new ComboObjectValue(EnumPlayerPositions.DL, AppWindows.mainFrm.getString(StringResolver.ResolveString(982752074))));
				ratingsList.Add(new ComboObjectValue(EnumPlayerPositions.DC, AppWindows.mainFrm.getString(StringResolver.ResolveString(982752117))));
				ratingsList.Add(new ComboObjectValue(EnumPlayerPositions.DR, AppWindows.mainFrm.getString(StringResolver.ResolveString(982752160))));
				ratingsList.Add(new ComboObjectValue(EnumPlayerPositions.WBL, AppWindows.mainFrm.getString(StringResolver.ResolveString(982752203))));
				ratingsList.Add(new ComboObjectValue(EnumPlayerPositions.DMC, AppWindows.mainFrm.getString(StringResolver.ResolveString(982752247))));
				ratingsList.Add(new ComboObjectValue(EnumPlayerPositions.WBR, AppWindows.mainFrm.getString(StringResolver.ResolveString(982752290))));
				ratingsList.Add(new ComboObjectValue(EnumPlayerPositions.ML, AppWindows.mainFrm.getString(StringResolver.ResolveString(982752334))));
				ratingsList.Add(new ComboObjectValue(EnumPlayerPositions.MC, AppWindows.mainFrm.getString(StringResolver.ResolveString(982752377))));
				ratingsList.Add(new ComboObjectValue(EnumPlayerPositions.MR, AppWindows.mainFrm.getString(StringResolver.ResolveString(982752420))));
				ratingsList.Add(new ComboObjectValue(EnumPlayerPositions.AML, AppWindows.mainFrm.getString(StringResolver.ResolveString(982752463))));				
				ratingsList.Add(new ComboObjectValue(EnumPlayerPositions.AMC, AppWindows.mainFrm.getString(StringResolver.ResolveString(982752507))));				
				ratingsList.Add(new ComboObjectValue(EnumPlayerPositions.AMR, AppWindows.mainFrm.getString(StringResolver.ResolveString(982752551))));				
				ratingsList.Add(new ComboObjectValue(EnumPlayerPositions.FS, AppWindows.mainFrm.getString(StringResolver.ResolveString(982752595))));
				ratingsList.Add(new ComboObjectValue(EnumPlayerPositions.TS, AppWindows.mainFrm.getString(StringResolver.ResolveString(982752663))));
				// Both rating pickers read this one array, so their indexes refer to the same
				// positions.
				RatingsListNS = ratingsList.ToArray();
			}
			catch(Exception ex)
			{
				// Any exception is logged and swallowed, so the object is still created. A list
				// not yet assigned at that point stays null, and the getters below handle a null
				// list.
				ErrorLogger.createErrorLog(ex);
			}
		}

		#region Divisions
		/// <summary>
		/// Bound as the content of the division picker.
		/// </summary>
		[Export("DivisionsList")]
		public ComboObjectValue[] DivisionsList
		{
			get
			{
				return DivisionsNS;
			}
		}

		[Export("Division_SelectedIndex")]
		public int Division_SelectedIndex
		{
			set
			{
				division_SelectedIndex = value;
			}
			get
			{
				return division_SelectedIndex;
			}
		}

		/// <summary>
		/// Returns null when the list is missing, the index is past the end, or the entry's key is
		/// not a League, as with the blank entry at index 0.
		/// </summary>
		internal ZalsaTia.GameObjects.League SelectedDivision
		{
			get
			{
				if (DivisionsList == null || division_SelectedIndex >= DivisionsList.Length)
				{
					return null;
				}
				if (DivisionsList[division_SelectedIndex].Key is ZalsaTia.GameObjects.League)
				{
					return ((ZalsaTia.GameObjects.League)DivisionsList[division_SelectedIndex].Key);
				}
				return null;
			}
		}
		#endregion

		#region Nations
		/// <summary>
		/// Bound as the content of the nation picker.
		/// </summary>
		[Export("NationsList")]
		public ComboObjectValue[] NationsList
		{
			get
			{
				return NationsNS;
			}
		}

		[Export("Nation_SelectedIndex")]
		public int Nation_SelectedIndex
		{
			set
			{
				nationSelectedIndex = value;
			}
			get
			{
				return nationSelectedIndex;
			}
		}

		/// <summary>
		/// Works like SelectedDivision. For example, index 2 gives the second nation in sorted
		/// order, while index 0 gives null.
		/// </summary>
		internal ZalsaTia.GameObjects.Nation SelectedNation
		{
			get
			{
				if (NationsList == null || nationSelectedIndex >= NationsList.Length)
				{
					return null;
				}
				if (NationsList[nationSelectedIndex].Key is ZalsaTia.GameObjects.Nation)
				{
					return ((ZalsaTia.GameObjects.Nation)NationsList[nationSelectedIndex].Key);
				}
				return null;
			}
		}
		#endregion

		#region Ratings
		/// <summary>
		/// Bound as the content of both rating pickers.
		/// </summary>
		[Export("RatingsList")]
		public ComboObjectValue[] RatingsList
		{
			get
			{
				return RatingsListNS;
			}
		}

		/// <summary>
		/// Unlike most setters further down, the index and rating range setters store the value
		/// without calling DidChangeValue.
		/// </summary>
		[Export("CurrentRating_SelectedIndex")]
		public int CurrentRating_SelectedIndex
		{
			set
			{
				currentRating_SelectedIndex = value;
			}
			get
			{
				return currentRating_SelectedIndex;
			}
		}
		
		[Export("PotentialRating_SelectedIndex")]
		public int PotentialRating_SelectedIndex
		{
			set
			{
				potentialRating_SelectedIndex = value;
			}
			get
			{
				return potentialRating_SelectedIndex;
			}
		}

		/// <summary>
		/// Low and high bounds of the rating for the position picked by the current rating index.
		/// </summary>
		[Export("CurrentRatingLow")]
		public NSNumber CurrentRatingLow
		{
			set
			{
				currentRatingLow = value;
			}
			get
			{
				return currentRatingLow;
			}
		}

		[Export("CurrentRatingHigh")]
		public NSNumber CurrentRatingHigh
		{
			set
			{
				currentRatingHigh = value;
			}
			get
			{
				return currentRatingHigh;
			}
		}

		/// <summary>
		/// Low and high bounds of the rating for the position picked by the potential rating index.
		/// </summary>
		[Export("PotentialRatingLow")]
		public NSNumber PotentialRatingLow
		{
			set
			{
				potentialRatingLow = value;
			}
			get
			{
				return potentialRatingLow;
			}
		}

		[Export("PotentialRatingHigh")]
		public NSNumber PotentialRatingHigh
		{
			set
			{
				potentialRatingHigh = value;
			}
			get
			{
				return potentialRatingHigh;
			}
		}

		/// <summary>
		/// Casts the selected entry's key to a position. When the list is null or the index is past
		/// the end it falls back to GK, the same value indexes 0 and 1 give.
		/// </summary>
		public ZalsaTia.GameObjects.EnumPlayerPositions CurrentRating_SelectedItem
		{
			get
			{
				if (RatingsList != null && RatingsList.Length > CurrentRating_SelectedIndex)
				{
					return (ZalsaTia.GameObjects.EnumPlayerPositions)RatingsList[CurrentRating_SelectedIndex].Key;
				}
				return ZalsaTia.GameObjects.EnumPlayerPositions.GK;
			}
		}

		/// <summary>
		/// Same lookup and GK fallback as CurrentRating_SelectedItem, read through the potential
		/// rating index.
		/// </summary>
		public ZalsaTia.GameObjects.EnumPlayerPositions PotentialRating_SelectedItem
		{
			get
			{
				if (RatingsList != null && RatingsList.Length > PotentialRating_SelectedIndex)
				{
					return (ZalsaTia.GameObjects.EnumPlayerPositions)RatingsList[PotentialRating_SelectedIndex].Key;
				}
				return ZalsaTia.GameObjects.EnumPlayerPositions.GK;
			}
		}
		#endregion

		/// <summary>
		/// The setter pattern used from here on stores the value, then passes a key resolved from a
		/// numeric id to DidChangeValue so observers of that key refresh.
		/// </summary>
		[Export("Name")]
		public NSString Name
		{
			set
			{
				_name = value;
				DidChangeValue(StringResolver.ResolveString(982743833));
			}
			get
			{
				return _name;
			}
		}

		[Export("AgeLow")]
		public NSNumber AgeLow
		{
			set
			{
				_ageLow = value;
				DidChangeValue(StringResolver.ResolveString(982752733));
			}
			get
			{
				return _ageLow;
			}
		}

		[Export("AgeHigh")]
		public NSNumber AgeHigh
		{
			set
			{
				_ageHigh = value;
				DidChangeValue(StringResolver.ResolveString(982752746));
			}
			get
			{
				return _ageHigh;
			}
		}

		/// <summary>
		/// The getter builds a new NSString from a resolved string on every read instead of
		/// returning a stored field.
		/// </summary>
		[Export("Nationality")]
		public NSString Nationality
		{
			set
			{
			}
			get
			{
				return new NSString(StringResolver.ResolveString(982724989));
			}
		}

		/// <summary>
		/// Value of the include-other-nationalities option.
		/// </summary>
		[Export("InculdeOtherNationalities")]
		public bool InculdeOtherNationalities
		{
			set
			{
				_inculdeOtherNationalities = value;
				DidChangeValue(StringResolver.ResolveString(982752760));
			}
			get
			{
				return _inculdeOtherNationalities;
			}
		}

		/// <summary>
		/// Value of the regen option.
		/// </summary>
		[Export("Regen")]
		public bool Regen
		{
			set
			{
				_regen = value;
				DidChangeValue(StringResolver.ResolveString(982752792));
			}
			get
			{
				return _regen;
			}
		}

		/// <summary>
		/// Value of the EU national option.
		/// </summary>
		[Export("EUNational")]
		public bool EUNational
		{
			set
			{
				_euNational = value;
				DidChangeValue(StringResolver.ResolveString(982752804));
			}
			get
			{
				return _euNational;
			}
		}

		/// <summary>
		/// The caps and goals bounds both start at 0, so the range stays 0–0 until the view changes
		/// it.
		/// </summary>
		[Export("IntCapsLow")]
		public NSNumber IntCapsLow
		{
			set
			{
				_intCapsLow = value;
				DidChangeValue(StringResolver.ResolveString(982752821));
			}
			get
			{
				return _intCapsLow;
			}
		}

		[Export("IntCapsHigh")]
		public NSNumber IntCapsHigh
		{
			set
			{
				_intCapsHigh = value;
				DidChangeValue(StringResolver.ResolveString(982752838));
			}
			get
			{
				return _intCapsHigh;
			}
		}

		[Export("IntGoalsLow")]
		public NSNumber IntGoalsLow
		{
			set
			{
				_intGoalsLow = value;
				DidChangeValue(StringResolver.ResolveString(982752856));
			}
			get
			{
				return _intGoalsLow;
			}
		}

		[Export("IntGoalsHigh")]
		public NSNumber IntGoalsHigh
		{
			set
			{
				_intGoalsHigh = value;
				DidChangeValue(StringResolver.ResolveString(982752874));
			}
			get
			{
				return _intGoalsHigh;
			}
		}

		/// <summary>
		/// Value of the wonderkid option.
		/// </summary>
		[Export("Wonderkid")]
		public bool Wonderkid
		{
			set
			{
				_wonderkid = value;
				DidChangeValue(StringResolver.ResolveString(982752893));
			}
			get
			{
				return _wonderkid;
			}
		}

		/// <summary>
		/// Each of the three reputation ranges starts at 0–10000.
		/// </summary>
		[Export("RepHomeLow")]
		public NSNumber RepHomeLow
		{
			set
			{
				_repHomeLow = value;
				DidChangeValue(StringResolver.ResolveString(982752909));
			}
			get
			{
				return _repHomeLow;
			}
		}

		[Export("RepHomeHigh")]
		public NSNumber RepHomeHigh
		{
			set
			{
				_repHomeHigh = value;
				DidChangeValue(StringResolver.ResolveString(982752926));
			}
			get
			{
				return _repHomeHigh;
			}
		}

		[Export("RepCurrentLow")]
		public NSNumber RepCurrentLow
		{
			set
			{
				_repCurrentLow = value;
				DidChangeValue(StringResolver.ResolveString(982752944));
			}
			get
			{
				return _repCurrentLow;
			}
		}

		[Export("RepCurrentHigh")]
		public NSNumber RepCurrentHigh
		{
			set
			{
				_repCurrentHigh = value;
				DidChangeValue(StringResolver.ResolveString(982752964));
			}
			get
			{
				return _repCurrentHigh;
			}
		}

		[Export("RepWorldLow")]
		public NSNumber RepWorldLow
		{
			set
			{
				_repWorldLow = value;
				DidChangeValue(StringResolver.ResolveString(982752985));
			}
			get
			{
				return _repWorldLow;
			}
		}

		[Export("RepWorldHigh")]
		public NSNumber RepWorldHigh
		{
			set
			{
				_repWorldHigh = value;
				DidChangeValue(StringResolver.ResolveString(982753003));
			}
			get
			{
				return _repWorldHigh;
			}
		}

		/// <summary>
		/// The current and potential ability ranges each start at 0–200.
		/// </summary>
		[Export("CALow")]
		public NSNumber CALow
		{
			set
			{
				_caLow = value;
				DidChangeValue(StringResolver.ResolveString(982753022));
			}
			get
			{
				return _caLow;
			}
		}

		[Export("CAHigh")]
		public NSNumber CAHigh
		{
			set
			{
				_caHigh = value;
				DidChangeValue(StringResolver.ResolveString(982753034));
			}
			get
			{
				return _caHigh;
			}
		}

		[Export("PALow")]
		public NSNumber PALow
		{
			set
			{
				_paLow = value;
				DidChangeValue(StringResolver.ResolveString(982753047));
			}
			get
			{
				return _paLow;
			}
		}

		[Export("PAHigh")]
		public NSNumber PAHigh
		{
			set
			{
				_paHigh = value;
				DidChangeValue(StringResolver.ResolveString(982753059));
			}
			get
			{
				return _paHigh;
			}
		}

		/// <summary>
		/// The ability difference range also starts at 0–200, the same span as the two ability
		/// ranges.
		/// </summary>
		[Export("AbilityDiffLow")]
		public NSNumber AbilityDiffLow
		{
			set
			{
				_abilityDiffLow = value;
				DidChangeValue(StringResolver.ResolveString(982753072));
			}
			get
			{
				return _abilityDiffLow;
			}
		}

		[Export("AbilityDiffHigh")]
		public NSNumber AbilityDiffHigh
		{
			set
			{
				_abilityDiffHigh = value;
				DidChangeValue(StringResolver.ResolveString(982753093));
			}
			get
			{
				return _abilityDiffHigh;
			}
		}

		private void ReleaseDesignerOutlets()
		{
		}
	}
}
