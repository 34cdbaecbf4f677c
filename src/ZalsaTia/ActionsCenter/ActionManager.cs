/*
 * Keeps a registry of command definitions (XML.ActionManagerExporter objects), each keyed by the
 * XML file path it was read from or is saved to, plus a list of upper-cased category names.
 * Definitions come in through loadAllPresets and importCommandFromXML, or through createNewAction,
 * and registration changes are written back to that same path by exoprtCommandToXML. The doActions
 * overloads, doActionsByMemoryAddress and ApplyTo find a command's action list by case-insensitive
 * name and run every action in it, but only while DataLoader.loadState is GameStage.DebugMODE.
 * They return a text report of the actions that failed. The listing methods filter registered
 * commands by destination type, or group them by category, for display.
 */
using System.Collections.Generic;

namespace ZalsaTia.ActionsCenter {

    /// <summary>
    /// Buffer for commands
    /// </summary>
    internal static class ActionManager {

        /// <summary>
        /// Stores all actions
        /// </summary>
        static Dictionary<string, XML.ActionManagerExporter> Actions = new Dictionary<string, XML.ActionManagerExporter>();

        /// <summary>
        /// Command categories
        /// </summary>
        static List<string> Categories = new List<string>();

        #region GETTERS & SETTERS

        /// <summary>
        /// Returns all the registered commands
        /// </summary>
        public static Dictionary<string, XML.ActionManagerExporter> GetActions { get => ActionManager.Actions; set => ActionManager.Actions = value; }

        /// <summary>
        ///  Set DEBUG = true in order to create a log file with information about all executed actions
        /// </summary>
        public static bool DEBUG = false;

        /// <summary>
        /// Normalize the DEBUG header message
        /// </summary>
        /// <param name="command">command</param>
        /// <param name="dest">destination type</param>
        /// <returns></returns>
        public static string debugHeaderMessage(string command, DestinationType dest) {

            // prepare file
            var text = new System.Text.StringBuilder($"------------------------------------------------------------");
            // The builder starts with a dashed line that has no newline, so this AppendLine ends
            // that first line before the title is added.
            text.AppendLine();
            text.AppendLine(">>>>> FM-RT ACTION MANAGER DEBUG MODE LOG FILE <<<<<");
            text.AppendLine($"------------------------------------------------------------");
            // Time comes before date, and both use the current culture's short formats.
            text.AppendLine($"EXECUTION DATE: {System.DateTime.Now.ToShortTimeString()} - {System.DateTime.Now.ToShortDateString()}");
            text.AppendLine($"ACTION: {command}");
            text.AppendLine($"DESTINATION TYPE: {dest}");
            return text.ToString();
        }

        /// <summary>
        /// Creates a text file with the log of executed actions in debug mode
        /// </summary>
        /// <param name="log"></param>
        public static void createActionsLog(string log) {
            // The log is appended to actions_log.txt in a "bl" subfolder of the support folder;
            // FileMode.Append creates the file if it is missing. Any exception, such as a missing
            // "bl" folder, is shown in a message box rather than thrown to the caller.
            try {
                var path = System.IO.Path.Combine(AppPaths.EnsureAppSupportFolder(), "bl", "actions_log.txt");
                var fs = new System.IO.FileStream(path, System.IO.FileMode.Append);
                using (var sw = new System.IO.StreamWriter(fs)) {
                    sw.WriteLine(log);
                    sw.Close();
                    fs.Close();
                }
            } catch (System.Exception ex) {
                FMRTE_MacOS.MessageBox.Show("Error: " + ex.Message);

            }
        }
        #endregion

        #region ISNERT ACTIONS

        /// <summary>
        /// Insert a action to the buffer
        /// </summary>
        /// <param name="path">PATH to the XML file</param>
        /// <param name="cmd">The command manager</param>
        static void InsertAction(string path, XML.ActionManagerExporter cmd) {
            // An existing entry for the same path is removed first, so the later definition wins
            // and Add cannot throw on a duplicate key. Command names are not checked here, so two
            // paths can hold the same name.
            if (Actions.TryGetValue(path, out XML.ActionManagerExporter acmExp)) {
                Actions.Remove(path);
            }
            Actions.Add(path, cmd);

            // Categories are stored upper-cased and only once. For example, "Finance" and
            // "FINANCE" both end up as the single entry "FINANCE". Replacing a definition never
            // removes its old category.
            if (!Categories.Contains(cmd.Category.ToUpper())) {
                Categories.Add(cmd.Category.ToUpper());
            }
        }

        /// <summary>
        /// Refuses a definition whose Command name already exists under any path, compared
        /// case-insensitively through getCommand. On refusal it returns false and stores nothing.
        /// </summary>
        public static bool createNewAction(string path, XML.ActionManagerExporter command) {
            if (getCommand(command.Command) == null) {
                InsertAction(path, command);
                return true;
            } else
                return false;
        }

        /// <summary>
        /// The definition is saved only if it was inserted. Because createNewAction has just made
        /// sure the name was free, getCommandAndPath inside the export finds this new entry and
        /// writes it to the path given here.
        /// </summary>
        public static bool createAndSaveNewAction(string path, XML.ActionManagerExporter command) {
            if (createNewAction(path, command)) {
                exoprtCommandToXML(command.Command);
                return true;
            }
            else
                return false;

        }

        /// <summary>
        /// Register the action
        /// </summary>
        /// <param name="command">Command</param>
        /// <returns></returns>
        public static bool registerAction(string command) {
            // Only the first entry whose name matches, ignoring case, is changed. The flag is set
            // on the stored object before saving, so it stays true in memory even if the write
            // fails and only a message box appears. Returns false when no name matches.
            foreach (KeyValuePair<string, XML.ActionManagerExporter> item in Actions) {
                if (item.Value.Command.Equals(command, System.StringComparison.OrdinalIgnoreCase)) {
                    item.Value.Registered = true;
                    exoprtCommandToXML(command);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Un register the action
        /// </summary>
        /// <param name="command">Command</param>
        /// <returns></returns>
        public static bool unRegisterAction(string command) {
            // Mirrors registerAction: clears the flag on the first match, rewrites that definition
            // to its source file, and returns false if the name is unknown.
            foreach (KeyValuePair<string, XML.ActionManagerExporter> item in Actions) {
                if (item.Value.Command.Equals(command, System.StringComparison.OrdinalIgnoreCase)) {
                    item.Value.Registered = false;
                    exoprtCommandToXML(command);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Return list of actions linked to a command
        /// </summary>
        /// <param name="command">Command</param>
        /// <returns></returns>
        public static ActionList getCommandActions(string command) {
            // Returns the ActionList container of the first entry in dictionary enumeration order
            // whose name matches. When imported files share a name, whichever comes first wins.
            // Null means the name is unknown, and the doActions methods turn that null into their
            // "not registered" message.
            foreach (KeyValuePair<string, XML.ActionManagerExporter> item in Actions) {
                if (item.Value.Command.Equals(command, System.StringComparison.OrdinalIgnoreCase)) {
                    return item.Value.Actions;
                }
            }
            return null;
        }

        /// <summary>
        /// When nothing matches, returns a pair with an empty Key and a null Value. Callers check
        /// Value, as exoprtCommandToXML does.
        /// </summary>
        public static KeyValuePair<string, XML.ActionManagerExporter> getCommandAndPath(string command) {
            foreach (KeyValuePair<string, XML.ActionManagerExporter> item in Actions) {
                if (item.Value.Command.Equals(command, System.StringComparison.OrdinalIgnoreCase)) {
                    return item;
                }
            }
            return new KeyValuePair<string, XML.ActionManagerExporter>(string.Empty, null);
        }

        /// <summary>
        /// A null result means the name is free; createNewAction relies on this to reject duplicate
        /// names.
        /// </summary>
        public static XML.ActionManagerExporter getCommand(string command) {
            foreach (KeyValuePair<string, XML.ActionManagerExporter> item in Actions) {
                if (item.Value.Command.Equals(command, System.StringComparison.OrdinalIgnoreCase)) {
                    return item.Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the dictionary key, which is the XML file path, or null if the name is unknown.
        /// </summary>
        public static string getCommandPath(string command) {
            foreach (KeyValuePair<string, XML.ActionManagerExporter> item in Actions) {
                if (item.Value.Command.Equals(command, System.StringComparison.OrdinalIgnoreCase)) {
                    return item.Key;
                }
            }
            return null;
        }

        #endregion

        #region DO ACTIONS

        /// <summary>
        /// Method for apply a action without destination or extra argument
        /// </summary>
        /// <param name="command">Command name</param>
        /// <returns></returns>
        public static string doActions(string command) {
            // Every doActions variant runs only in GameStage.DebugMODE; otherwise it returns the
            // fixed "not available" text. Possible results are an empty string when every action
            // reports success, one "NOT EXECUTED" line per failed action, or one of the two fixed
            // messages.
            if (DataLoader.loadState == GameStage.DebugMODE) {
                var actions = getCommandActions(command);
                var sb = new System.Text.StringBuilder();
                if (actions != null) {
                    // Every action is tried even after an earlier one fails, and failures are
                    // collected rather than stopping the loop.
                    foreach (var action in actions.Actions) {
                        var executed = action.executeAction();
                        if (!executed) {
                            sb.AppendLine($"{action.ToString()} ==> NOT EXECUTED!");
                        }
                    }
                    return sb.ToString();
                }
                return "Command is not registered in Action Manager!";
            }
            return "Method not avaliable online!";
        }

        /// <summary>
        /// Method for apply a action without destination
        /// </summary>
        /// <param name="command">Command name</param>
        /// <param name="extraArg">Extra Argument field</param>
        /// <returns></returns>
        public static string doActions(string command, string extraArg) {
            if (DataLoader.loadState == GameStage.DebugMODE) {
                var actions = getCommandActions(command);
                var sb = new System.Text.StringBuilder();
                if (actions != null) {
                    foreach (var action in actions.Actions) {
                        // The extra argument is written onto the stored action object itself
                        // before it runs, not passed into executeAction.
                        action.ExtraArg = extraArg;
                        var executed = action.executeAction();
                        if (!executed) {
                            sb.AppendLine($"{action.ToString()} ==> NOT EXECUTED!");
                        }
                    }
                    return sb.ToString();
                }
                return "Command is not registered in Action Manager!";
            }
            return "Method not avaliable online!";
        }

        /// <summary>
        /// Method for apply a action without extra argument
        /// </summary>
        /// <param name="command">Command name</param>
        /// <param name="DestinationID">Destination (ID SPACE)</param>
        /// <returns></returns>
        public static string doActions(string command, int DestinationID) {
            if (DataLoader.loadState == GameStage.DebugMODE) {
                var actions = getCommandActions(command);
                var sb = new System.Text.StringBuilder();
                if (actions != null) {
                    foreach (var action in actions.Actions) {
                        // The same DestinationID is passed to each action in the list.
                        var executed = action.executeAction(DestinationID);
                        if (!executed) {
                            sb.AppendLine($"{action.ToString()} ==> NOT EXECUTED!");
                        }
                    }
                    return sb.ToString();
                }
                return "Command is not registered in Action Manager!";
            }
            return "Method not avaliable online!";
        }

        /// <summary>
        /// Method for apply a action without extra argument
        /// </summary>
        /// <param name="command">Command name</param>
        /// <param name="DestinationAddress">Destination (MemoryAddress)</param>
        /// <returns></returns>
        public static string doActionsByMemoryAddress(string command, int DestinationAddress, DestinationType destType) {

            // Same stage gate as the doActions overloads. When called through ApplyTo, the license
            // check has already passed.
            if (DataLoader.loadState == GameStage.DebugMODE) {
                var actions = getCommandActions(command);
                var sb = new System.Text.StringBuilder();
                if (actions != null) {
                    // With DEBUG on, one header is written per call before any action runs; only
                    // the header is logged from this method.
                    if (DEBUG) {
                        createActionsLog(debugHeaderMessage(command, destType));
                    }
                    foreach (var action in actions.Actions) {
                        // Starts false, so an action whose destination does not fit destType is
                        // also listed as NOT EXECUTED.
                        var executed = false;
                        // An action runs if its destination equals destType. A Club target also
                        // accepts ClubStaffMembers, TeamStaffMembers, TeamPlayers and Team
                        // actions. A Staff or Gamer target accepts ClubStaffMembers and
                        // TeamStaffMembers. A Player or PlayerStaff target accepts TeamPlayers.
                        // For example, a Staff target with a TeamPlayers action matches none of
                        // these, so that action is reported as not executed.
                        if (action.Destination == destType || (destType == DestinationType.Club && (action.Destination == DestinationType.ClubStaffMembers || action.Destination == DestinationType.TeamStaffMembers || action.Destination == DestinationType.TeamPlayers || action.Destination == DestinationType.Team) || ((destType == DestinationType.Staff || destType == DestinationType.Gamer) && (action.Destination == DestinationType.ClubStaffMembers || action.Destination == DestinationType.TeamStaffMembers) || (destType == DestinationType.Player || destType == DestinationType.PlayerStaff) && action.Destination == DestinationType.TeamPlayers))) {
                            // A Team action on a Club target runs on the address of the club's
                            // first team, without destType. If the club has no teams, or its first
                            // team is null, executed stays false.
                            if (action.Destination == DestinationType.Team && destType == DestinationType.Club) {
                                var club = new GameObjects.Club(DestinationAddress);
                                if (club.Teams != null && club.Teams.Length > 0 && club.Teams[0] != null) {
                                    executed = action.executeActionByMemoryAddress(club.Teams[0].MemoryAddress);
                                }
                            } else
                                executed = action.executeActionByMemoryAddress(DestinationAddress, destType);
                        }
                        if (!executed) {
                            sb.AppendLine($"{action.ToString()} ==> NOT EXECUTED!");
                        }
                    }
                    return sb.ToString();
                }
                return "Command is not registered in Action Manager!";
            }
            return "Method not avaliable online!";
        }

        /// <summary>
        /// Method for apply a action
        /// </summary>
        /// <param name="command">Command name</param>
        /// <param name="extraArg">Extra Argument field</param>
        /// <param name="DestinationID">Destination (ID SPACE)</param>
        /// <returns></returns>
        public static string doActions(string command, string extraArg, int DestinationID) {

            // The license check comes before the stage gate, so a failed check returns this
            // message whatever the stage.
            if (!LicenseManager2.GetInstance().CheckFeatureAccess(true, true)) {
                return "Memory Core has not charged yet!";
            }

            if (DataLoader.loadState == GameStage.DebugMODE) {
                var actions = getCommandActions(command);
                var sb = new System.Text.StringBuilder();
                if (actions != null) {
                    foreach (var action in actions.Actions) {
                        // The destination ID and extra argument are passed straight to the action
                        // here, unlike the overload that stores ExtraArg on the action.
                        var executed = action.executeAction(DestinationID, extraArg);
                        if (!executed) {
                            sb.AppendLine($"{action.ToString()} ==> NOT EXECUTED!");
                        }
                    }
                    return sb.ToString();
                }
                return "Command is not registered in Action Manager!";
            }
            return "Method not avaliable online!";
        }

        /// <summary>
        /// Apply to method
        /// </summary>
        /// <param name="command">Command name</param>
        /// <param name="memAdd">Destination (MemoryAddress)</param>
        /// <returns></returns>
        public static string ApplyTo(string command, int memAdd, DestinationType destType) {

            if (!LicenseManager2.GetInstance().CheckFeatureAccess(true, true)) {
                return "Memory Core has not charged yet!";
            }

            // ApplyTo is the license-checked entry point; everything else is done by
            // doActionsByMemoryAddress.
            return doActionsByMemoryAddress(command, memAdd, destType);
        }

        #endregion

        #region XML METHODS

        /// <summary>
        /// Export all commands to XML files
        /// </summary>
        /// <param name="path">PATH to the folder to receive export files</param>
        public static void exportCommandsToXML(string path) {
            // Each command is exported by name to the same path argument. exoprtCommandToXML
            // catches its own exceptions and shows a message box, so ErrorLogger here only sees
            // errors raised by the loop itself.
            try {
                foreach (var item in Actions) {
                    var command = item.Value;
                    exoprtCommandToXML(path, command.Command);
                }
            } catch (System.Exception ex) {
                ErrorLogger.createErrorLog(ex);
            }
        }

        /// <summary>
        /// Import all commands ffrom a path
        /// </summary>
        /// <param name="path">path to the command (.xml file)</param>
        /// <returns>True if successful and false if not</returns>
        public static bool importCommandFromXML(string path) {
            // Reads one definition and stores it under its file path through InsertAction. That
            // replaces any entry with the same path and does not check for a duplicate command
            // name.
            try {
                System.Xml.Serialization.XmlSerializer mySerializer =
                     new System.Xml.Serialization.XmlSerializer(typeof(XML.ActionManagerExporter));

                System.IO.TextReader reader =
                             new System.IO.StreamReader(path);

                XML.ActionManagerExporter cmd = (XML.ActionManagerExporter)mySerializer.Deserialize(reader);

                reader.Close();
                InsertAction(path, cmd);
                return true;
            }catch(System.IO.IOException) {
                return false;
            }catch(System.Exception ex) {
                ErrorLogger.createErrorLog(ex);
                return false;
            }
            
        }

        /// <summary>
        /// The file at path is overwritten with the named command. An unknown name writes nothing,
        /// and errors are shown in a message box.
        /// </summary>
        public static void exoprtCommandToXML(string path, string command) {
            try {
                System.Xml.Serialization.XmlSerializer mySerializer =
                     new System.Xml.Serialization.XmlSerializer(typeof(XML.ActionManagerExporter));


                var cmd = getCommand(command);
                if (cmd != null) {

                    System.IO.TextWriter writer =
                    new System.IO.StreamWriter(path);

                    mySerializer.Serialize(writer, cmd);
                    writer.Close();
                }
            } catch (System.Exception ex) {
                FMRTE_MacOS.MessageBox.Show("Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Saves the command back to the path it is stored under. An unknown name gives a null
        /// Value, so the empty key is never opened.
        /// </summary>
        public static void exoprtCommandToXML(string command) {
            try {
                System.Xml.Serialization.XmlSerializer mySerializer =
                     new System.Xml.Serialization.XmlSerializer(typeof(XML.ActionManagerExporter));

                var cmdAndPath = getCommandAndPath(command);
                var cmd = cmdAndPath.Value;
                if (cmd != null) {

                    System.IO.TextWriter writer =
                    new System.IO.StreamWriter(cmdAndPath.Key);

                    mySerializer.Serialize(writer, cmd);
                    writer.Close();
                }
            } catch (System.Exception ex) {
                FMRTE_MacOS.MessageBox.Show("Error: " + ex.Message);
            }
        }
        #endregion

        #region LIST ACTIONS METHODS

        /// <summary>
        /// List all commands that can be applied for a specific destination type
        /// </summary>
        /// <param name="type">Destionation type</param>
        /// <returns></returns>
        public static List<string> listCommands(DestinationType type) {
            // Includes unregistered commands and uses exact destination equality only, without the
            // Club/Staff/Player widening used when actions run. The break adds each command at
            // most once; entries with null Actions are skipped.
            List<string> commands = new List<string>();
            foreach (KeyValuePair<string, XML.ActionManagerExporter> item in Actions) {
                var actions = item.Value.Actions;
                if (actions != null) {
                    foreach (var action in item.Value.Actions.Actions) {
                        if (action.Destination == type) {
                            commands.Add(item.Value.Command);
                            break;
                        }
                    }
                }
            }
            return commands;
        }

        /// <summary>
        /// List all commands that can be applied for a specific destination type and is registered
        /// </summary>
        /// <param name="type">Destionation type</param>
        /// <returns></returns>
        public static List<string> listRegisteredCommands(DestinationType type) {
            // Same as listCommands, but commands whose Registered flag is false are skipped.
            List<string> commands = new List<string>();
            foreach (KeyValuePair<string, XML.ActionManagerExporter> item in Actions) {
                if (item.Value.Registered) {
                    var actions = item.Value.Actions;
                    if (actions != null) {
                        foreach (var action in item.Value.Actions.Actions) {
                            if (action.Destination == type) {
                                commands.Add(item.Value.Command);
                                break;
                            }
                        }
                    }
                }
            }
            return commands;
        }

        public static Dictionary<string, List<string>> listRegisteredCommandsWithCategory(DestinationType type) {
            Dictionary<string, List<string>> commands = new Dictionary<string, List<string>>();
            foreach (KeyValuePair<string, XML.ActionManagerExporter> item in Actions) {
                if (item.Value.Registered) {
                    var actions = item.Value.Actions;
                    if (actions != null) {
                        foreach (var action in item.Value.Actions.Actions) {
                            // Uses the same widening as doActionsByMemoryAddress, except that
                            // Gamer is not grouped with Staff: a Gamer type matches only Gamer
                            // actions.
                            if (action.Destination == type || (type == DestinationType.Club && (action.Destination == DestinationType.ClubStaffMembers || action.Destination == DestinationType.TeamStaffMembers || action.Destination == DestinationType.TeamPlayers || action.Destination == DestinationType.Team) || (type == DestinationType.Staff && (action.Destination == DestinationType.ClubStaffMembers || action.Destination == DestinationType.TeamStaffMembers) || (type == DestinationType.Player || type == DestinationType.PlayerStaff) && action.Destination == DestinationType.TeamPlayers))) {
                                List<string> list = null;
                                // Commands are grouped under Category exactly as stored, not
                                // upper-cased, so keys here can differ from getCategories:
                                // "Finance" here versus "FINANCE" there.
                                if (commands.TryGetValue(item.Value.Category, out list)) {
                                    list.Add(item.Value.Command);
                                } else {
                                    list = new List<string>();
                                    list.Add(item.Value.Command);
                                    commands.Add(item.Value.Category, list);
                                }
                                // Stops at the first fitting action, so a command appears only
                                // once in its category.
                                break;
                            }
                        }
                    }
                }
            }
            return commands;
        }

        /// <summary>
        /// Return a list of all categories of action that is regteres on ActionManager
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, List<string>> listRegisteredCommandsWithCategory() {
            // Without a type filter, a registered command is listed if any of its actions has a
            // DestinationID above zero, grouped by its stored Category.
            Dictionary<string, List<string>> commands = new Dictionary<string, List<string>>();
            try {
                foreach (KeyValuePair<string, XML.ActionManagerExporter> item in Actions) {
                    if (item.Value.Registered) {
                        var actions = item.Value.Actions;
                        if (actions != null) {
                            foreach (var action in item.Value.Actions.Actions) {
                                if (action.DestinationID > 0) {
                                    List<string> list = null;
                                    if (commands.TryGetValue(item.Value.Category, out list)) {
                                        list.Add(item.Value.Command);
                                    } else {
                                        list = new List<string>();
                                        list.Add(item.Value.Command);
                                        commands.Add(item.Value.Category, list);
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
                return commands;
            } catch (System.Exception ex) {
                ErrorLogger.createErrorLog(ex, "Manager->listRegisteredCommandsWithCategory");
                // On any exception this returns null rather than an empty dictionary, so callers
                // must handle both.
                return null;
            }
        }

        #endregion

        #region OTHER METHODS

        /// <summary>
        /// Verify if a action is registered
        /// </summary>
        /// <param name="command">Action name (command name)</param>
        /// <returns></returns>
        public static bool IsRegistered(string command) {
            // Returns true only for a match that is also registered. An unregistered match does
            // not end the scan, so if two definitions share a name, a later registered one still
            // counts.
            foreach (KeyValuePair<string, XML.ActionManagerExporter> item in Actions) {
                if (item.Value.Command.Equals(command, System.StringComparison.OrdinalIgnoreCase) && item.Value.Registered) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Add a new category of action
        /// </summary>
        /// <param name="cat"></param>
        public static void addNewCategory(string cat) {
            // Unlike InsertAction, this adds without checking for duplicates, so calling it twice
            // with "Finance" leaves two "FINANCE" entries.
            Categories.Add(cat.ToUpper());
        }

        /// <summary>
        /// Return all categories created
        /// </summary>
        /// <returns></returns>
        public static List<string> getCategories() {
            // Returns the live list, so changes made by the caller change the manager's
            // categories.
            return Categories;
        }

        /// <summary>
        /// Load from a directory all .xml files for creating all preset presents on
        /// Action Manager
        /// </summary>
        /// <param name="path"></param>
        public static void loadAllPresets(string path) {
            // Imports the folder's own .xml files first, then recurses into each subfolder
            // depth-first, keying every definition by its full file path. A file that fails to
            // import returns false and the loop moves on.
            try {
                foreach (var file in System.IO.Directory.GetFiles(path, "*.xml")) {
                    importCommandFromXML(file);
                }
                // Each recursive call catches its own exceptions, so an unreadable subfolder is
                // skipped silently and its sibling folders are still loaded.
                foreach (var dir in System.IO.Directory.GetDirectories(path)) {
                    loadAllPresets(dir);
                }
            } catch(System.Exception) {
            }
        }
        #endregion

        

    }
}
