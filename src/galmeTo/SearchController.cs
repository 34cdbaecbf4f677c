/*
 * Runs a free-text search over players, clubs, staff and stadiums, or shows a precomputed filter
 * result set, in the search page's iframe. load() binds the iframe and column layouts, then either
 * calls search() or renders the list stored earlier by SetFilterResults. search() sends numeric
 * text to an ID lookup and anything else to a name lookup. Both lookups rebuild the
 * BackgroundWorker set and start four workers whose DoWork handlers filter DataLoader collections
 * and hand matches to the base class table setters. unload() asks every worker to cancel and drops
 * the references.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ZalsaTia.Common;
using ZalsaTia.Converters;
using ZalsaTia.Database;
using FMRTE_MacOS;
using MonoMac.AppKit;
using MonoMac.WebKit;
using ZalsaTia.GameObjects;
using System.Text.RegularExpressions;
using MonoMac.Foundation;

namespace galmeTo
{
    internal class SearchController : FMRTEController
    {
        /// <summary>
        /// Element type of filterResults, set together with it by SetFilterResults; load() compares
        /// it against four known types to pick which table to fill.
        /// </summary>
        System.Type filterResultsType = null;
        /// <summary>
        /// Eleven workers exist, but only the players, clubs, staff and stadiums workers get DoWork
        /// handlers in initWorkers and are started by the search methods.
        /// </summary>
        internal BackgroundWorker workerSearchCity = null;
        internal BackgroundWorker workerSearchClubs = null;
        internal BackgroundWorker workerSearchNation = null;
        internal BackgroundWorker workerSearchCompetitions = null;
        internal BackgroundWorker workerSearchPlayers = null;
        internal BackgroundWorker workerSearchStaff = null;
        internal BackgroundWorker workerSearchInjuries = null;
        internal BackgroundWorker workerSearchWeather = null;
        internal BackgroundWorker workerSearchOfficial = null;
        internal BackgroundWorker workerSearchStadiums = null;
        internal BackgroundWorker workerSearchAgents = null;
        /// <summary>
        /// Last player match list, written and read only through the Players property so the worker
        /// thread and other callers go through playersLock.
        /// </summary>
        List<Player> playersRes = null;       
        String strSearch = string.Empty;
        /// <summary>
        /// Chooses between running search() on strSearch and replaying filterResults when load()
        /// runs; set by the constructor and forced to true by SetFilterResults.
        /// </summary>
        bool IsFilterSearch = false;
        private IList filterResults = null;

        public SearchController(string txt, String id, WebScriptObject s, ITopBarLinks topBarLinks, bool filterSearch = false)
            : base(id, s, topBarLinks)
        {
            this.strSearch = txt;
            this.IsFilterSearch = filterSearch;
        }
        /// <summary>
        /// Static, so one lock is shared by every SearchController instance, not just this one.
        /// </summary>
        private static Object playersLock = new Object();
        private List<Player> Players
        {
            get
            {
                lock (playersLock)
                {
                    return this.playersRes;
                }
            }
            set
            {
                lock (playersLock)
                {
                    this.playersRes = value;
                }
            }
        }

        /// <summary>
        /// Binds the iframe document, sets the column layouts for the four result tables, then
        /// fills them. Columns are loaded first so the table setters (run directly here or later
        /// from worker threads) have their layouts in place.
        /// </summary>
        public override void load()
        {
            try
            {
                // If the script result is null or not a DomHtmlDocument, iframe keeps whatever
                // value it already had.
                NSObject ns = scriptObject.EvaluateWebScript(FMRTEController_Consts.getIFrameRef + controller_HTML_ID + FMRTEController_Consts.iFrame_End);
                if (ns != null && ns is DomHtmlDocument)
                    this.iframe = (DomHtmlDocument)ns;

                loadPlayerColumns(SearchController_Consts.tablePlayerSearchResults, PersonColumns.search);
                loadClubColumns(SearchController_Consts.tableClubSearchResults, ClubColumns.search);
                loadStaffColumns(SearchController_Consts.tableStaffSearchResults, PersonColumns.search);
                loadStadiumColumns(SearchController_Consts.tableStadiumSearchResults);

                // Filter mode shows nothing unless SetFilterResults ran before load(); a
                // controller built with filterSearch true but never given results leaves the
                // tables empty.
                if (!this.IsFilterSearch)
                {
                    search();
                }
                else
                {
                    // Each branch also needs a non-null list; the stored IList is cast back to the
                    // concrete type with Cast<T>().ToList() before it reaches the typed setter.
                    if(this.filterResultsType == typeof(Player) && filterResults != null)
                    {
                        setPlayers(filterResults.Cast<Player>().ToList(), SearchController_Consts.tablePlayerSearchResults, FMRTEController.PersonColumns.search);
                    }
                    else if (this.filterResultsType == typeof(Staff) && filterResults != null)
                    {
                        setStaffMembers(filterResults.Cast<Staff>().ToList(), SearchController_Consts.tableStaffSearchResults, FMRTEController.PersonColumns.search);
                    }
                    else if (this.filterResultsType == typeof(Club) && filterResults != null)
                    {
                        setClubs(filterResults.Cast<Club>().ToList(), SearchController_Consts.tableClubSearchResults);
                    }
                    else if (this.filterResultsType == typeof(Stadium) && filterResults != null)
                    {
                        setStadiums(filterResults.Cast<Stadium>().ToList(), SearchController_Consts.tableStadiumSearchResults);
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "SearchController.return1");
                ErrorLogger.createErrorLog(e);
            }
        }
        
        /// <summary>
        /// Stores a filtered list for load() to show instead of running a text search. Only Player,
        /// Staff, Club and Stadium are recognised; for any other T nothing changes and
        /// IsFilterSearch keeps its earlier value. The list reference is stored as is, so changes
        /// to it before load() are what load() shows.
        /// </summary>
        internal void SetFilterResults<T>(List<T> objects)
        {
            try
            {
                if (typeof(T) == typeof(Player))
                {
                    this.IsFilterSearch = true;
                    this.filterResults = objects;
                    this.filterResultsType = typeof(Player);
                }
                else if (typeof(T) == typeof(Staff))
                {
                    this.IsFilterSearch = true;
                    this.filterResults = objects;
                    this.filterResultsType = typeof(Staff);
                }
                else if (typeof(T) == typeof(Club))
                {
                    this.IsFilterSearch = true;
                    this.filterResults = objects;
                    this.filterResultsType = typeof(Club);
                }
                else if (typeof(T) == typeof(Stadium))
                {
                    this.IsFilterSearch = true;
                    this.filterResults = objects;
                    this.filterResultsType = typeof(Stadium);
                }
            }
            catch(Exception e)
            {
                MessageBox.Show(e.Message, "SearchController.return2");
                ErrorLogger.createErrorLog(e);
            }
        }

        /// <summary>
        /// Runs the base unload first, then requests cancellation on every worker that exists and
        /// clears all eleven references so a later search starts from fresh workers.
        /// </summary>
        public override void unload()
        {
            base.unload();
            try
            {
                // CancelAsync only sets CancellationPending on the worker; it does not stop a
                // DoWork handler that is already running.
                if (this.workerSearchCity != null)
                    this.workerSearchCity.CancelAsync();
                if (this.workerSearchClubs != null)
                    this.workerSearchClubs.CancelAsync();
                if (this.workerSearchNation != null)
                    this.workerSearchNation.CancelAsync();
                if (this.workerSearchCompetitions != null)
                    this.workerSearchCompetitions.CancelAsync();
                if (this.workerSearchPlayers != null)
                    this.workerSearchPlayers.CancelAsync();
                if (this.workerSearchStaff != null)
                    this.workerSearchStaff.CancelAsync();
                if (this.workerSearchInjuries != null)
                    this.workerSearchInjuries.CancelAsync();
                if (this.workerSearchWeather != null)
                    this.workerSearchWeather.CancelAsync();
                if (this.workerSearchOfficial != null)
                    this.workerSearchOfficial.CancelAsync();
                if (this.workerSearchStadiums != null)
                    this.workerSearchStadiums.CancelAsync();
                if (this.workerSearchAgents != null)
                    this.workerSearchAgents.CancelAsync();

                this.workerSearchCity = null;
                this.workerSearchClubs = null;
                this.workerSearchNation = null;
                this.workerSearchCompetitions = null;
                this.workerSearchPlayers = null;
                this.workerSearchStaff = null;
                this.workerSearchInjuries = null;
                this.workerSearchWeather = null;
                this.workerSearchOfficial = null;
                this.workerSearchStadiums = null;
                this.workerSearchAgents = null;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "SearchController.return3");
            }
        }

        /// <summary>
        /// The search page has no sub-tabs, so this override has nothing to load.
        /// </summary>
        public override void load(String uid, bool loading)
        {
            try
            {
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "SearchController.return1");
            }
        }

        /// <summary>
        /// Search results are read-only here; the override writes nothing.
        /// </summary>
        public override void save()
        {
            try
            {
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, StringResolver.ResolveString(982745089));
            }
        }

        /// <summary>
        /// Sends one table's data and type to the page script and runs the flush script sequence
        /// for that table. The work is queued with BeginInvokeOnMainThread because the page may
        /// only be scripted from the main thread. The method returns true as soon as the delegate
        /// is queued, so an exception thrown later inside the delegate is not caught here and
        /// cannot make it return false.
        /// </summary>
        private bool FlushResults(string table, string data, string type)
        {
            try
            {
                iframe.BeginInvokeOnMainThread(delegate()
                    {
                        executarJS(SearchController_Consts.js_return_table + table + SearchController_Consts.js_return_data + data + SearchController_Consts.js_return_type + type + FMRTEController_Consts.js_exec_end);
                        executarJS(FMRTEController_Consts.flush_start_pre + table + FMRTEController_Consts.js_exec_end);
                        executarJS(FMRTEController_Consts.flush_download);
                        executarJS(FMRTEController_Consts.flush_start_pos);
                    }
                );
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, StringResolver.ResolveString(982745108));
                ErrorLogger.createErrorLog(e);
                return false;
            }
        }

        public String convertToHTMLString(String txt)
        {
            txt.Replace(GlobalConsts.QuoteProtection, FMRTEController_Consts.quoterepl);
            txt.Replace(GlobalConsts.DoubleQuoteProtection, SearchController_Consts.doublequoterepl);
            return String.Empty;
        }

        /// <summary>
        /// Text that int.TryParse accepts goes to an ID lookup, e.g. "1234" or " 42" (surrounding
        /// whitespace is allowed) becomes searchByID(1234) or searchByID(42). "Smith" or "12a"
        /// falls through to searchByName. A negative number such as "-5" is also treated as an ID.
        /// </summary>
        private void search()
        {
            try
            {
                int digit = -1;
                string searchTerm = strSearch;
                if (int.TryParse(searchTerm, out digit))
                    searchByID(digit);
                else
                    searchByName(searchTerm);
            }
            catch (Exception e)
            {
                MessageBox.Show(SearchController_Consts.cant_search, SearchController_Consts.search_return1 + e.Message);
            }
        }

        /// <summary>
        /// Starts the player, club, stadium and staff workers with the same int argument. The
        /// DoWork handlers use that type to pick exact ID matching over name matching.
        /// </summary>
        private void searchByID(int searchID)
        {
            try
            {
                // initWorkers replaces every worker with a new instance, so the IsBusy checks
                // below read the workers it just created.
                initWorkers();
                if (!workerSearchClubs.IsBusy && !workerSearchPlayers.IsBusy && 
                    !workerSearchStaff.IsBusy && !workerSearchCity.IsBusy && !workerSearchCompetitions.IsBusy 
                    && !workerSearchInjuries.IsBusy && !workerSearchWeather.IsBusy 
                    && !workerSearchOfficial.IsBusy && !workerSearchStadiums.IsBusy && !workerSearchAgents.IsBusy)
                {
                    workerSearchPlayers.RunWorkerAsync(searchID);
                    workerSearchClubs.RunWorkerAsync(searchID);
                    workerSearchStadiums.RunWorkerAsync(searchID);
                    workerSearchStaff.RunWorkerAsync(searchID);
                }
                else
                {
                    workerSearchPlayers.CancelAsync();
                    workerSearchClubs.CancelAsync();
                    workerSearchStadiums.CancelAsync();
                    workerSearchStaff.CancelAsync();

                    // Retries the whole lookup after requesting cancellation of the four search
                    // workers; each retry calls initWorkers again.
                    searchByID(searchID);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Strips diacritics first, so for example "Müller" is searched as "Muller". The resulting
        /// string is the worker argument, which steers the DoWork handlers to regex name matching.
        /// </summary>
        private void searchByName(string txt)
        {
            try
            {
                txt = StringUtilities.RemoveDiacritics(txt);
                initWorkers();
                if (!workerSearchClubs.IsBusy && !workerSearchPlayers.IsBusy &&
                    !workerSearchStaff.IsBusy && !workerSearchCity.IsBusy && !workerSearchCompetitions.IsBusy
                    && !workerSearchInjuries.IsBusy && !workerSearchWeather.IsBusy
                    && !workerSearchOfficial.IsBusy && !workerSearchStadiums.IsBusy && !workerSearchAgents.IsBusy)
                {
                    workerSearchPlayers.RunWorkerAsync(txt);
                    workerSearchClubs.RunWorkerAsync(txt);
                    workerSearchStaff.RunWorkerAsync(txt);
                    workerSearchStadiums.RunWorkerAsync(txt);
                }
                else
                {
                    workerSearchPlayers.CancelAsync();
                    workerSearchClubs.CancelAsync();
                    workerSearchStaff.CancelAsync();
                    workerSearchStadiums.CancelAsync();

                    searchByName(txt);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Builds a fresh set of cancellable workers on every search. Only players, clubs, staff
        /// and stadiums are wired to DoWork handlers. A worker left from an earlier search is
        /// replaced here, not cancelled.
        /// </summary>
        private void initWorkers()
        {
            try
            {
                workerSearchPlayers = new BackgroundWorker();
                workerSearchPlayers.WorkerSupportsCancellation = true;
                workerSearchPlayers.DoWork += new DoWorkEventHandler(workerSearchPlayers_DoWork);
                workerSearchClubs = new BackgroundWorker();
                workerSearchClubs.WorkerSupportsCancellation = true;
                workerSearchClubs.DoWork += new DoWorkEventHandler(workerSearchClubs_DoWork);
                workerSearchStaff = new BackgroundWorker();
                workerSearchStaff.WorkerSupportsCancellation = true;
                workerSearchStaff.DoWork += new DoWorkEventHandler(workerSearchStaff_DoWork);
                workerSearchStadiums = new BackgroundWorker();
                workerSearchStadiums.WorkerSupportsCancellation = true;
                workerSearchStadiums.DoWork += new DoWorkEventHandler(workerSearchStadiums_DoWork);
                workerSearchCity = new BackgroundWorker();
                workerSearchCity.WorkerSupportsCancellation = true;
                workerSearchNation = new BackgroundWorker();
                workerSearchNation.WorkerSupportsCancellation = true;
                workerSearchCompetitions = new BackgroundWorker();
                workerSearchCompetitions.WorkerSupportsCancellation = true;
                workerSearchWeather = new BackgroundWorker();
                workerSearchWeather.WorkerSupportsCancellation = true;
                workerSearchInjuries = new BackgroundWorker();
                workerSearchInjuries.WorkerSupportsCancellation = true;
                workerSearchOfficial = new BackgroundWorker();
                workerSearchOfficial.WorkerSupportsCancellation = true;
                workerSearchAgents = new BackgroundWorker();
                workerSearchAgents.WorkerSupportsCancellation = true;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Runs on a worker thread and only when player searching is enabled in settings. An int
        /// argument selects players whose ID equals it exactly; a string argument is used as a
        /// case-insensitive regex over each player's SearchableNames. The matches are stored
        /// through the locked Players property and then passed to setPlayers even when the list is
        /// empty, so an empty result still updates the player table.
        /// </summary>
        private void workerSearchPlayers_DoWork(object sender, DoWorkEventArgs e)
        {
            if (AppPaths.Settings.SearchForPlayers)
            {
                if (e.Argument is int)
                {
                    int id = (int)e.Argument;
                    List<Player> auxP = DataLoader.Players.FindAll(delegate(Player p) { return p.ID == id; });
                    Players = auxP;
                    setPlayers(Players, SearchController_Consts.tablePlayerSearchResults, FMRTEController.PersonColumns.search);
                }
                else if (e.Argument is string)
                {
                    string txt = (string)e.Argument;
                    List<Player> auxP = DataLoader.Players.FindAll(delegate(Player p) {
                        return CompararStingsRegex(p.SearchableNames, txt);
                    });

                    Players = auxP;
                    setPlayers(Players, SearchController_Consts.tablePlayerSearchResults, FMRTEController.PersonColumns.search);
                }
            }
        }

        /// <summary>
        /// Same matching rules as the player worker, gated by the team search setting. Unlike the
        /// player, staff and stadium workers, it calls setClubs only when at least one club
        /// matched, so a search with no club hits leaves the club table as it was. Exceptions in
        /// the ID branch are swallowed.
        /// </summary>
        private void workerSearchClubs_DoWork(object sender, DoWorkEventArgs e)
        {
            if (AppPaths.Settings.SearchForTeams)
            {
                if (e.Argument is int)
                {
                    try
                    {
                        int id = (int)e.Argument;
                        List<Club> auxC = DataLoader.Clubs.FindAll(delegate(Club p) { return p.ID == id; });
                        if (auxC != null && auxC.Count > 0)
                            setClubs(auxC, SearchController_Consts.tableClubSearchResults);
                    }
                    catch (Exception) { }
                }
                else if (e.Argument is string)
                {
                    string txt = (string)e.Argument;
                    List<Club> auxC = DataLoader.Clubs.FindAll(delegate(Club p) {
                        return CompararStingsRegex(p.SearchableNames, txt);
                    });
                    if (auxC.Count > 0)
                        setClubs(auxC, SearchController_Consts.tableClubSearchResults);
                }
            }
        }

        /// <summary>
        /// Exact ID or regex name matching over DataLoader.Staff. The result is always passed to
        /// setStaffMembers, including an empty list.
        /// </summary>
        private void workerSearchStaff_DoWork(object sender, DoWorkEventArgs e)
        {
            if (AppPaths.Settings.SearchForStaff)
            {
                if (e.Argument is int)
                {
                    int id = (int)e.Argument;
                    List<Staff> auxP = DataLoader.Staff.FindAll(delegate(Staff p) { return p.ID == id; });
                    setStaffMembers(auxP, SearchController_Consts.tableStaffSearchResults, FMRTEController.PersonColumns.search);
                }
                else if (e.Argument is string)
                {
                    string txt = (string)e.Argument;
                    List<Staff> auxP = DataLoader.Staff.FindAll(delegate(Staff p) {
                        return CompararStingsRegex(p.SearchableNames, txt);
                    });
                    setStaffMembers(auxP, SearchController_Consts.tableStaffSearchResults, FMRTEController.PersonColumns.search);
                }
            }
        }

        /// <summary>
        /// Exact ID or regex name matching over DataLoader.Stadiums. The result is always handed to
        /// setStadiums, even when nothing matched.
        /// </summary>
        private void workerSearchStadiums_DoWork(object sender, DoWorkEventArgs e)
        {
            if (AppPaths.Settings.SearchForStaff)
            {
                if (e.Argument is int)
                {
                    int id = (int)e.Argument;
                    List<Stadium> aux = DataLoader.Stadiums.FindAll(delegate(Stadium p) { return p.ID == id; });
                    setStadiums(aux, SearchController_Consts.tableStadiumSearchResults);
                }
                else if (e.Argument is string)
                {
                    string txt = (string)e.Argument;
                    List<Stadium> aux = DataLoader.Stadiums.FindAll(delegate(Stadium p) {
                        return CompararStingsRegex(p.SearchableNames, txt);
                    });
                    setStadiums(aux, SearchController_Consts.tableStadiumSearchResults);
                }
            }
        }

        /// <summary>
        /// Treats txt as a regular expression matched case-insensitively anywhere in txt1. For
        /// example "ron" matches "Ronaldo", and "^ron" matches only names that start with it.
        /// Characters such as "." or "(" keep their regex meaning, and a malformed pattern makes
        /// Regex.IsMatch throw. A null or empty value on either side returns false instead of
        /// matching everything.
        /// </summary>
        public static bool CompararStingsRegex(string txt1, string txt)
        {
            if (string.IsNullOrEmpty(txt1) || string.IsNullOrEmpty(txt))
                return false;
            if (Regex.IsMatch(txt1, txt, RegexOptions.IgnoreCase))
                return true;
            return false;
        }
    }

    /// <summary>
    /// DOM click listener that forwards the event to the main window singleton's search filter
    /// button handler. The event object itself is not read.
    /// </summary>
    public class SearchFilterButtonClickListener : DomEventListener
    {
        public SearchFilterButtonClickListener()
        {
        }

        public override void HandleEvent(DomEvent evt)
        {
            MainWindowController MWC = MainWindowController.getInstance();
            MWC.btnSearchFilter_Click();
        }

    }
}
