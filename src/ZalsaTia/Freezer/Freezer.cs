/*
 * Keeps chosen players' data fixed by saving a snapshot of it as XML and writing that snapshot
 * back onto the player at each refresh. FrozePlayer turns a Player's generic fields, reflected
 * attribute groups, positions and move bits into XML. It saves that XML to a file under
 * CAchanges/<base year> in the app support folder, and also into a memory stream keyed by the
 * player's memory address. It then adds the ID to a persisted config. loadData rebuilds the
 * ID-to-file map from that folder and, when startup freezing is on, reloads the streams for the
 * IDs in the config. RefreshPlayers locks the snapshot dictionary and replays each stream through
 * loadPlayerByStream, which checks type markers in memory and walks the XML recursively to set
 * Player or PlayerStaff properties, optionally only raising values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalsaTia.GameObjects;
using System.IO;
using System.Xml;

namespace ZalsaTia.Freezer
{
    class Freezer
    {
        /// <summary>
        /// Snapshots of frozen players, keyed by memory address rather than by ID; each value holds
        /// a whole XML document. RefreshPlayers, AddPlayer, AddTeam and RemPlayer lock on this
        /// dictionary object, and loadData replaces it with a new one.
        /// </summary>
        private Dictionary<int, MemoryStream> FrozenPlayers = new Dictionary<int, MemoryStream>();
        /// <summary>
        /// Maps a player ID to the path of that player's saved XML file, whether or not the player
        /// is frozen now; FrozePlayer replaces an existing entry, while loadData only adds.
        /// </summary>
        private Dictionary<int, string> AllPlayers = new Dictionary<int, string>();
        /// <summary>
        /// RefreshPlayers restores snapshots only while this equals the session's base year;
        /// nothing in this class assigns it.
        /// </summary>
        internal static int saveID = 0;
		internal static int REFRESH_INTERVAL_SECS = 5;
        /// <summary>
        /// This class only ever clears the flag: when the game date moves backwards, or when saveID
        /// differs from the base year.
        /// </summary>
        internal static bool isRunning = false;

        /// <summary>
        /// Settings read from config.xml; its FrozenPlayers list holds the IDs to freeze again at
        /// startup. loadConfigFile leaves it non-null even when the file is missing.
        /// </summary>
        public FreezerConfig Config = null;

		/// <summary>
		/// Cell names, or Section.Cell pairs, that loadXMLFileAux must not restore. RefreshPlayers
		/// reloads it from the settings before each pass, and loadXMLFileAux uses it without a null
		/// check.
		/// </summary>
		private List<string> attributesToIgnore;
		/// <summary>
		/// Latest game date seen by RefreshPlayers; the default minimum value lets the first
		/// refresh through.
		/// </summary>
		public static DateTime lastUpdateDT = default(DateTime);

		internal Freezer() { }

		internal static Freezer _instance = null;

        /// <summary>
        /// Creates the shared instance on the first call; every later call returns that same
        /// object.
        /// </summary>
        internal static Freezer GetInstance()
        {
            if (_instance == null)
            {
                _instance = new Freezer();
            }
            return _instance;
        }

        /// <summary>
        /// Snapshots one player once: when the player's memory address is already a key, the file,
        /// the stream, AllPlayers and the config are all left untouched. Any exception, from I/O or
        /// from reading the player's properties, is logged and not rethrown.
        /// </summary>
        private void FrozePlayer(Player p)
        {
            try
            {
                if (!this.FrozenPlayers.ContainsKey(p.MemoryAddress))
                {
                    // Files are grouped in one folder per base year; loadData and the config
                    // methods rebuild this same path to find them again.
                    if (!Directory.Exists(Path.Combine(AppPaths.EnsureAppSupportFolder(), "CAchanges")))
                    {
                        Directory.CreateDirectory(Path.Combine(AppPaths.EnsureAppSupportFolder(), "CAchanges"));
                    }
                    if (!Directory.Exists(Path.Combine(AppPaths.EnsureAppSupportFolder(), "CAchanges", "" + GameSession2.GetBaseYear())))
                    {
                        Directory.CreateDirectory(Path.Combine(AppPaths.EnsureAppSupportFolder(), "CAchanges", "" + GameSession2.GetBaseYear()));
                    }
                    string fDir = Path.Combine(AppPaths.EnsureAppSupportFolder(), "CAchanges", "" + GameSession2.GetBaseYear());
                    // The file is named by player ID, e.g. ID 1234 gives 1234.xml; loadData needs
                    // a name that parses as a number to map files back to players.
                    string fname = Path.Combine(fDir, "" + p.ID + ".xml");
                    XmlDocument doc = new XmlDocument();
                    // Layout: body > thead > the Generic, Attributes, Positions and PreferedMoves
                    // sections. Each leaf holds its data in a single value attribute; the loaders
                    // apply every attribute of a leaf, and each leaf written here has exactly one.
                    XmlElement root = doc.CreateElement(string.Empty, "body", string.Empty);

                    root.SetAttribute("xmlns", "http://galmeTo.net");

                    doc.AppendChild(root);

                    XmlElement Player = doc.DocumentElement;

                    // The thead row is the first child of the root, which loadPlayerByStream reads
                    // as root.FirstChild.
                    XmlElement row = doc.CreateElement("thead");

                    // Generic holds scalar fields stored as text; the loaders match these element
                    // names case-insensitively to assign each field back.
                    XmlElement gen = doc.CreateElement("Generic");
                    XmlElement genElem = doc.CreateElement("Name");
                    genElem.SetAttribute("value", p.DisplayedName);
                    gen.AppendChild(genElem);
                    genElem = doc.CreateElement("ID");
                    genElem.SetAttribute("value", "" + p.ID);
                    gen.AppendChild(genElem);
                    genElem = doc.CreateElement("NationalityID");
                    genElem.SetAttribute("value", "" + p.Nation.ID);
                    gen.AppendChild(genElem);
                    genElem = doc.CreateElement("Born");
                    genElem.SetAttribute("value", "" + p.Born.ToShortDateString());
                    gen.AppendChild(genElem);
                    genElem = doc.CreateElement("WorldReputation");
                    genElem.SetAttribute("value", "" + p.WorldReputation);
                    gen.AppendChild(genElem);
                    genElem = doc.CreateElement("HomeReputation");
                    genElem.SetAttribute("value", "" + p.HomeReputation);
                    gen.AppendChild(genElem);
                    genElem = doc.CreateElement("CurrentReputation");
                    genElem.SetAttribute("value", "" + p.CurrentReputation);
                    gen.AppendChild(genElem);
                    genElem = doc.CreateElement("PA");
                    genElem.SetAttribute("value", "" + p.PA);
                    gen.AppendChild(genElem);
                    genElem = doc.CreateElement("CA");
                    genElem.SetAttribute("value", "" + p.CA);
                    gen.AppendChild(genElem);
                    genElem = doc.CreateElement("AskValue");
                    genElem.SetAttribute("value", "" + p.AskValue);
                    gen.AppendChild(genElem);
                    genElem = doc.CreateElement("Height");
                    genElem.SetAttribute("value", "" + p.Height);
                    gen.AppendChild(genElem);
                    genElem = doc.CreateElement("Weight");
                    genElem.SetAttribute("value", "" + p.Weight);
                    gen.AppendChild(genElem);

                    row.AppendChild(gen);

                    // Each attribute group becomes an element named after its runtime type, with
                    // one child per public property. On load, that section name is looked up both
                    // as a Player property and in a fixed list of six names, so a cell is restored
                    // only when the type name equals the matching Player property name.
                    gen = doc.CreateElement("Attributes");
                    Type type = p.GoalKeeperAttributes.GetType();
                    genElem = doc.CreateElement(type.Name);
                    foreach (var prop in type.GetProperties())
                    {
                        XmlElement cell = doc.CreateElement(prop.Name);
                        // Values are stored as their ToString text; a null property value becomes
                        // an empty string.
                        cell.SetAttribute("value", "" + prop.GetValue(p.GoalKeeperAttributes, null));
                        genElem.AppendChild(cell);
                    }
                    gen.AppendChild(genElem);
                    type = p.TechnicalAttributes.GetType();
                    genElem = doc.CreateElement(type.Name);
                    foreach (var prop in type.GetProperties())
                    {
                        XmlElement cell = doc.CreateElement(prop.Name);
                        cell.SetAttribute("value", "" + prop.GetValue(p.TechnicalAttributes, null));
                        genElem.AppendChild(cell);
                    }
                    gen.AppendChild(genElem);

                    type = p.MentalAttributes.GetType();
                    genElem = doc.CreateElement(type.Name);
                    foreach (var prop in type.GetProperties())
                    {
                        XmlElement cell = doc.CreateElement(prop.Name);
                        cell.SetAttribute("value", "" + prop.GetValue(p.MentalAttributes, null));
                        genElem.AppendChild(cell);
                    }
                    gen.AppendChild(genElem);
                    type = p.PhysicalAttributes.GetType();
                    genElem = doc.CreateElement(type.Name);
                    foreach (var prop in type.GetProperties())
                    {
                        XmlElement cell = doc.CreateElement(prop.Name);
                        cell.SetAttribute("value", "" + prop.GetValue(p.PhysicalAttributes, null));
                        genElem.AppendChild(cell);
                    }
                    gen.AppendChild(genElem);
                    type = p.HiddenAttributes.GetType();
                    genElem = doc.CreateElement(type.Name);
                    foreach (var prop in type.GetProperties())
                    {
                        XmlElement cell = doc.CreateElement(prop.Name);
                        cell.SetAttribute("value", "" + prop.GetValue(p.HiddenAttributes, null));
                        genElem.AppendChild(cell);
                    }
                    gen.AppendChild(genElem);
                    type = p.PersonalityAttributes.GetType();
                    genElem = doc.CreateElement(type.Name);
                    foreach (var prop in type.GetProperties())
                    {
                        XmlElement cell = doc.CreateElement(prop.Name);
                        cell.SetAttribute("value", "" + prop.GetValue(p.PersonalityAttributes, null));
                        genElem.AppendChild(cell);
                    }
                    gen.AppendChild(genElem);

                    row.AppendChild(gen);

                    // Positions are written as direct children with no type-named wrapper; their
                    // parent name, Positions, is not in the loaders' section list, so they are
                    // saved but never restored.
                    gen = doc.CreateElement("Positions");
                    type = p.Positions.GetType();
                    foreach (var prop in type.GetProperties())
                    {
                        XmlElement cell = doc.CreateElement(prop.Name);
                        cell.SetAttribute("value", "" + prop.GetValue(p.Positions, null));
                        gen.AppendChild(cell);
                    }
                    row.AppendChild(gen); row.AppendChild(gen);

                    // PreferedMoves is also saved only: its parent name matches neither loader
                    // branch.
                    gen = doc.CreateElement("PreferedMoves");
                    long moves = p.PreferedMoves;
                    genElem = doc.CreateElement("Value");
                    genElem.SetAttribute("value", "" + moves);
                    gen.AppendChild(genElem);
                    // Worked example: on a little-endian machine, moves = 5 gives byte 0 =
                    // 00000101, so bit_0 and bit_2 are True and bit_1 is False; BitArray counts
                    // bits from the lowest bit of the first byte.
                    byte[] byteArray = BitConverter.GetBytes(moves);
                    var array = new System.Collections.BitArray(byteArray);
                    // Only the low 48 of the 64 bits are written, bit_0 to bit_47; bitStatus - 1
                    // is just x.
                    for (int x = 0; x < 48; x++)
                    {
                        genElem = doc.CreateElement("bit_" + x);
                        int bitStatus = x + 1;
                        if (array[bitStatus - 1] == true)
                        {
                            genElem.SetAttribute("value", "True");
                        }
                        else
                        {
                            genElem.SetAttribute("value", "False");
                        }
                        gen.AppendChild(genElem);
                    }
                    row.AppendChild(gen);

                    Player.AppendChild(row);

                    // The document is saved twice: to disk for later sessions, and to memory for
                    // the refresh loop, which reads only the stream.
                    doc.Save(fname);
                    MemoryStream stream = new MemoryStream();
                    // Save leaves the stream positioned at its end; loadPlayerByStream sets
                    // Position back to 0 before each read.
                    doc.Save(stream);
                    // Add cannot collide here, because the ContainsKey check above already ruled
                    // out this address.
                    this.FrozenPlayers.Add(p.MemoryAddress, stream);

                    int pID = p.ID;
                    // Replaces any older path for this ID, since Add on its own would throw when
                    // the same ID is snapshotted again after being unfrozen.
                    if (this.AllPlayers.ContainsKey(pID))
                    { this.AllPlayers.Remove(pID); }
                    this.AllPlayers.Add(pID, fname);

                    // The ID is added to the persisted freeze list only once, and the config file
                    // is rewritten only then; with no loaded config list, the player stays frozen
                    // for this session only.
                    if(Config != null && Config.FrozenPlayers != null)
                    {
                        if(!Config.FrozenPlayers.Contains(p.ID))
                        {
                            Config.FrozenPlayers.Add(p.ID);
                            saveConfigFile();
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // Errors here are logged rather than shown, so a failed freeze shows up only
                // because Contains stays false.
                ErrorLogger.createErrorLog(err);
            }
        }

        /// <summary>
        /// Applies one snapshot stream to whatever object is at p's address; anything else at that
        /// address is ignored. Every exception is swallowed, so a failure quietly ends this one
        /// restore and RefreshPlayers goes on to the next entry.
        /// </summary>
        private void loadPlayerByStream(MemoryStream stream, Player p)
        {
            try
            {
                if (p != null)
                {
                    // Two ints read at fixed offsets from the object's address tell a player
                    // record from a staff record.
                    int playerMarker = ProcessMemory.ReadInt32(p.MemoryAddress + OffsetTable4.TableOffset23);
                    int staffMarker = ProcessMemory.ReadInt32(p.MemoryAddress + ShortOffsetTable.Offset02);

                    // The player branch also needs the staff marker to differ, so a record
                    // carrying both markers is handled as staff by the branch below.
                    if (playerMarker == GameSession2.GetInstance().GetSource().GetTypeMarkers().PlayerMarker &&
                        staffMarker != GameSession2.GetInstance().GetSource().GetTypeMarkers().StaffMarker)
                    {
                        XmlDocument doc = new XmlDocument();
                        // Rewind first; otherwise Load starts at the end left by Save or by the
                        // previous refresh and throws into the catch.
                        stream.Position = 0;
                        doc.Load(stream);
                        XmlElement root = doc.DocumentElement;
                        // FirstChild is the thead row that FrozePlayer writes.
                        XmlNode row = root.FirstChild;
                        // When the row holds a parseable PlayerID that differs from p.ID, nothing
                        // is applied, so this snapshot is not written onto another player now at
                        // that address.
                        var playerID_Fled = row.SelectNodes("PlayerID");
                        if (playerID_Fled != null && playerID_Fled.Count > 0)
                        {
                            int playedID_Json;
                            if (int.TryParse(playerID_Fled[0].Value, out playedID_Json))
                            {
                                if (playedID_Json != p.ID)
                                {
                                    return;
                                }
                            }
                        }
                        // In grow mode the loaders only raise a stored value that is below the
                        // snapshot's value, instead of overwriting it. A freeze_mode attribute on
                        // the row turns grow mode on whatever the setting says; FrozePlayer writes
                        // no such attribute.
                        bool freezeMode_AlowsPlayerGrow = AppPaths.Settings.FreezeAttributesCanIncrease;
                        if (row != null)
                        {
                            if (row.Attributes != null)
                            {
                                if (row.Attributes.Count > 0)
                                {
                                    var attr = row.Attributes.GetNamedItem("freeze_mode");
                                    if (attr != null)
                                    {
                                        freezeMode_AlowsPlayerGrow = true;
                                    }
                                }
                            }
                        }
                        // Each top-level child, starting with the row, is walked recursively; each
                        // leaf is matched by its own name and by its parent's name.
                        foreach (XmlNode elem in root)
                        {
                            loadXMLFileAux(elem, ref p, freezeMode_AlowsPlayerGrow);
                        }
                    }
                    else if (staffMarker == GameSession2.GetInstance().GetSource().GetTypeMarkers().StaffMarker)
                    {
                        XmlDocument doc = new XmlDocument();
                        stream.Position = 0;
                        doc.Load(stream);
                        XmlElement root = doc.DocumentElement;
                        // A staff snapshot is applied to a PlayerStaff wrapper over the same
                        // address, with no ignore list, no PlayerID check and no grow mode.
                        PlayerStaff pStaff = new PlayerStaff(p.MemoryAddress);
                        foreach (XmlNode elem in root)
                        {
                            loadXMLFileAux_PlayerStaff(elem, ref pStaff);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Finds the loaded Player with this ID and hands off to the path-based overload; an
        /// unknown ID, or no player list, does nothing.
        /// </summary>
        private void loadXMLFile(string fname, int id)
        {
			try
			{
				if (DataLoader.Players != null)
				{
					Player p = DataLoader.Players.Find(delegate(Player pl) { return pl.ID == id; });
					if (p != null)
					{
						this.loadXMLFile(fname, p);
					}
				}
			}
			catch (Exception err)
			{
                ErrorLogger.createErrorLog(err);
			}
        }

        /// <summary>
        /// Copies the file's XML into a new memory stream keyed by p's address for RefreshPlayers
        /// to restore, without checking markers or the ID inside. If the address is already
        /// present, Add throws, the error is logged and the existing snapshot stays.
        /// </summary>
        private void loadXMLFile(string fname, Player p)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, Load fetches no external DTDs or entities that the file refers
                // to.
                doc.XmlResolver = null;
                doc.Load(fname);
                MemoryStream stream = new MemoryStream();
                // As in FrozePlayer, the stream is left at its end; loadPlayerByStream rewinds it
                // before reading.
                doc.Save(stream);
                this.FrozenPlayers.Add(p.MemoryAddress, stream);
            }
            catch (Exception err)
            {
                ErrorLogger.createErrorLog(err);
            }
        }

        /// <summary>
        /// Staff version of loadXMLFileAux: it applies every attribute of each element, picks the
        /// target by the parent element's name, then recurses into the children. A value that fails
        /// to parse for the field's type leaves the field unchanged; e.g. Height "300" fails
        /// byte.TryParse, whose range is 0 to 255.
        /// </summary>
        private void loadXMLFileAux_PlayerStaff(XmlNode elem, ref PlayerStaff currentP)
        {
            if (elem.Attributes != null)
            {
                foreach (XmlAttribute attr in elem.Attributes)
                {
                    if (elem.ParentNode != null)
                    {
                        var currentClass = typeof(PlayerStaff);
                        // PropInf is looked up on PlayerStaff by the section name; together with
                        // att being set below, it gates the reflective sbyte write at the end.
                        var PropInf = currentClass.GetProperty(elem.ParentNode.Name);
                        object att = null;
                        // Section names are compared case-insensitively under the current culture;
                        // a name other than these six and Generic leaves att null, so nothing is
                        // written by reflection.
                        if (elem.ParentNode.Name.Equals("GoalKeeperAttributes", StringComparison.CurrentCultureIgnoreCase))
                        {
                            att = currentP.GoalKeeperAttributes;
                        }
                        else if (elem.ParentNode.Name.Equals("TechnicalAttributes", StringComparison.CurrentCultureIgnoreCase))
                        {
                            att = currentP.TechnicalAttributes;
                        }
                        else if (elem.ParentNode.Name.Equals("MentalAttributes", StringComparison.CurrentCultureIgnoreCase))
                        {
                            att = currentP.MentalAttributes;
                        }
                        else if (elem.ParentNode.Name.Equals("PhysicalAttributes", StringComparison.CurrentCultureIgnoreCase))
                        {
                            att = currentP.PhysicalAttributes;
                        }
                        else if (elem.ParentNode.Name.Equals("HiddenAttributes", StringComparison.CurrentCultureIgnoreCase))
                        {
                            att = currentP.HiddenAttributes;
                        }
                        else if (elem.ParentNode.Name.Equals("PersonalityAttributes", StringComparison.CurrentCultureIgnoreCase))
                        {
                            att = currentP.PersonalityAttributes;
                        }
                        else if (elem.ParentNode.Name.Equals("Generic", StringComparison.CurrentCultureIgnoreCase))
                        {
                            if (elem.Name.Equals("NationalityID", StringComparison.CurrentCultureIgnoreCase)) //Nacionalidade
                            {
                                int val;
                                if (int.TryParse(attr.Value, out val))
                                {
                                    // List.Find returns null when no nation has this ID, so an
                                    // unknown ID clears Nation instead of keeping the old one.
                                    currentP.Nation = DataLoader.Nations.Find(delegate(Nation n) { return n.ID == val; });
                                }
                            }
                            else if (elem.Name.Equals("Born", StringComparison.CurrentCultureIgnoreCase))
                            {
                                DateTime val;
                                // Born is replaced only when the text matches this exact pattern;
                                // otherwise the stored date stays.
                                if (DateTime.TryParseExact(attr.Value, "yyyy-MM-dd HH:mm:ss.SSS", null, System.Globalization.DateTimeStyles.None, out val))
                                {
                                    currentP.Born = val;
                                }
                            }
                            else if (elem.Name.Equals("IntCaps", StringComparison.CurrentCultureIgnoreCase))
                            {
                                byte val;
                                if (byte.TryParse(attr.Value, out val))
                                {
                                    currentP.IntCaps = val;
                                }
                            }
                            else if (elem.Name.Equals("IntGoals", StringComparison.CurrentCultureIgnoreCase))
                            {
                                byte val;
                                if (byte.TryParse(attr.Value, out val))
                                {
                                    currentP.IntGoals = val;
                                }
                            }
                            else if (elem.Name.Equals("U21Caps", StringComparison.CurrentCultureIgnoreCase))
                            {
                                byte val;
                                if (byte.TryParse(attr.Value, out val))
                                {
                                    currentP.U21Caps = val;
                                }
                            }
                            else if (elem.Name.Equals("U21Goals", StringComparison.CurrentCultureIgnoreCase))
                            {
                                byte val;
                                if (byte.TryParse(attr.Value, out val))
                                {
                                    currentP.U21Goals = val;
                                }
                            }
                            else if (elem.Name.Equals("WorldReputation", StringComparison.CurrentCultureIgnoreCase))
                            {
                                short val;
                                if (short.TryParse(attr.Value, out val))
                                {
                                    currentP.WorldReputation = val;
                                }
                            }
                            else if (elem.Name.Equals("HomeReputation", StringComparison.CurrentCultureIgnoreCase))
                            {
                                short val;
                                if (short.TryParse(attr.Value, out val))
                                {
                                    currentP.HomeReputation = val;
                                }
                            }
                            else if (elem.Name.Equals("CurrentReputation", StringComparison.CurrentCultureIgnoreCase))
                            {
                                short val;
                                if (short.TryParse(attr.Value, out val))
                                {
                                    currentP.CurrentReputation = val;
                                }
                            }
                            else if (elem.Name.Equals("CA", StringComparison.CurrentCultureIgnoreCase)) //CA
                            {
                                short val;
                                if (short.TryParse(attr.Value, out val))
                                {
                                    currentP.CA = val;
                                }
                            }
                            else if (elem.Name.Equals("PA", StringComparison.CurrentCultureIgnoreCase)) //Potencial
                            {
                                short val;
                                if (short.TryParse(attr.Value, out val))
                                {
                                    currentP.PA = val;
                                }
                            }
                            else if (elem.Name.Equals("Height", StringComparison.CurrentCultureIgnoreCase)) //Altura
                            {
                                byte val;
                                if (byte.TryParse(attr.Value, out val))
                                {
                                    currentP.Height = val;
                                }
                            }
                            else if (elem.Name.Equals("Weight", StringComparison.CurrentCultureIgnoreCase)) //Peso
                            {
                                byte val;
                                if (byte.TryParse(attr.Value, out val))
                                {
                                    currentP.Weight = val;
                                }
                            }
                        }
                        if (PropInf != null && att != null)
                        {
                            sbyte val;
                            // Because of the short-circuit, the property lookup runs only for text
                            // that parses as sbyte (-128 to 127), and only sbyte-typed properties
                            // are written; every write overwrites, since staff has no grow mode.
                            if (sbyte.TryParse(attr.Value, out val) && PropInf.PropertyType.GetProperty(elem.Name).PropertyType == typeof(sbyte))
                            {
                                PropInf.PropertyType.GetProperty(elem.Name).SetValue(att, val, null);
                            }
                        }
                    }
                }
            }
            // Recursion goes depth-first from body through thead and Attributes down to the
            // leaves; ref passes the same wrapper all the way down.
            if (elem.HasChildNodes)
            {
                foreach (XmlNode inner in elem.ChildNodes)
                {
                    loadXMLFileAux_PlayerStaff(inner, ref currentP);
                }
            }
        }

        /// <summary>
        /// Player version of the staff walker, with added filters and grow mode. A leaf is skipped
        /// when its name, or "Parent.Name", is in attributesToIgnore (ordinal, case-insensitive),
        /// or when it is PlayerID. Generic cells are assigned to typed fields; cells of the six
        /// attribute sections are set by reflection as sbyte properties.
        /// </summary>
        private void loadXMLFileAux(XmlNode elem, ref Player currentP, bool freezeMode_AlowsPlayerGrow)
        {
            if (elem.Attributes != null)
            {
                foreach (XmlAttribute attr in elem.Attributes)
                {
                    // Example: an ignore entry of "Weight" skips every Weight cell in any section,
                    // while "Generic.Weight" skips only the one under Generic.
                    if (elem.ParentNode != null &&
						!attributesToIgnore.Contains(elem.Name, StringComparer.OrdinalIgnoreCase) &&
						!attributesToIgnore.Contains(elem.ParentNode.Name + "." + elem.Name, StringComparer.OrdinalIgnoreCase) &&
						elem.Name.Equals("PlayerID") == false)
					{
                        var currentClass = typeof(Player);
                        // PropInf is looked up on Player by the section name; together with att,
                        // it gates the reflective write below.
                        var PropInf = currentClass.GetProperty(elem.ParentNode.Name);
                        object att = null;
                        if (elem.ParentNode.Name.Equals("GoalKeeperAttributes", StringComparison.CurrentCultureIgnoreCase))
                        {
                            att = currentP.GoalKeeperAttributes;
                        }
                        else if (elem.ParentNode.Name.Equals("TechnicalAttributes", StringComparison.CurrentCultureIgnoreCase))
                        {
                            att = currentP.TechnicalAttributes;
                        }
                        else if (elem.ParentNode.Name.Equals("MentalAttributes", StringComparison.CurrentCultureIgnoreCase))
                        {
                            att = currentP.MentalAttributes;
                        }
                        else if (elem.ParentNode.Name.Equals("PhysicalAttributes", StringComparison.CurrentCultureIgnoreCase))
                        {
                            att = currentP.PhysicalAttributes;
                        }
                        else if (elem.ParentNode.Name.Equals("HiddenAttributes", StringComparison.CurrentCultureIgnoreCase))
                        {
                            att = currentP.HiddenAttributes;
                        }
                        else if (elem.ParentNode.Name.Equals("PersonalityAttributes", StringComparison.CurrentCultureIgnoreCase))
                        {
                            att = currentP.PersonalityAttributes;
                        }
                        else if (elem.ParentNode.Name.Equals("Generic", StringComparison.CurrentCultureIgnoreCase))
                        {
                            if (elem.Name.Equals("NationalityID", StringComparison.CurrentCultureIgnoreCase)) //Nacionalidade
                            {
                                int val;
                                if (int.TryParse(attr.Value, out val))
                                {
                                    currentP.Nation = DataLoader.Nations.Find(delegate(Nation n) { return n.ID == val; });
                                }
                            }
                            else if (elem.Name.Equals("Born", StringComparison.CurrentCultureIgnoreCase))
                            {
                                DateTime val;
                                if (DateTime.TryParseExact(attr.Value, "yyyy-MM-dd HH:mm:ss.SSS", null, System.Globalization.DateTimeStyles.None, out val))
                                {
                                    currentP.Born = val;
                                }
                            }
                            else if (elem.Name.Equals("IntCaps", StringComparison.CurrentCultureIgnoreCase))
                            {
                                byte val;
                                if (byte.TryParse(attr.Value, out val))
                                {
                                    byte storedIntCaps = currentP.IntCaps;
                                    // Grow mode in numbers: stored 10 and snapshot 8 keeps 10,
                                    // while snapshot 12 writes 12. Without grow mode the snapshot
                                    // always overwrites, which is what holds the value fixed.
                                    if (freezeMode_AlowsPlayerGrow)
                                    {
                                        if(storedIntCaps < val) { currentP.IntCaps = val; }
                                    }
                                    else
                                    {
                                        currentP.IntCaps = val;
                                    }
                                }
                            }
                            else if (elem.Name.Equals("IntGoals", StringComparison.CurrentCultureIgnoreCase))
                            {
                                byte val;
                                if (byte.TryParse(attr.Value, out val))
                                {
                                    byte storedIntGoals = currentP.IntGoals;
                                    if (freezeMode_AlowsPlayerGrow)
                                    {
                                        if (storedIntGoals < val) { currentP.IntGoals = val; }
                                    }
                                    else
                                    {
                                        currentP.IntGoals = val;
                                    }
                                }
                            }
                            else if (elem.Name.Equals("U21Caps", StringComparison.CurrentCultureIgnoreCase))
                            {
                                byte val;
                                if (byte.TryParse(attr.Value, out val))
                                {
                                    byte storedU21Caps = currentP.U21Caps;
                                    if (freezeMode_AlowsPlayerGrow)
                                    {
                                        if (storedU21Caps < val) { currentP.U21Caps = val; }
                                    }
                                    else
                                    {
                                        currentP.U21Caps = val;
                                    }
                                }
                            }
                            else if (elem.Name.Equals("U21Goals", StringComparison.CurrentCultureIgnoreCase))
                            {
                                byte val;
                                if (byte.TryParse(attr.Value, out val))
                                {
                                    byte storedU21Goals = currentP.U21Goals;
                                    if (freezeMode_AlowsPlayerGrow)
                                    {
                                        if (storedU21Goals < val) { currentP.U21Goals = val; }
                                    }
                                    else
                                    {
                                        currentP.U21Goals = val;
                                    }
                                }
                            }
                            else if (elem.Name.Equals("WorldReputation", StringComparison.CurrentCultureIgnoreCase) || elem.Name.Equals("CARep", StringComparison.CurrentCultureIgnoreCase))
                            {
                                // CARep is accepted as another name for WorldReputation, just as
                                // PARep and CurrAbil are below for HomeReputation and
                                // CurrentReputation; all of them follow grow mode.
                                short val;
                                if (short.TryParse(attr.Value, out val))
                                {
                                    short storedAtt = currentP.WorldReputation;
                                    if (freezeMode_AlowsPlayerGrow)
                                    {
                                        if (storedAtt < val) { currentP.WorldReputation = val; }
                                    }
                                    else
                                    {
                                        currentP.WorldReputation = val;
                                    }
                                }
                            }
                            else if (elem.Name.Equals("HomeReputation", StringComparison.CurrentCultureIgnoreCase) || elem.Name.Equals("PARep", StringComparison.CurrentCultureIgnoreCase))
                            {
                                short val;
                                if (short.TryParse(attr.Value, out val))
                                {
                                    short storedAtt = currentP.HomeReputation;
                                    if (freezeMode_AlowsPlayerGrow)
                                    {
                                        if (storedAtt < val) { currentP.HomeReputation = val; }
                                    }
                                    else
                                    {
                                        currentP.HomeReputation = val;
                                    }
                                }
                            }
                            else if (elem.Name.Equals("CurrentReputation", StringComparison.CurrentCultureIgnoreCase) || elem.Name.Equals("CurrAbil", StringComparison.CurrentCultureIgnoreCase))
                            {
                                short val;
                                if (short.TryParse(attr.Value, out val))
                                {
                                    short storedAtt = currentP.CurrentReputation;
                                    if (freezeMode_AlowsPlayerGrow)
                                    {
                                        if (storedAtt < val) { currentP.CurrentReputation = val; }
                                    }
                                    else
                                    {
                                        currentP.CurrentReputation = val;
                                    }
                                }
                            }
                            else if (elem.Name.Equals("CA", StringComparison.CurrentCultureIgnoreCase)) //CA setting
                            {
                                short val;
                                if (short.TryParse(attr.Value, out val))
                                {
                                    // Example: stored CA 140 and snapshot 130. Grow mode keeps
                                    // 140, so in-game progress survives; without it, CA goes back
                                    // to 130 at every refresh.
                                    short storedAtt = currentP.CA;
                                    if (freezeMode_AlowsPlayerGrow)
                                    {
                                        if (storedAtt < val) { currentP.CA = val; }
                                    }
                                    else
                                    {
                                        currentP.CA = val;
                                    }
                                }
                            }
                            else if (elem.Name.Equals("PA", StringComparison.CurrentCultureIgnoreCase)) //Potencial
                            {
                                short val;
                                if (short.TryParse(attr.Value, out val))
                                {
                                    short storedAtt = currentP.PA;
                                    if (freezeMode_AlowsPlayerGrow)
                                    {
                                        if (storedAtt < val) { currentP.PA = val; }
                                    }
                                    else
                                    {
                                        currentP.PA = val;
                                    }
                                }
                            }
                            else if (elem.Name.Equals("Height", StringComparison.CurrentCultureIgnoreCase)) //Altura
                            {
                                // Height and Weight, like Nation and Born, are always overwritten;
                                // grow mode does not apply to them.
                                byte val;
                                if (byte.TryParse(attr.Value, out val))
                                {
                                    currentP.Height = val;
                                }
                            }
                            else if (elem.Name.Equals("Weight", StringComparison.CurrentCultureIgnoreCase)) //Peso
                            {
                                byte val;
                                if (byte.TryParse(attr.Value, out val))
                                {
                                    currentP.Weight = val;
                                }
                            }
                        }

                        // att is set only for the six attribute sections, so Generic cells never
                        // reach this reflective branch.
                        if (PropInf != null && att != null)
                        {
                            if (!elem.Name.Equals("PlayerID"))
                            {
                                sbyte val;
                                if (sbyte.TryParse(attr.Value, out val) && PropInf.PropertyType.GetProperty(elem.Name).PropertyType == typeof(sbyte))
                                {
                                    // Only sbyte properties are restored. The section's other
                                    // cells, such as ID (-1), are skipped rather than ending the
                                    // restore of this player in loadPlayerByStream's catch.
                                    sbyte storedAtt = (sbyte)PropInf.PropertyType.GetProperty(elem.Name).GetValue(att, null);
                                    // Same rule as for the Generic fields: in grow mode stored 12
                                    // and snapshot 15 writes 15, while stored 17 keeps 17.
                                    if (freezeMode_AlowsPlayerGrow)
                                    {
                                        if (storedAtt < val)
                                        {
                                            PropInf.PropertyType.GetProperty(elem.Name).SetValue(att, val, null);
                                        }
                                    }
                                    else
                                    {
                                        PropInf.PropertyType.GetProperty(elem.Name).SetValue(att, val, null);
                                    }
                                }
                            }
                        }
					}
                }
            }
            // Children are visited after the element's own attributes, with the same grow flag
            // passed down.
            if (elem.HasChildNodes)
            {
                foreach (XmlNode inner in elem.ChildNodes)
                {
                    loadXMLFileAux(inner, ref currentP, freezeMode_AlowsPlayerGrow);
                }
            }
        }

        /// <summary>
        /// Reapplies every frozen snapshot while holding the FrozenPlayers lock, so AddPlayer,
        /// AddTeam and RemPlayer, which take the same lock, wait until the pass is done.
        /// </summary>
        public void RefreshPlayers()
        {
            lock (this.FrozenPlayers)
            {
				// The ignore list is reloaded on every pass, so a change in settings takes effect
				// at the next refresh, and loadXMLFileAux gets it before any restore.
				this.attributesToIgnore = AppPaths.Settings.FreezerIgnorePlayerAttributes;
				DateTime dt = GameSession2.GetGameDate();
				// Equal dates pass, so several refreshes within one game day all restore. A date
				// earlier than the last one seen clears isRunning and skips the pass, e.g. after
				// loading an older save; lastUpdateDT is not lowered, so later passes also skip
				// until the game date catches up.
				if (lastUpdateDT <= dt) {
					lastUpdateDT = dt;
				} else {
					isRunning = false;
					return;
				}
                foreach (KeyValuePair<int, MemoryStream> entry in this.FrozenPlayers)
                {
                    // Each snapshot is restored only while saveID matches the current base year;
                    // otherwise isRunning is cleared and the loop goes on without restoring.
                    if (saveID == GameSession2.GetBaseYear())
                    {
                        // A new Player wrapper is built from the stored address for each restore,
                        // rather than being taken from DataLoader.Players.
                        this.loadPlayerByStream(entry.Value, new Player(entry.Key));
                    }
                    else
                    {
                        isRunning = false;
                    }
                }
            }
        }

        /// <summary>
        /// Starts from a new default FreezerConfig, so Config is non-null even when config.xml is
        /// missing or unreadable; any error while reading is swallowed and the default stays.
        /// </summary>
        private void loadConfigFile()
        {
            try
            {
                Config = new FreezerConfig();
                string fDir = Path.Combine(AppPaths.EnsureAppSupportFolder(), "CAchanges", "" + GameSession2.GetBaseYear());

                var serializer = new System.Xml.Serialization.XmlSerializer(typeof(FreezerConfig));
                // The config file sits next to the snapshot files in the base-year folder.
                using (System.IO.TextReader reader = new StreamReader(Path.Combine(fDir, "config.xml")))
                {
                    Config = (FreezerConfig)serializer.Deserialize(reader);
                    reader.Close();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Rewrites the whole config.xml from Config. A failure is reported to the user in a
        /// message box instead of the error log: a permission error gets a folder-permission hint,
        /// and any other error shows the full path and the exception message.
        /// </summary>
        private void saveConfigFile()
        {
            try
            {
                string fDir = Path.Combine(AppPaths.EnsureAppSupportFolder(), "CAchanges", "" + GameSession2.GetBaseYear());
                var serializer = new System.Xml.Serialization.XmlSerializer(typeof(FreezerConfig));
                using (System.IO.TextWriter writer = new StreamWriter(Path.Combine(fDir, "config.xml")))
                {
                    serializer.Serialize(writer, Config);
                    writer.Close();
                }
            }
            catch(Exception err)
            {
                // This is an exact type comparison, so only UnauthorizedAccessException itself,
                // and no type derived from it, takes this branch.
                if(err.GetType() == typeof(UnauthorizedAccessException))
                {
                    FMRTE_MacOS.MessageBox.Show("It wasn't possible to save the config file (config.xml) at folder " + AppPaths.EnsureAppSupportFolder() + "\\CAchanges" +
					                     ". Check folder permissions.", "Freezer",
                                         FMRTE_MacOS.MessageBoxButton.OK, FMRTE_MacOS.MessageBoxImage.Error);
                }
                else
                {
                    FMRTE_MacOS.MessageBox.Show("It wasn't possible to save the config file (config.xml) at folder " + Path.Combine(AppPaths.EnsureAppSupportFolder(), "CAchanges", "" + GameSession2.GetBaseYear(), "config.xml")
                                         + ", throwing error: " + err.Message);
                }
            }
        }

        /// <summary>
        /// Startup load for the current base year. It reads the config and maps each numerically
        /// named snapshot file to a loaded player. Then, when startup freezing is on, it creates
        /// streams for the IDs listed in the config. Everything runs inside one try, so the first
        /// exception is logged and ends the rest of the load.
        /// </summary>
        public void loadData()
        {
            try
            {
                string fDir = Path.Combine(AppPaths.EnsureAppSupportFolder(), "CAchanges", "" + GameSession2.GetBaseYear());

                // The config is loaded first because the startup freezing step below reads
                // Config.FrozenPlayers.
                loadConfigFile();
                    
                if (Directory.Exists(fDir))
                {
                    foreach (string f in Directory.GetFiles(fDir, "*.xml"))
                    {
                        FileInfo fi = new FileInfo(f);
                        uint uid = 0;
                        // The file name without its extension must parse as a uint, e.g. 1234.xml
                        // gives 1234; config.xml and names with a minus sign fail and are skipped.
                        if (uint.TryParse(fi.Name.Replace(fi.Extension, string.Empty), out uid))
                        {
                            // A file whose ID matches no loaded player is ignored.
                            Player p = DataLoader.Players.Find(delegate(Player pl) { return pl.ID == uid; });
                            if (p != null)
                            {
                                // AllPlayers is not cleared here, so an ID that is already present
                                // makes Add throw, and the catch below ends the scan.
                                this.AllPlayers.Add(p.ID, fi.FullName);
                            }
                        }
                    }
                }
                // Existing snapshots are dropped, so after this call only the IDs loaded below are
                // frozen.
                this.FrozenPlayers = new Dictionary<int, MemoryStream>();
                if(AppPaths.Settings != null && 
					AppPaths.Settings.FreezePlayersAtStartup &&
                   this.AllPlayers != null)
                {
                    foreach (int key in this.AllPlayers.Keys)
                    {
                        // Only IDs that both have a file and appear in the persisted freeze list
                        // are loaded.
                        if (Config.FrozenPlayers != null && Config.FrozenPlayers.Contains(key))
                        {
                            this.loadXMLFile(this.AllPlayers[key], key);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                ErrorLogger.createErrorLog(err);
            }
        }

        /// <summary>
        /// Freezes one player while holding the dictionary lock; an address that is already frozen
        /// is left as it is.
        /// </summary>
        public void AddPlayer(Player p)
        {
            lock (this.FrozenPlayers)
            {
                this.FrozePlayer(p);
            }
        }

        /// <summary>
        /// Freezes every player of the team in one locked pass; a null team or a null player list
        /// does nothing.
        /// </summary>
        public void AddTeam(Team t)
        {
            if (t != null)
            {
                if (t.Players != null)
                {
                    lock (this.FrozenPlayers)
                    {
                        foreach (Player p in t.Players)
                        {
                            this.FrozePlayer(p);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unfreezes a player: drops the ID from the persisted list, rewriting the config only when
        /// the ID was there, and removes the in-memory snapshot. The XML file and its AllPlayers
        /// entry stay, so PlayersList still returns the player.
        /// </summary>
        public void RemPlayer(Player p)
        {
            lock (this.FrozenPlayers)
            {
                if(Config != null && Config.FrozenPlayers != null && Config.FrozenPlayers.Contains(p.ID))
                {
                    Config.FrozenPlayers.Remove(p.ID);
                    saveConfigFile();
                }
                this.FrozenPlayers.Remove(p.MemoryAddress);
            }
        }

        /// <summary>
        /// Frozen status is checked by memory address; any exception, such as one from a null
        /// player, gives false.
        /// </summary>
        public bool Contains(Player p)
        {
            try
            {
                return this.FrozenPlayers.ContainsKey(p.MemoryAddress);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Builds a new Player wrapper from each stored address, one per frozen snapshot, in
        /// dictionary order.
        /// </summary>
        public List<Player> frozenPlayersList()
        {
            List<Player> l = new List<Player>();
            foreach (KeyValuePair<int, MemoryStream> pair in this.FrozenPlayers)
            {
                l.Add(new Player(pair.Key));
            }
            return l;
        }

        /// <summary>
        /// Lists every player that has a snapshot file, frozen or not, resolved by ID through
        /// DataLoader.Players; IDs with no loaded player are left out.
        /// </summary>
        public List<Player> PlayersList()
        {
            List<Player> l = new List<Player>();
            foreach (var pair in this.AllPlayers)
            {
                Player p = DataLoader.Players.Find(delegate(Player player) { return player.ID == pair.Key; });
                if (p != null)
                {
                    l.Add(p);
                }
            }
            return l;
        }
    }
}
