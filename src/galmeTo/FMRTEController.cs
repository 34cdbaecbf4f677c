/*
 * Base class for screens that edit game objects through a WebKit page. It keeps the edited object,
 * the page document and the top-bar links, and talks to the page only by evaluating JavaScript
 * strings. Edits come back through defaultSave, which splits a comma-separated key=value string
 * and writes each value into a dotted property path by reflection. Objects go to the page through
 * the set* table methods, which read bound properties by reflection, build row strings on the
 * calling thread and add them to an HTMLTable on the main thread. Column lists are either fixed or
 * read from application settings, which are filled with defaults and saved when they are empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

using ZalsaTia.GameObjects;

using MonoMac.WebKit;
using MonoMac.Foundation;
using FMRTE_MacOS;

namespace galmeTo
{
    /// <summary>
    /// Subclasses provide load and save for one kind of object. Neither constructor assigns iframe,
    /// so it has to be set before any helper that evaluates script or reads page elements is
    /// called.
    /// </summary>
    abstract class FMRTEController:IDisposable
    {
        /// <summary>
        /// Target of defaultSave when the caller passes no object. Only the four-argument
        /// constructor sets it; after the three-argument one it stays null until a subclass assigns
        /// it.
        /// </summary>
        protected ZalsaTia.GameObjects.BaseObject currentO = null;
        /// <summary>
        /// Stored by both constructors for use by subclasses; none of the helpers shown here reads
        /// it.
        /// </summary>
        protected string controller_HTML_ID;
        /// <summary>
        /// Script bridge object handed in at construction and kept for subclasses; the helpers in
        /// this class go through iframe instead.
        /// </summary>
        protected WebScriptObject scriptObject;
        
        /// <summary>
        /// Document that every script call and element lookup goes through. executarJS and
        /// getHTMLElementValue check it for null and show a message box. load, setAttributeValue,
        /// setAttributes and incAttributes call it with no check, so they throw if it is still
        /// null.
        /// </summary>
        protected DomHtmlDocument iframe = null;

        /// <summary>
        /// Gives access to the top bar links
        /// </summary>
        public ITopBarLinks topLinks = null;
        /// <summary>
        /// Carrega os dados de um determinado controller para a página HTML.
        /// </summary>
        public abstract void load();
        /// <summary>
        /// Guarda para memória os dados contidos na página HTML.
        /// </summary>
        public abstract void save();
        /// <summary>
        /// The only layout convertStringToDate accepts: two-digit day, two-digit month, four-digit
        /// year. This is the layout the page has to send for DateTime properties.
        /// </summary>
        public const string dateFormat = "dd/MM/yyyy";

        private bool disposed = false;

        /// <summary>
        /// Use this form when the controller has no single edited object. Any defaultSave call must
        /// then pass its own obj. Otherwise the null currentO makes every parameter fail inside
        /// setObjectPropertyValue and land in the returned failed list.
        /// </summary>
        public FMRTEController(string id, WebScriptObject s, ITopBarLinks topBarLinks)
        {
            controller_HTML_ID = id;
            scriptObject = s;
            this.topLinks = topBarLinks;
        }

        /// <summary>
        /// Use this form for a controller bound to one object; p becomes the default target of
        /// defaultSave.
        /// </summary>
        public FMRTEController(BaseObject p, string id, WebScriptObject s, ITopBarLinks topBarLinks)
        {
            currentO = p;
            controller_HTML_ID = id;
            scriptObject = s;
            this.topLinks = topBarLinks;
        }

        /// <summary>
        /// Resets all the GUI components of a FMRTEController instance when executed.
        /// </summary>
        public virtual void unload()
        {
        }

        public void Dispose()
        {
            try
            {
            }
            catch (Exception e)
            {
                ErrorLogger.createErrorLog(e);
            }
        }

        /// <summary>
        /// Clears a specified GUI element.
        /// </summary>
        /// <param name="elem">GUI element to be cleared.</param>
        protected void cleanGUIElement(HTMLElement elem)
        {
            // Disposes elem when it is non-null. Any exception is logged and shown in an "Unload
            // method error" box, so it never reaches the caller and unloading can continue with
            // the next element.
            try
            {
                if (elem != null)
                {
                    elem.Dispose();
                }
                elem = null;
            }
            catch (Exception ex)
            {
                ErrorLogger.createErrorLog(ex);
                MessageBox.Show(ex.Message, "Unload method error");
            }
        }

        /// <summary>
        /// Commmon methods that loads a object specified with an UID.
        /// </summary>
        /// <param name="uid">UID of the object to load.</param>
        public virtual void load(string uid, bool loading = false)
        {
            // The base version ignores uid and loading and only runs the page's onloadSearch
            // function. Overrides that load a real object can call it to start the page-side
            // search handling. There is no null check on iframe here.
            iframe.EvaluateWebScript("onloadSearch();");
        }

        /// <summary>
        /// Rfresh the object with most updated information
        /// </summary>
        /// <param name="userReloaded">flag that confirms that the user clicked in refresh button</param>
        public virtual void reload(bool userReloaded)
        {
            // Only puts the top bar back to its default state. topLinks has to be non-null,
            // because neither constructor checks the value passed in.
            topLinks.SetDefaultTopBar();
        }

        /// <summary>
        /// Method that dispatches a new event
        /// </summary>
        /// <param name="evt">event to dispatch</param>
        /// <param name="val">value of the event</param>
        public virtual void SubTabEvent(string evt, string val)
        {
        }

        /// <summary>
        /// Guarda os dados de um controller nas propriedades do objecto em memória
        /// </summary>
        /// <param name="str">string a fazer parse para guardar</param>
        /// <param name="ignoreItems">itens a incluir, mas que devem ser ignorados durante o save</param>
        /// <returns>String com os atributos que não foi possível guardar.</returns>
        protected string defaultSave(string str, List<string> ignoreItems)
        {
            string itemsIgnoredStr;
            // Passes a null object, so currentO is the target. It drops the ignored-items text and
            // always shows an outer error.
            return defaultSave(str, out itemsIgnoredStr, null, ignoreItems, true);
        }

        /// <summary>
        /// Guarda os dados de um controller nas propriedades do objecto em memória
        /// </summary>
        /// <param name="str">string a fazer parse para guardar</param>
        /// <param name="obj">objecto onde guardar as alterações</param>
        /// <param name="ignoreItems">itens a incluir, mas que devem ser ignorados durante o save</param>
        /// <param name="throwError">indica se deve mostrar o erro ou não</param>
        /// <returns>String com os atributos que não foi possível guardar.</returns>
        protected string defaultSave(string str, object obj = null, List<string> ignoreItems = null, bool throwError = true)
        {
            string itemsIgnoredStr;
            // Same as the core overload, but the text of the ignored items is thrown away. Use the
            // out overload when those items have to be sent back to the page.
            return defaultSave(str, out itemsIgnoredStr, obj, ignoreItems, throwError);
        }

        /// <summary>
        /// Guarda os dados de um controller nas propriedades do objecto em memória
        /// </summary>
        /// <param name="str">string a fazer parse para guardar</param>
        /// <param name="itemsIgnoredStr">string com items ignorados</param>
        /// <param name="obj">objecto onde guardar as alterações</param>
        /// <param name="ignoreItems">itens a incluir, mas que devem ser ignorados durante o save</param>
        /// <param name="throwError">indica se deve mostrar o erro ou não</param>
        /// <returns>String com os atributos que não foi possível guardar.</returns>
        protected string defaultSave(string str, out string itemsIgnoredStr, object obj = null, List<string> ignoreItems = null, bool throwError = true)
        {
            // With no explicit target, values are written into the controller's current object.
            if (obj == null)
            {
                obj = this.currentO;
            }

            // The out parameter has to be assigned on every path. It starts empty, so a failure
            // before the loop still returns an empty ignored list.
            itemsIgnoredStr = string.Empty;

            // sbNOK collects each raw parameter that could not be written, one per line through
            // AppendLine. sbIgnoredItems collects the skipped parameters, joined with commas.
            StringBuilder sbNOK = new StringBuilder();
            StringBuilder sbIgnoredItems = new StringBuilder();
            try
            {
                // Underscores in the whole string become dots, so a page key such as xClub_Name
                // reaches the property path Club.Name. Because this happens before the ignore
                // check, ignoreItems entries have to be written with dots, not underscores.
                string corrigidaWP = str.Replace('_', '.');
                // Commas separate parameters. A value that contains a comma is split as well, and
                // a resulting piece with no '=' is dropped by the length check below.
                string[] parametrosDevolvidos = corrigidaWP.Split(',');
                foreach (string parametro in parametrosDevolvidos)
                {
                    try
                    {
                        // Only the first two pieces are used, so for "xA=1=2" the value is "1".
                        string[] parametroKey_Value = parametro.Split('=');

                        // Pieces without '=' are skipped without being saved or reported. One
                        // example is the empty piece left by a trailing comma.
                        if (parametroKey_Value.Length < 2)
                        {
                            continue;
                        }

                        #region Remove ignored items from the SAVE

                        // do not process the ignored items (to be sent back)
                        if (ignoreItems != null && ignoreItems.Contains(parametroKey_Value[0]))
                        {
                            // The ignored parameter keeps its full key=value text, after the
                            // underscore replacement, and is re-joined with commas with no leading
                            // separator.
                            if (sbIgnoredItems.Length > 0)
                            {
                                sbIgnoredItems.Append(",");
                                sbIgnoredItems.Append(parametro);
                            }
                            else
                            {
                                sbIgnoredItems.Append(parametro);
                            }
                            continue;
                        }

                        #endregion

                        // The first character of the key is a prefix and is dropped, so "xAge" is
                        // looked up as the property Age. An empty key, as in "=5", makes Remove
                        // throw; the inner catch then records the parameter as failed.
                        string prop = parametroKey_Value[0].Remove(0, 1);
                        string value = parametroKey_Value[1];

                        // setObjectPropertyValue shows its own error box. A false result only adds
                        // the raw parameter to the failed list, and the loop goes on to the next
                        // one.
                        bool ok = setObjectPropertyValue(obj, prop, value);
                        if (!ok)
                        {
                            sbNOK.AppendLine(parametro);
                        }
                    }
                    catch
                    {
                        // Any other exception affects only this parameter, so one bad value never
                        // stops the remaining parameters from being saved.
                        sbNOK.AppendLine(parametro);
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached only by failures outside the per-parameter loop, for example when str is
                // null and Replace throws. throwError does not silence the boxes shown by
                // setObjectPropertyValue.
                if (throwError)
                {
                    MessageBox.Show(ex.Message, "Save method error");
                }
            }

            // Example trace: "xAge=25,xName_First=Ann,xSkip=1" with ignoreItems ["xSkip"] sets Age
            // and Name.First, puts "xSkip=1" in itemsIgnoredStr and returns an empty string when
            // both writes succeed.
            itemsIgnoredStr = sbIgnoredItems.ToString();
            return sbNOK.ToString();
        }

        /// <summary>
        /// Executa uma função javascript, caso exista conexão ao WebControl.
        /// </summary>
        /// <param name="func"></param>
        protected void executarJS(string func)
        {
            // Every failure is turned into a "JS Error" box, whether the iframe is missing or the
            // script call throws. Callers get no exception and no return value telling them the
            // script did not run.
            try
            {
                if (iframe != null)
                {
                    iframe.EvaluateWebScript(func);
                }
                else
                {
                    throw new Exception(StringResolver.ResolveString(982721189));
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "JS Error");
            }
        }

        /// <summary>
        /// Gets the value of the attribute to save.
        /// </summary>
        /// <param name="attributesToSave">paramenter string given </param>
        /// <param name="htmlID">html element id, to search the attribute from</param>
        /// <param name="separator">parameter that specifies the separator, default is ','</param>
        /// <returns></returns>
        protected string GetAttributeToSaveValue(string attributesToSave, string htmlID, string separator = ",")
        {
            // Finds the first occurrence of htmlID anywhere in the string, then the first '='
            // after it. The value runs to the next separator or to the end. Example: "xA=1,xB=22"
            // with "xB" gives i=5, '=' at 7, i=8, no later comma, end=10, result "22". If htmlID
            // is absent, i is -1 and IndexOf throws ArgumentOutOfRangeException.
            int i = attributesToSave.IndexOf(htmlID);
            i = attributesToSave.IndexOf("=", i) + 1;
            int end = attributesToSave.IndexOf(separator, i);
            // IndexOf from i cannot return a position before i, so end < i only happens when it
            // returns -1, meaning the value is the last one in the string.
            if (end < i)
            {
                end = attributesToSave.Length;
            }
            return attributesToSave.Substring(i, end - i);
        }
        /// <summary>
        /// Sets the value for the indicated element in the HTML.
        /// </summary>
        /// <param name="id">Id of HTML element.</param>
        /// <param name="val">Value to be set in the HTML element.</param>
        protected void setAttributeValue(string id, int val)
        {
            // Builds a setRating call with the id in single quotes and val as a number. The
            // closing text comes from the string resolver.
            iframe.EvaluateWebScript("setRating('" + id + "'," + val + StringResolver.ResolveString(982741127));
        }

        /// <summary>
        /// Manages the team player's attributes rating.
        /// </summary>
        /// <param name="tableID"> </param>
        /// <param name="val"></param>
        protected void setAttributes(string tableID, int val)
        {
            // Same call shape as setAttributeValue, but the target is a whole table through
            // setAttributesRating.
            iframe.EvaluateWebScript("setAttributesRating('" + tableID + "'," + val + StringResolver.ResolveString(982741127));
        }

        /// <summary>
        /// Manages the attributes rating of the player between 1 and 20
        /// </summary>
        /// <param name="tableID"> </param>
        /// <param name="val"></param>
        protected void incAttributes(string tableID, int val, int maxVal = 20)
        {
            // Passes maxVal as a third argument, 20 unless the caller overrides it, so the
            // page-side increment has an upper bound.
            iframe.EvaluateWebScript("incAttributesRating('" + tableID + "'," + val + "," + maxVal + StringResolver.ResolveString(982741127));
        }

        /// <summary>
        /// Gets the value from the specified element in the HTML.
        /// </summary>
        /// <param name="id">Id of HTML element.</param>
        /// <returns>Value from HTML element</returns>
        protected string getHTMLElementValue(string id)
        {
            // Returns the element's value attribute. It returns null after showing a box with the
            // id when iframe is null, when no element has that id (GetElementById then returns
            // null and the chained call throws), or on any other error. Callers must handle a null
            // result.
            string valor = null;
            try
            {
                if (this.iframe != null)
                {
                    valor = iframe.GetElementById(id).GetAttribute("value");
                }
                else
                {
                    throw new Exception(StringResolver.ResolveString(982721189));
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(StringResolver.ResolveString(982721334) + id + Environment.NewLine + ex.Message, "Json Error");
            }

            return valor;
        }

        /// <summary>
        /// Sets the value for the indicated element in the HTML.
        /// </summary>
        /// <param name="id">Id of HTML element.</param>
        /// <param name="val">Value to be set in the HTML element.</param>
        protected void setHTMLElementValue(string id, string val)
        {
            try
            {
                // Occurrences of a resolved string in val are replaced by an escaped quote before
                // val goes inside a single-quoted JavaScript argument. A null val throws here and
                // ends up in this method's error box.
                val = val.Replace(StringResolver.ResolveString(982735887), "\\'");
                if (this.iframe != null)
                {
                    // Goes through executarJS, which checks iframe again. Because of the check
                    // above, a missing iframe is reported by this method's box instead.
                    executarJS("setRow('" + id + "','" + val + StringResolver.ResolveString(982725189));
                }
                else
                {
                    throw new Exception(StringResolver.ResolveString(982721189));
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(StringResolver.ResolveString(982721334) + id + Environment.NewLine + 
                    " com o valor: " + Environment.NewLine + ex.Message, "HTML element error");
            }
        }

        /// <summary>
        /// Sets an object property value.
        /// </summary>
        /// <param name="obj">Object to be modified.</param>
        /// <param name="propPath">Path to the property in the object.</param>
        /// <param name="val">Value to be set in the property.</param>
        /// <returns>Returns true if value is valid and false in the opposite case.</returns>
        protected bool setObjectPropertyValue(object obj, string propPath, object val)
        {
            // Walks a dotted path one public property at a time, each looked up on the runtime
            // type of the current value. baseProp keeps the owner of the last segment so that
            // SetValue targets it. Example "Club.Name": baseProp=obj, prop=Club, aux=club; then
            // baseProp=club, prop=Name; the write goes to club.Name. A missing segment or a null
            // value part-way along throws, and the catch reports it and returns false.
            PropertyInfo prop;
            bool toReturn = false;
            string propName = propPath;
            try
            {
                object aux = obj;
                object baseProp = null;
                prop = null;
                foreach (string p in propPath.Split('.'))
                {
                    baseProp = aux;
                    prop = aux.GetType().GetProperty(p);
                    aux = prop.GetValue(aux, null);
                }
                if (prop != null)
                {
                    propName = prop.Name;
                    // The property type name is compared case-insensitively with a resolved name.
                    // For a match, val has to be an integer string: a new Nation is built from it,
                    // and a non-numeric or non-string val throws and returns false.
                    if (prop.PropertyType.Name.Equals(StringResolver.ResolveString(982719711), StringComparison.InvariantCultureIgnoreCase))
                    {
                        prop.SetValue(baseProp, new Nation(int.Parse(val as string)), null);
                    }
                    else if (prop.PropertyType.Name.Equals(typeof(DateTime).Name, StringComparison.InvariantCultureIgnoreCase))
                    {
                        DateTime dt;
                        // Dates are written only when val matches dateFormat exactly. A string
                        // that does not match leaves the property unchanged.
                        if (convertStringToDate(val as string, out dt))
                        {
                            prop.SetValue(baseProp, dt, null);
                        }
                    }
                    else
                    {
                        // Convert.ChangeType handles the other types, for example "25" into an
                        // int. It throws for Nullable<T> targets and for enums given as strings,
                        // and such a parameter is reported as failed.
                        prop.SetValue(baseProp, Convert.ChangeType(val, prop.PropertyType), null);
                    }
                    toReturn = true;
                }
                else
                {
                    toReturn = false;
                }
            }
            catch (System.Exception ex)
            {
                toReturn = false;
                // The box title holds propName, which is the last resolved property's name when
                // the walk got that far and the full path otherwise.
                MessageBox.Show(StringResolver.ResolveString(982735887) + val + StringResolver.ResolveString(982721470) + ex.Message, "Propriety error" + propName + StringResolver.ResolveString(982735887));
            }
            return toReturn;
        }

        //dateValue Convert to other date Format
        private bool convertStringToDate(string dateValue, out DateTime parsedDate)
        {
            // A null format provider means the current culture. The '/' in dateFormat is that
            // culture's date separator, so "dd/MM/yyyy" only accepts slashes where the current
            // culture uses them. On failure parsedDate is DateTime.MinValue.
            if (DateTime.TryParseExact(dateValue, dateFormat, null, System.Globalization.DateTimeStyles.None, out parsedDate))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the value from the indicated property in the object.
        /// </summary>
        /// <param name="obj">Object to be investigated</param>
        /// <param name="propPath">Path to the property in the oject.</param>
        /// <returns>Value in the indicated property.</returns>
        protected object getObjectPropertyValue(object obj, string propPath, bool throwExp = true)
        {
            // Unlike the setter, a missing segment does not stop the walk: aux stays on the same
            // object and the next segment is looked up there. If the last segment is missing, prop
            // ends null and null is returned with no message. The value is read again from
            // baseProp, the owner of the last segment.
            PropertyInfo prop;
            string propName = propPath;
            try
            {
                object aux = obj;
                object baseProp = null;
                prop = null;
                foreach (string p in propPath.Split('.'))
                {
                    baseProp = aux;
                    prop = aux.GetType().GetProperty(p);
                    if (prop != null)
                    {
                        aux = prop.GetValue(aux, null);
                    }
                }
                if (prop != null)
                {
                    propName = prop.Name;
                    if (prop.PropertyType.Name.Equals(StringResolver.ResolveString(982719711), StringComparison.InvariantCultureIgnoreCase))
                    {
                        return prop.GetValue(baseProp, null);
                    }
                    else
                    {
                        return prop.GetValue(baseProp, null);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // With throwExp false, errors such as a null part-way along the path return null
                // quietly; with true, a box is shown first. In neither case is the exception
                // rethrown.
                if (throwExp)
                {
                    MessageBox.Show(ex.Message, "Property \"" + propName + "\" doesn't exist in " + propPath);
                }
            }
            return null;
        }

        private ColumnInfo[] getStadiumColumns()
        {
            ColumnInfo[] toReturn = null;

            // Fixed stadium columns. The same array drives both the header list sent by
            // loadStadiumColumns and the cells built by setStadiums, so cell order always matches
            // header order.
            toReturn = new ColumnInfo[] {                 
                new ColumnInfo("calTag"), 
                new ColumnInfo(StringResolver.ResolveString(982743833)),
                new ColumnInfo("City"), 
                new ColumnInfo("Capacity"), 
                new ColumnInfo("Nation.Description"), };

            return toReturn;
        }

        private ColumnInfo[] getClubColumns(ClubColumns colsDestination = ClubColumns.search)
        {
            ColumnInfo[] toReturn = null;

            // Fixed club columns. setClubs builds its cells from this same list, and one of these
            // bindings gets special handling for the manager name.
            toReturn = new ColumnInfo[] { 
                new ColumnInfo("calTag"), 
                new ColumnInfo(StringResolver.ResolveString(982743833)), 
                new ColumnInfo(StringResolver.ResolveString(982713625)), 
                new ColumnInfo(StringResolver.ResolveString(982721594)),  
                new ColumnInfo(StringResolver.ResolveString(982719711)) };

            return toReturn;
        }

        private ColumnInfo[] getStaffColumns(PersonColumns colsDestination = PersonColumns.search)
        {
            ColumnInfo[] toReturn = null;

            // Only teamList uses the settings-driven staff list; search and other both get the
            // fixed list below.
            if (colsDestination == PersonColumns.teamList)
            {
                toReturn = getStaffColumns_TeamList();
            }
            else
            {
                toReturn = new ColumnInfo[] { 
                    new ColumnInfo("calTag"), 
                    new ColumnInfo(StringResolver.ResolveString(982743833), "Name"), 
                    new ColumnInfo("GuessName"),  
                    new ColumnInfo("Nationality.Description"), 
                    new ColumnInfo("Nationality2.Description"), 
                    new ColumnInfo("BestRole.Description", StringResolver.ResolveString(982721639)) };
            }

            return toReturn;
        }

        private ColumnInfo[] getPlayerColumns(PersonColumns colsDestination = PersonColumns.search)
        {
            string colName;
            ColumnInfo[] toReturn = null;
            if (colsDestination == PersonColumns.teamList)
            {
                toReturn = getPlayerColumns_TeamList();
            }
            else
            {
                #region Insert default columns

                // On first use, or once the saved list is emptied, the default search columns are
                // written to settings and saved to disk, so later calls read the stored list.
                if (AppPaths.Settings.SearchPlayersColumns == null || AppPaths.Settings.SearchPlayersColumns.Count == 0)
                {
                    AppPaths.Settings.SearchPlayersColumns = new List<string>();
                    AppPaths.Settings.SearchPlayersColumns.Add(StringResolver.ResolveString(982724936));
                    AppPaths.Settings.SearchPlayersColumns.Add("Name");
                    AppPaths.Settings.SearchPlayersColumns.Add("GuessName");
                    AppPaths.Settings.SearchPlayersColumns.Add("Nationality.Description");
                    AppPaths.Settings.SearchPlayersColumns.Add("Nationality2.Description");
                    AppPaths.Settings.SearchPlayersColumns.Add("Club");
                    AppPaths.Settings.SearchPlayersColumns.Add(StringResolver.ResolveString(982721639));
                    AppPaths.Settings.SearchPlayersColumns.Add(StringResolver.ResolveString(982735281));
                    AppPaths.Settings.SearchPlayersColumns.Add(StringResolver.ResolveString(982721679));
                    AppPaths.Settings.SearchPlayersColumns.Add(StringResolver.ResolveString(982721709));
                    AppPaths.Settings.SearchPlayersColumns.Add(StringResolver.ResolveString(982721741));

                    AppPaths.Settings.Save();
                }
                #endregion
                List<ColumnInfo> cols = new List<ColumnInfo>();
                // calTag is always the first column. It is added here and never stored in
                // settings, so user column lists cannot remove or reorder it.
                cols.Add(new ColumnInfo("calTag"));

                foreach (string columnbinding in AppPaths.Settings.SearchPlayersColumns)
                {
                    // Some stored setting names are mapped to different names, for example one
                    // resolved name becomes BestRole.Description. The mapped name is passed to
                    // ColumnInfo first and the stored name second; names that are not mapped are
                    // passed twice unchanged.
                    colName = columnbinding;
                    if (colName.Equals(StringResolver.ResolveString(982721639), StringComparison.InvariantCultureIgnoreCase))
                    {
                        colName = "BestRole.Description";
                    }
                    else if (colName.Equals(StringResolver.ResolveString(982721776), StringComparison.InvariantCultureIgnoreCase))
                    {
                        colName = StringResolver.ResolveString(982721791);
                    }
                    else if (colName.Equals("Name", StringComparison.InvariantCultureIgnoreCase))
                    {
                        colName = StringResolver.ResolveString(982743833);
                    }
                    else if (colName.Equals(StringResolver.ResolveString(982721679), StringComparison.InvariantCultureIgnoreCase))
                    {
                        colName = StringResolver.ResolveString(982720254);
                    }
                    else if (colName.Equals(StringResolver.ResolveString(982721709), StringComparison.InvariantCultureIgnoreCase))
                    {
                        colName = StringResolver.ResolveString(982721807);
                    }
                    else if (colName.Equals(StringResolver.ResolveString(982721741), StringComparison.InvariantCultureIgnoreCase))
                    {
                        colName = StringResolver.ResolveString(982721827);
                    }
                    cols.Add(new ColumnInfo(colName, columnbinding));
                }
                toReturn = cols.ToArray();
            }
            return toReturn;
        }

        /// <summary>
        /// Adds the staff columns definition to the specified HTML table.
        /// </summary>
        /// <param name="table"></param>
        protected void loadStaffColumns(string table, PersonColumns colsDestination = PersonColumns.search)
        {
            // table row selectable
            ColumnInfo[] cols = getStaffColumns(colsDestination);
            // Each column becomes an object literal with its header as columnID and isSelectable
            // true. Every entry is prefixed with a comma, so the text right after '[' starts with
            // one. Headers are inserted as-is between single quotes.
            string strCol = string.Empty;
            foreach (ColumnInfo cInfo in cols)
            {
                strCol = strCol + ",{'columnID':'" + cInfo.Header + "', 'isSelectable':true}";
            }
            executarJS("addColumns('" + table + "',[" + strCol + StringResolver.ResolveString(982725189));
        }

        /// <summary>
        /// Adds the player columns definition to the specified HTML table.
        /// </summary>
        /// <param name="table"></param>
        protected void loadPlayerColumns(string table, PersonColumns colsDestination = PersonColumns.search)
        {
            // table row selectable
            ColumnInfo[] cols = getPlayerColumns(colsDestination);
            string strCol = string.Empty;
            foreach (ColumnInfo cInfo in cols)
            {
                strCol = strCol + ",{'columnID':'" + cInfo.Header + "', 'isSelectable':true}";
            }
            executarJS("addColumns('" + table + "',[" + strCol + StringResolver.ResolveString(982725189));
        }

        /// <summary>
        /// Adds the stadium columns definition to the specified HTML table.
        /// </summary>
        /// <param name="table"></param>
        protected void loadStadiumColumns(string table)
        {
            // table row selectable
            ColumnInfo[] cols = getStadiumColumns();
            string strCol = string.Empty;
            foreach (ColumnInfo cInfo in cols)
            {
                strCol = strCol + ",{'columnID':'" + cInfo.Header + "', 'isSelectable':true}";
            }
            executarJS("addColumns('" + table + "',[" + strCol + StringResolver.ResolveString(982725189));
        }

        private ColumnInfo[] getStaffColumns_TeamList()
        {
            ColumnInfo col;
            List<ColumnInfo> cols = new List<ColumnInfo>();

            // As with the player search list, missing or empty team staff columns are replaced by
            // defaults, which are saved right away.
            if (AppPaths.Settings.TeamStaffColumns == null || AppPaths.Settings.TeamStaffColumns.Count == 0)
            {
                AppPaths.Settings.TeamStaffColumns = new List<string>();
                AppPaths.Settings.TeamStaffColumns.Add(StringResolver.ResolveString(982721983));
                AppPaths.Settings.TeamStaffColumns.Add("Name");
                AppPaths.Settings.TeamStaffColumns.Add("GuessName");
                AppPaths.Settings.TeamStaffColumns.Add("Nationality.Description");
                AppPaths.Settings.TeamStaffColumns.Add("Nationality2.Description");
                AppPaths.Settings.TeamStaffColumns.Add("Licence");
                AppPaths.Settings.TeamStaffColumns.Add(StringResolver.ResolveString(982719711));
                AppPaths.Settings.Save();
            }

            foreach (string bind in AppPaths.Settings.TeamStaffColumns)
            {
                // Null or empty entries in the stored list are skipped, so they produce no column.
                if (bind != null && bind != string.Empty)
                {
                    col = new ColumnInfo();
                    col.Binding = bind;

                    if (bind.Contains('.'))
                    {
                        // For dotted bindings the label key is built with dots turned into
                        // slashes, and the slashed binding is the fallback. Example:
                        // Nationality.Description falls back to "Nationality/Description", which
                        // the trimming below reduces to "Description".
                        col.Header = AppWindows.mainFrm.getString("FMRTE_" + bind.Replace('.', '/') + "_HEADERLABEL", bind.Replace('.', '/'));
                    }
                    else
                    {
                        // Undotted staff bindings are looked up under the "col" key prefix, while
                        // player bindings use "Pcol". The same binding can therefore get different
                        // headers in the two tables.
                        col.Header = AppWindows.mainFrm.getString("FMRTE_col" + bind + "_HEADERLABEL", bind);
                    }

                    if (bind == StringResolver.ResolveString(982735281) || bind == StringResolver.ResolveString(982721776))
                    {
                        // Two resolved bindings get the current currency symbol in parentheses
                        // after the header, so the money columns show their unit.
                        col.Header = col.Header + " (" + ZalsaTia.Converters.CurrencyConverter.GetCurrentCurrencySymb(false) + StringResolver.ResolveString(982741127);
                        col.Binding = bind;
                    }
                    else if (bind.Equals(StringResolver.ResolveString(982724936)))
                    {
                        // One resolved binding gets a fixed resolved header instead of the
                        // looked-up label.
                        col.Header = StringResolver.ResolveString(982721973);
                    }
                    else
                    {
                        col.Binding = bind;
                    }

                    // The header is cut to the text after its last '|' and then after its last
                    // '/'. Example: "A|B/C" becomes "B/C" and then "C".
                    int lastIndex = col.Header.LastIndexOf('|');
                    if (lastIndex != -1)
                    {
                        col.Header = col.Header.Substring(lastIndex + 1);
                    }
                    lastIndex = col.Header.LastIndexOf('/');
                    if (lastIndex != -1)
                    {
                        col.Header = col.Header.Substring(lastIndex + 1);
                    }

                    cols.Add(col);
                }
            }

            return cols.ToArray();
        }
        private ColumnInfo[] getPlayerColumns_TeamList()
        {
            ColumnInfo col;
            List<ColumnInfo> cols = new List<ColumnInfo>();

            if (AppPaths.Settings.TeamPlayersColumns == null || AppPaths.Settings.TeamPlayersColumns.Count == 0)
            {
                // Default team player columns, used when settings hold none. As with staff, they
                // are saved right away so the list persists.
                AppPaths.Settings.TeamPlayersColumns = new List<string>();
                AppPaths.Settings.TeamPlayersColumns.Add(StringResolver.ResolveString(982722049));
                AppPaths.Settings.TeamPlayersColumns.Add("Name");
                AppPaths.Settings.TeamPlayersColumns.Add(StringResolver.ResolveString(982721679));
                AppPaths.Settings.TeamPlayersColumns.Add("Club");
                AppPaths.Settings.TeamPlayersColumns.Add("Nationality.Description");
                AppPaths.Settings.TeamPlayersColumns.Add("Nationality2.Description");
                AppPaths.Settings.TeamPlayersColumns.Add("GuessName");
                AppPaths.Settings.TeamPlayersColumns.Add(StringResolver.ResolveString(982722076));
                AppPaths.Settings.TeamPlayersColumns.Add(StringResolver.ResolveString(982735281));
                AppPaths.Settings.Save();
            }

            foreach (string bind in AppPaths.Settings.TeamPlayersColumns)
            {
                if (bind != null && bind != string.Empty)
                {
                    col = new ColumnInfo();
                    col.Binding = bind;

                    if (bind.Contains('.'))
                    {
                        // Same label-key scheme as for team staff, with dots replaced by slashes
                        // for both key and fallback.
                        col.Header = AppWindows.mainFrm.getString("FMRTE_" + bind.Replace('.', '/') + "_HEADERLABEL", bind.Replace('.', '/'));
                    }
                    else
                    {
                        // Undotted player bindings use the "Pcol" label prefix.
                        col.Header = AppWindows.mainFrm.getString("FMRTE_Pcol" + bind + "_HEADERLABEL", bind);
                    }

                    if (bind == StringResolver.ResolveString(982735281) || bind == StringResolver.ResolveString(982721776))
                    {
                        // Money columns show the current currency symbol, as in the staff team
                        // list.
                        col.Header = col.Header + " (" + ZalsaTia.Converters.CurrencyConverter.GetCurrentCurrencySymb(false) + StringResolver.ResolveString(982741127);
                        col.Binding = bind;
                    }
                    else if (bind.Equals(StringResolver.ResolveString(982724936)))
                    {
                        col.Header = StringResolver.ResolveString(982721973);
                    }
                    else
                    {
                        col.Binding = bind;
                    }

                    // Same '|' and then '/' trimming as for staff headers.
                    int lastIndex = col.Header.LastIndexOf('|');
                    if (lastIndex != -1)
                    {
                        col.Header = col.Header.Substring(lastIndex + 1);
                    }
                    lastIndex = col.Header.LastIndexOf('/');
                    if (lastIndex != -1)
                    {
                        col.Header = col.Header.Substring(lastIndex + 1);
                    }

                    cols.Add(col);
                }
            }

            return cols.ToArray();
        }


        /// <summary>
        /// Adds the club columns definition to the specified HTML table.
        /// </summary> 
        protected void loadClubColumns(string table, ClubColumns colsDestination = ClubColumns.search)
        {
            // table row selectable
            ColumnInfo[] cols = getClubColumns(colsDestination);
            // Same JavaScript shape as the other column loaders, built from the club column list.
            string strCol = string.Empty;
            foreach (ColumnInfo cInfo in cols)
            {
                strCol = strCol + ",{'columnID':'" + cInfo.Header + "', 'isSelectable':true}";
            }
            executarJS("addColumns('" + table + "',[" + strCol + StringResolver.ResolveString(982725189));
        }


        /// <summary>
        /// Passed to the club column helpers; the shown code builds the same club columns for
        /// either value.
        /// </summary>
        public enum ClubColumns
        {
            search,
            other
        }

        /// <summary>
        /// teamList selects the settings-driven team lists. For staff, search and other both give
        /// the fixed list; for players, both give the settings-driven search list.
        /// </summary>
        public enum PersonColumns
        {
            search,
            teamList,
            other
        }

        /// <summary>
        /// Wrapping error of the HtmlTable javascript usage
        /// </summary>
        /// <param name="stadiums"></param>
        /// <param name="table"></param>
        protected void setStadiums(List<Stadium> stadiums, string table)
        {
            // Clears the table synchronously on the main thread, and returns early when there is
            // nothing to show. Rows are then built on the calling thread, and adding them is
            // queued on the main thread with BeginInvokeOnMainThread, so the method returns before
            // the rows appear. The cast to NSObject gives access to those thread helpers; a null
            // iframe throws here and ends in the error box.
            string toPopulate;
            object prop;
            try
            {
                // clear previous data
                ((NSObject)iframe).InvokeOnMainThread(() =>
                {
                    executarJS("clearTableData('" + table + StringResolver.ResolveString(982725189));
                });
                if (stadiums == null || stadiums.Count == 0)
                {
                    return;
                }
                ColumnInfo[] cols = getStadiumColumns();

                List<RowInfo> htmlRows = new List<RowInfo>();
                foreach (Stadium t in stadiums)
                {
                    toPopulate = string.Empty;

                    foreach (ColumnInfo cInfo in cols)
                    {
                        // check if this is a basic field of the studium
                        prop = getObjectPropertyValue(t, cInfo.Binding, false);

                        if (prop is string)
                        {
                            // Strings are HTML-encoded, other values use their ToString text and
                            // nulls become ''. Every cell ends with a comma, so a row of two cells
                            // looks like "'Old Park','5000',".
                            toPopulate = toPopulate + "'" + ZalsaTia.Converters.HTMLConverter.HtmlEncode((string)prop) + "',";
                        }
                        else if (prop != null)
                        {
                            toPopulate = toPopulate + "'" + prop + "',";
                        }
                        else
                        {
                            toPopulate += @"'',";
                        }
                    }
                    // Each row carries the stadium's ID; AddRow later receives it as a string
                    // through concatenation with an empty string.
                    htmlRows.Add(new RowInfo(toPopulate, t.ID));
                }

                ((NSObject)iframe).BeginInvokeOnMainThread(() =>
                {
                    // Runs on the main thread, after the clearing call queued earlier has
                    // finished. The HTMLTable is disposed once all rows are added, and then the
                    // page scripts resize rows, select the first row and run resolved follow-up
                    // scripts.
                    HTMLTable tableHTML = new HTMLTable(iframe, table);

                    foreach (RowInfo hRow in htmlRows)
                        tableHTML.AddRow(hRow.HTML, string.Empty + hRow.UID);
                    // to improve performance
                    tableHTML.Dispose();
                    // update rows grid size
                    executarJS("resizeRows('" + table + StringResolver.ResolveString(982720832));
                    // select first row
                    executarJS("selectFirstRow('" + table + StringResolver.ResolveString(982725189));
                    // The number passed here is the count of the input list.
                    executarJS(StringResolver.ResolveString(982720848) + stadiums.Count + StringResolver.ResolveString(982725189));
                    executarJS(StringResolver.ResolveString(982720885));
                    executarJS(StringResolver.ResolveString(982720915));
                    executarJS(StringResolver.ResolveString(982720951));
                });
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error Show Stadium Search");
                ErrorLogger.createErrorLog(ex);
            }
        }

        /// <summary>
        /// Wrapping error of the HtmlTable javascript usage
        /// </summary>
        /// <param name="clubs"></param>
        /// <param name="table"></param>
        protected void setClubs(List<Club> clubs, string table)
        {
            object prop;
            string toPopulate;

            try
            {
                // clear previous data
                ((NSObject)iframe).InvokeOnMainThread(() =>
                {
                    executarJS("clearTableData('" + table + StringResolver.ResolveString(982725189));
                });
                if (clubs == null || clubs.Count == 0)
                {
                    return;
                }

                ColumnInfo[] cols = getClubColumns();

                List<RowInfo> htmlRows = new List<RowInfo>();
                foreach (Club t in clubs)
                {
                    toPopulate = string.Empty;
                    foreach (ColumnInfo cInfo in cols)
                    {
                        prop = null;
                        // For one resolved binding the cell shows the first-team manager's
                        // displayed name. With no manager, or a null name, it falls back to the
                        // normal reflection lookup on the binding.
                        if (cInfo.Binding.Equals(StringResolver.ResolveString(982721594)))
                        {
                            if (t.FirstTeamManager != null)
                            {
                                prop = t.FirstTeamManager.DisplayedName;
                            }
                            else
                            {
                                prop = null;
                            }
                        }
                        if (prop == null)
                        {
                            // Quiet lookup: unreadable bindings give an empty cell instead of a
                            // box.
                            prop = getObjectPropertyValue(t, cInfo.Binding, false);
                        }

                        if (prop is string)
                        {
                            toPopulate = toPopulate + "'" + ZalsaTia.Converters.HTMLConverter.HtmlEncode((string)prop) + "',";
                        }
                        else if (prop != null)
                        {
                            toPopulate = toPopulate + "'" + prop + "',";
                        }
                        else
                        {
                            toPopulate += @"'',";
                        }
                    }
                    htmlRows.Add(new RowInfo(toPopulate, t.ID));
                }

                ((NSObject)iframe).BeginInvokeOnMainThread(() =>
                {
                    HTMLTable tableHTML = new HTMLTable(iframe, table);

                    foreach (RowInfo hRow in htmlRows)
                        tableHTML.AddRow(hRow.HTML, string.Empty + hRow.UID);
                    // to improve performance
                    tableHTML.Dispose();
                    // update rows grid size
                    executarJS("resizeRows('" + table + StringResolver.ResolveString(982728653));
                    // select first row
                    executarJS("selectFirstRow('" + table + StringResolver.ResolveString(982725189));
                    executarJS(StringResolver.ResolveString(982728695) + clubs.Count + StringResolver.ResolveString(982725189));
                    executarJS(StringResolver.ResolveString(982720537));
                    executarJS(StringResolver.ResolveString(982720564));
                    executarJS(StringResolver.ResolveString(982720597));
                });
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error Show Clubs Search");
                ErrorLogger.createErrorLog(ex);
            }
        }

        /// <summary>
        /// Wrapping error of the HtmlTable javascript usage
        /// </summary>
        /// <param name="staffMembers"></param>
        /// <param name="table"></param>
        protected void setStaffMembers(List<Staff> staffMembers, string table, PersonColumns colsDestination = PersonColumns.search)
        {
            // Same clear, build and queue sequence as setStadiums, using the staff column list
            // chosen by colsDestination.
            try
            {
                #region Clear Un-updated table data
                // clear previous data
                ((NSObject)iframe).InvokeOnMainThread(() =>
                {
                    executarJS("clearTableData('" + table + StringResolver.ResolveString(982725189));
                });
                if (staffMembers == null || staffMembers.Count == 0)
                {
                    return;
                }

                int ageStaff;
                string toPopulate;
                object prop;
                ColumnInfo[] cols = getStaffColumns(colsDestination);

                List<RowInfo> htmlRows = new List<RowInfo>();
                foreach (Staff t in staffMembers)
                {
                    ageStaff = t.Age;
                    // age range validator
                    if (ageStaff < 10 || ageStaff > 100)
                    {
                        continue;
                    }
                    toPopulate = string.Empty;

                    foreach (ColumnInfo cInfo in cols)
                    {
                        // check if this is a basic field of the player
                        prop = getObjectPropertyValue(t, cInfo.Binding, true);

                        if (prop is string)
                        {
                            toPopulate = toPopulate + "'" + ZalsaTia.Converters.HTMLConverter.HtmlEncode((string)prop) + "',";
                        }
                        else
                        {
                            toPopulate = toPopulate + "'" + prop + "',";
                        }
                    }

                    // Row id is the staff member's ID, used by the page to identify the row.
                    htmlRows.Add(new RowInfo(toPopulate, t.ID));
                }
                #endregion

                #region Update Table with data ready to get to back thread Drawing UI object)
                ((NSObject)iframe).BeginInvokeOnMainThread(() =>
                {
                    HTMLTable tableHTML = new HTMLTable(iframe, table);

                    foreach (RowInfo hRow in htmlRows)
                        tableHTML.AddRow(hRow.HTML, string.Empty + hRow.UID);
                    // to improve performance
                    tableHTML.Dispose();
                    // update rows grid size
                    executarJS("resizeRows('" + table + StringResolver.ResolveString(982720988));
                    // select first row
                    executarJS("selectFirstRow('" + table + StringResolver.ResolveString(982725189));
                    executarJS(StringResolver.ResolveString(982721002) + staffMembers.Count + StringResolver.ResolveString(982725189));
                    executarJS(StringResolver.ResolveString(982721036));
                    executarJS(StringResolver.ResolveString(982721063));
                    executarJS(StringResolver.ResolveString(982721096));
                });
                #endregion
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error Show Staff Members");
                ErrorLogger.createErrorLog(ex);
            }
        }

        /// <summary>
        /// Wrapping error of the HtmlTable javascript usage
        /// </summary>
        /// <param name="players"></param>
        /// <param name="table"></param>
        protected void setPlayers(List<Player> players, string table, PersonColumns colsDestination = PersonColumns.search)
        {
            // Same clear, build and queue sequence as setStaffMembers, with no age filter.
            try
            {
                #region Clear Un-updated table data
                // clear previous data
                ((NSObject)iframe).InvokeOnMainThread(() =>
                {
                    executarJS("clearTableData('" + table + StringResolver.ResolveString(982725189));
                });
                if (players == null || players.Count == 0)
                {
                    return;
                }
                string toPopulate;
                object prop;
                // For the search table this list comes from settings, so the set and order of
                // cells follow the user's stored columns after calTag.
                ColumnInfo[] cols = getPlayerColumns(colsDestination);

                List<RowInfo> htmlRows = new List<RowInfo>();
                foreach (Player p in players)
                {
                    toPopulate = string.Empty;
                    foreach (ColumnInfo cInfo in cols)
                    {
                        // As with staff, failed reads show a box and nulls become empty cells.
                        prop = getObjectPropertyValue(p, cInfo.Binding, true);

                        if (prop is string)
                        {
                            toPopulate = toPopulate + "'" + ZalsaTia.Converters.HTMLConverter.HtmlEncode((string)prop) + "',";
                        }
                        else
                        {
                            toPopulate = toPopulate + "'" + prop + "',";
                        }
                    }

                    // Row id is the player's ID.
                    htmlRows.Add(new RowInfo(toPopulate, p.ID));
                }
                #endregion

                #region Update Table with data ready to get to back thread Drawing UI object)
                ((NSObject)iframe).BeginInvokeOnMainThread(() =>
                {
                    // Same main-thread table fill as the other set* methods. After the shared
                    // follow-up scripts it also installs the page's row-click handler on this
                    // table.
                    HTMLTable tableHTML = new HTMLTable(iframe, table);

                    foreach (RowInfo hRow in htmlRows)
                        tableHTML.AddRow(hRow.HTML, string.Empty + hRow.UID);
                    // to improve performance
                    tableHTML.Dispose();
                    // update rows grid size
                    executarJS("resizeRows('" + table + StringResolver.ResolveString(982720631));
                    // select first row
                    executarJS("selectFirstRow('" + table + StringResolver.ResolveString(982725189));
                    executarJS(StringResolver.ResolveString(982720645) + players.Count + StringResolver.ResolveString(982725189));
                    executarJS(StringResolver.ResolveString(982720681));
                    executarJS(StringResolver.ResolveString(982720710));
                    executarJS(StringResolver.ResolveString(982720745));
                    // handler click (skips the unordering of the table)
                    executarJS("handlerRowClick('" + table + StringResolver.ResolveString(982720814));
                });
                #endregion
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error Show Player Search");
                ErrorLogger.createErrorLog(ex);
            }
        }
    }
}
