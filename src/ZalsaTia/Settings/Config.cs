using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using FMRTE_Core.Managers;
using ZalsaTia.Converters;
using ZalsaTia.Scouting;
using FMRTE_MacOS;

namespace ZalsaTia.Settings
{
    /// <summary>
    /// XML-serialised editor settings. Load replaces AppPaths.Settings with a newly deserialised
    /// instance, and Save always writes AppPaths.Settings. Reset applies defaults to this instance
    /// and then saves.
    /// </summary>
    [Serializable]
    [XmlRoot("FMRTEConfig")]
    public class Config
    {
        #region Variables

        /// <summary>
        /// AttributesMultiplier reads this value, and only 20 changes the result.
        /// </summary>
        private Byte attributesRange;

        private string language;
        private string currencyName;
        private List<Currency> currencies;
        private List<String> wonderKidsNotificationColumns;
        private List<String> teamPlayersColumns;
        private List<String> freezerIgnorePlayerAttributes;
        private List<String> teamStaffColumns;
        private List<String> nationStaffColumns;
        private List<String> searchPlayersColumns;
        private List<String> searchStaffColumns;
        private List<String> searchClubsColumns;
        private List<String> searchNationsColumns;
        private List<String> shortlists;
        private String lastShortlist;
        private string ratingsPath;
        private EnumDistance distance;
        private EnumWages wages;

        private string skinInUse;
        /// <summary>
        /// These initial values are the defaults for any element the file lacks, because
        /// XmlSerializer runs the constructor and then sets only the elements it finds.
        /// </summary>
        private bool showUpdateWarning = true;
        private bool showCurrentScreenWarning = true;
        private bool showCurrentScreenNotWorkingWarning = true;
        private bool showDonationMessage = true;
        private bool hidePlayerAttributeReplacementMessage;

        private bool hideAnalyticsMessage = false;
        private bool runAnalytics = false;
        private String latestFMRTEVersionAvailable = String.Empty;
        private DateTime lastTimeCheckedVersion;
        private DateTime lastTimeCheckedL;

        private bool freezePlayersAtStartup;
        private bool freezeAttributesCanIncrease;
        private bool showAdditionalFutureTransferInfo;

        private bool searchForPlayers = true;
        private bool searchForStaff = true;
        private bool searchForNations = true;
        private bool searchForTeams = true;
        private bool searchForCompetitions = true;
        private bool searchForOfficials = true;
        private bool searchForStadiums = true;
        private bool searchForInjuries = true;
        private bool searchForWeather = true;
        private bool searchForCities = true;
        private bool searchForAgents = true;
        private bool searchForAwards = true;
        private bool searchForMediaSources = true;

        private int auxID = 0;

        private double interfaceScale = 1.0;

        private bool alwaysReloadScreens = false;
        private bool runCurrentScreenInBackground = false;

        // Debugging -----------------------------
        private Boolean debugMode = false;
        // ---------------------------------------

        #endregion Variables

        public Config()
        {
        }

        #region Properties

        /// <value>The aux I.</value>
        public int AuxID { get => auxID; set => auxID = value; }

        /// <value>The currencies.</value>
        public List<Currency> Currencies { set => currencies = value; get => currencies; }

        /// <value>The name of the skin.</value>
        public string SkinInUse { set => skinInUse = value; get => skinInUse; }

        /// <summary>
        /// The path to the assembly 'ratings.xml'
        /// </summary>
        /// <value>The ratings path.</value>
        public string RatingsPath { set => ratingsPath = value; get => ratingsPath; }

        /// <summary>
        /// Freeze Editor's ability and potential values at startup
        /// </summary>
        /// <value><c>true</c> if freeze players at startup; otherwise, <c>false</c>.</value>
        public Boolean FreezePlayersAtStartup { set => freezePlayersAtStartup = value; get => freezePlayersAtStartup; }

        /// <summary>
        /// Allow to freeze editor attributes even if they increase
        /// </summary>
        /// <value><c>true</c> if freeze attributes can increase; otherwise, <c>false</c>.</value>
        public Boolean FreezeAttributesCanIncrease { set => freezeAttributesCanIncrease = value; get => freezeAttributesCanIncrease; }

        /// <summary>
        /// Distance units to use
        /// </summary>
        /// <value>The distance.</value>
        public EnumDistance Distance { set => distance = value; get => distance; }

        /// <summary>
        /// Wage units to use
        /// </summary>
        /// <value>The wages.</value>
        public EnumWages Wages { set => wages = value; get => wages; }

        /// <summary>
        /// Maximum value for player attributes
        /// </summary>
        /// <value>The attributes range.</value>
        public byte AttributesRange { set => attributesRange = value; get => attributesRange; }

        /// <summary>
        /// The value the Editor's attributes are multiplied by
        /// </summary>
        /// <value>The attributes multiplier.</value>
        [XmlIgnore]
        public int AttributesMultiplier
        {
            get
            {
                // A range of 20 gives 5, so 14 × 5 = 70. Every other range gives 1, including 0 on
                // an instance that has been neither loaded nor reset.
                return attributesRange == 20 ? 5 : 1;
            }
        }

        /// <summary>
        /// Language selected to translate the Editor
        /// </summary>
        /// <value>The language.</value>
        public string Language { set => language = value; get => language; }

        /// <value>The currency.</value>
        public Currency Currency
        {
            get
            {
                // The stored name is matched without regard to case. If nothing matches, "Pound"
                // is used. If neither is in the list, the result is null. The currencies list must
                // be set first, or this throws.
                var c = currencies.Find(a => a.Name.Equals(currencyName, StringComparison.InvariantCultureIgnoreCase));
                return c ?? currencies.Find(a => a.Name.Equals("Pound", StringComparison.InvariantCultureIgnoreCase));
            }
            // Only the name is kept. The selected currency round-trips through this property: Save
            // writes the resolved Currency, which runs the getter and so needs currencies to be
            // set. Load passes that element to this setter. Edits to an entry's rate are picked up
            // on the next get.
            set => currencyName = value.Name;
        }

        /// <value>The wonder kids notification columns.</value>
        public List<String> WonderKidsNotificationColumns { set => wonderKidsNotificationColumns = value; get => wonderKidsNotificationColumns; }

        /// <value>The team players columns.</value>
        public List<String> TeamPlayersColumns { set => teamPlayersColumns = value; get => teamPlayersColumns; }

        /// <value>The freezer ignore player attributes.</value>
        public List<String> FreezerIgnorePlayerAttributes { set => freezerIgnorePlayerAttributes = value; get => freezerIgnorePlayerAttributes; }

        /// <value>The nation staff columns.</value>
        public List<String> NationStaffColumns { set => nationStaffColumns = value; get => nationStaffColumns; }

        /// <value>The team staff columns.</value>
        public List<String> TeamStaffColumns { set => teamStaffColumns = value; get => teamStaffColumns; }

        /// <value>The search players columns.</value>
        public List<String> SearchPlayersColumns { set => searchPlayersColumns = value; get => searchPlayersColumns; }

        /// <value>The search staff columns.</value>
        public List<String> SearchStaffColumns { set => searchStaffColumns = value; get => searchStaffColumns; }

        /// <value>The search clubs columns.</value>
        public List<String> SearchClubsColumns { set => searchClubsColumns = value; get => searchClubsColumns; }

        /// <value>The search nations columns.</value>
        public List<String> SearchNationsColumns { set => searchNationsColumns = value; get => searchNationsColumns; }

        /// <value>The shortlists.</value>
        public List<String> Shortlists { set => shortlists = value; get => shortlists; }

        /// <value>The last shortlist.</value>
        public String LastShortlist { set => lastShortlist = value; get => lastShortlist; }

        /// <summary>
        /// Hide warning message when replacing players attributes with ratings.xml
        /// </summary>
        /// <value><c>true</c> if hide player attribute replacement message; otherwise, <c>false</c>.</value>
        public Boolean HidePlayerAttributeReplacementMessage
        {
            set => hidePlayerAttributeReplacementMessage = value; get => hidePlayerAttributeReplacementMessage;
        }

        /// <value><c>true</c> if show current screen not working warning; otherwise, <c>false</c>.</value>
        public Boolean ShowCurrentScreenNotWorkingWarning { set => showCurrentScreenNotWorkingWarning = value; get => showCurrentScreenNotWorkingWarning; }

        /// <value><c>true</c> if show current screen warning; otherwise, <c>false</c>.</value>
        public Boolean ShowCurrentScreenWarning { set => showCurrentScreenWarning = value; get => showCurrentScreenWarning; }

        /// <value><c>true</c> if show update warning; otherwise, <c>false</c>.</value>
        public Boolean ShowUpdateWarning { set => showUpdateWarning = value; get => showUpdateWarning; }

        /// <value><c>true</c> if show donation message; otherwise, <c>false</c>.</value>
        public Boolean ShowDonationMessage { set => showDonationMessage = value; get => showDonationMessage; }

        /// <value><c>true</c> if hide analytics message; otherwise, <c>false</c>.</value>
        public Boolean HideAnalyticsMessage { set => hideAnalyticsMessage = value; get => hideAnalyticsMessage; }

        /// <value><c>true</c> if run analytics; otherwise, <c>false</c>.</value>
        public Boolean RunAnalytics { set => runAnalytics = value; get => runAnalytics; }

        /// <summary>
        /// Whether the latest known version of the Editor is newer than the running one
        /// </summary>
        /// <value><c>true</c> if new version available; otherwise, <c>false</c>.</value>
        public Boolean NewVersionAvailable
        {
            get
            {
                try
                {
                    // An empty or blank value means no later version is known. This property is
                    // get-only, so XmlSerializer does not write it.
                    if (String.IsNullOrEmpty(latestFMRTEVersionAvailable) || String.IsNullOrWhiteSpace(latestFMRTEVersionAvailable)) return false;
                    var runningVersion = Assembly.GetExecutingAssembly().GetName().Version;
                    var latestVersion = new Version(latestFMRTEVersionAvailable);
                    return runningVersion < latestVersion;
                }
                catch (Exception ex)
                {
                    // A malformed stored string is logged and reported as "no new version", so the
                    // getter does not throw it on to callers.
                    ErrorLogger.createErrorLog(ex);
                    return false;
                }
            }
        }

        /// <value>The latest FMRT eversion available.</value>
        public String LatestVersionAvailable { set => latestFMRTEVersionAvailable = value; get => latestFMRTEVersionAvailable; }

        /// <summary>
        /// Last time the Editor checked for an extern version update
        /// </summary>
        /// <value>The last time checked version.</value>
        public DateTime LastTimeCheckedVersion { set => lastTimeCheckedVersion = value; get => lastTimeCheckedVersion; }

        /// <value>The last time checked l.</value>
        public DateTime LastTimeCheckedL { set => lastTimeCheckedL = value; get => lastTimeCheckedL; }

        /// <value><c>true</c> if show additional future transfer info; otherwise, <c>false</c>.</value>
        public Boolean ShowAdditionalFutureTransferInfo { set => showAdditionalFutureTransferInfo = value; get => showAdditionalFutureTransferInfo; }

        /// <value><c>true</c> if search for players; otherwise, <c>false</c>.</value>
        public Boolean SearchForPlayers { set => searchForPlayers = value; get => searchForPlayers; }

        /// <value><c>true</c> if search for staff; otherwise, <c>false</c>.</value>
        public Boolean SearchForStaff { set => searchForStaff = value; get => searchForStaff; }

        /// <value><c>true</c> if search for nations; otherwise, <c>false</c>.</value>
        public Boolean SearchForNations { set => searchForNations = value; get => searchForNations; }

        /// <value><c>true</c> if search for teams; otherwise, <c>false</c>.</value>
        public Boolean SearchForTeams { set => searchForTeams = value; get => searchForTeams; }

        /// <value><c>true</c> if search for competitions; otherwise, <c>false</c>.</value>
        public Boolean SearchForCompetitions { set => searchForCompetitions = value; get => searchForCompetitions; }

        /// <value><c>true</c> if search for officials; otherwise, <c>false</c>.</value>
        public Boolean SearchForOfficials { set => searchForOfficials = value; get => searchForOfficials; }

        /// <value><c>true</c> if search for stadiums; otherwise, <c>false</c>.</value>
        public Boolean SearchForStadiums { set => searchForStadiums = value; get => searchForStadiums; }

        /// <value><c>true</c> if search for injuries; otherwise, <c>false</c>.</value>
        public Boolean SearchForInjuries { set => searchForInjuries = value; get => searchForInjuries; }

        /// <value><c>true</c> if search for weather; otherwise, <c>false</c>.</value>
        public Boolean SearchForWeather { set => searchForWeather = value; get => searchForWeather; }

        /// <value><c>true</c> if search for cities; otherwise, <c>false</c>.</value>
        public Boolean SearchForCities { set => searchForCities = value; get => searchForCities; }

        /// <value><c>true</c> if search for agents; otherwise, <c>false</c>.</value>
        public Boolean SearchForAgents { set => searchForAgents = value; get => searchForAgents; }

        /// <value><c>true</c> if search for awards; otherwise, <c>false</c>.</value>
        public Boolean SearchForAwards { set => searchForAwards = value; get => searchForAwards; }

        /// <value><c>true</c> if search for media sources; otherwise, <c>false</c>.</value>
        public Boolean SearchForMediaSources { set => searchForMediaSources = value; get => searchForMediaSources; }

        /// <summary>
        /// Scale the Editor's interface to dispositive's resolution
        /// </summary>
        /// <value>The interface scale.</value>
        public double InterfaceScale { set => interfaceScale = value; get => interfaceScale; }

        /// <summary>
        /// Runs the Editor's background functions of the current open screen
        /// </summary>
        /// <value><c>true</c> if run current screen in background; otherwise, <c>false</c>.</value>
        public Boolean RunCurrentScreenInBackground { set => runCurrentScreenInBackground = value; get => runCurrentScreenInBackground; }

        /// <value><c>true</c> if always reload screens; otherwise, <c>false</c>.</value>
        public Boolean AlwaysReloadScreens { set => alwaysReloadScreens = value; get => alwaysReloadScreens; }

        // Debugging -----------------------------

        /// <summary>
        /// Shows debug info
        /// </summary>
        /// <value><c>true</c> if debug mode; otherwise, <c>false</c>.</value>
        public Boolean DebugMode { set => debugMode = value; get => debugMode; }

        // ---------------------------------------

        #endregion Properties

        #region Methods

        public void Load()
        {
            // On success, only AppPaths.Settings changes; this instance's fields stay as they
            // were. Any failure, such as a missing file or invalid XML, goes to Reset. Reset
            // applies defaults to this instance and saves, which overwrites the file.
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Config));
                // Save builds the file name from the same resolved string; both must stay in step.
                string filename = Path.Combine(AppPaths.EnsureAppSupportFolder(), StringResolver.ResolveString(982712350));
                using (TextReader stream = new StreamReader(filename))
                {
                    AppPaths.Settings = (Config)serializer.Deserialize(stream);
                    stream.Close();

                    // If the file has no currencies, the built-in three are restored. Pound is the
                    // base at 1.0, and Euro and Dollar take their rates from CurrencyConverter.
                    // Keep this list the same as the one in Reset, so that the "Pound" fallback in
                    // the Currency getter always finds an entry.
                    if (AppPaths.Settings.currencies == null || AppPaths.Settings.currencies.Count == 0)
                    {
                        AppPaths.Settings.currencies = new List<Currency>();
                        AppPaths.Settings.currencies.Add(new Currency { Name = "Euro", Value = CurrencyConverter.OnePoundEqlEuro, Symbol = "€" });
                        AppPaths.Settings.currencies.Add(new Currency { Name = "Pound", Value = 1.0, Symbol = "£" });
                        AppPaths.Settings.currencies.Add(new Currency { Name = "Dollar", Value = CurrencyConverter.OnePoundEqlDollar, Symbol = "$" });
                    }
                }
            }
            catch (Exception)
            {
                // The exception is not logged here.
                Reset();
            }
        }

        public void Save()
        {
            // This sits outside the try, so a failure while resolving the path reaches the caller
            // with no message box.
            string filename = Path.Combine(AppPaths.EnsureAppSupportFolder(), StringResolver.ResolveString(982712350));

            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Config));
                // StreamWriter creates or truncates the file. The data written is
                // AppPaths.Settings, whichever instance Save is called on.
                using (TextWriter stream = new StreamWriter(filename))
                {
                    serializer.Serialize(stream, AppPaths.Settings);
                    stream.Close();
                }
            }
            catch (Exception ex)
            {
                // The check is for the exact type, so a subclass of UnauthorizedAccessException
                // shows the generic message with the path and full exception text. Both branches
                // then log the exception.
                if (ex.GetType() == typeof(UnauthorizedAccessException))
                {
                    MessageBox.Show(StringResolver.ResolveString(982712367), StringResolver.ResolveString(982737444), MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    MessageBox.Show(StringResolver.ResolveString(982712451) + filename + StringResolver.ResolveString(982712492) + ex.ToString());
                }
                ErrorLogger.createErrorLog(ex);
            }
        }

        /// <summary>
        /// Reset this instance.
        /// </summary>
        public void Reset()
        {
            // Only the fields listed here are reset. Column lists, shortlists, the SearchFor*
            // flags, freezeAttributesCanIncrease, interfaceScale and alwaysReloadScreens keep
            // their current values. The final Save writes AppPaths.Settings, so these defaults
            // reach disk only when this instance is that one.
            auxID = 0;

            showCurrentScreenNotWorkingWarning = true;
            showUpdateWarning = true;
            showCurrentScreenWarning = true;
            showDonationMessage = true;

            // A range of 20 makes AttributesMultiplier return 5.
            attributesRange = 20;
            language = StringResolver.ResolveString(982715890);
            skinInUse = StringResolver.ResolveString(982715908);
            lastShortlist = String.Empty;
            ratingsPath = String.Empty;
            DebugMode = false;
            distance = EnumDistance.Meters;
            wages = EnumWages.Weekly;

            hidePlayerAttributeReplacementMessage = false;

            freezePlayersAtStartup = true;
            showAdditionalFutureTransferInfo = true;

            // These are the same three currencies as in Load's fallback. The currencyName set
            // below matches the getter's fallback name.
            currencies = new List<Currency>();
            currencies.Add(new Currency { Name = "Euro", Value = CurrencyConverter.OnePoundEqlEuro, Symbol = "€" });
            currencies.Add(new Currency { Name = "Pound", Value = 1.0, Symbol = "£" });
            currencies.Add(new Currency { Name = "Dollar", Value = CurrencyConverter.OnePoundEqlDollar, Symbol = "$" });

            currencyName = "Pound";

            hideAnalyticsMessage = false;
            runAnalytics = false;
            latestFMRTEVersionAvailable = String.Empty;
            lastTimeCheckedVersion = DateTime.MinValue;
            lastTimeCheckedL = DateTime.MinValue;

            runCurrentScreenInBackground = false;

            Save();
        }

        #endregion Methods
    }
}
