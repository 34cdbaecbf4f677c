/*
 * Applies one stored edit to game objects: the edit has a destination kind, a dotted property
 * path, a value as text and optional bounds, and is serialized to XML as the Action element.
 * Execution finds its targets in one of two ways: by ID in DataLoader's lists (execute), or by
 * wrapping a memory address in game-object classes (executeByMemoryAddress). Group destinations
 * are expanded into lists, such as the players of a club's teams or a club's or team's staff. Each
 * single object goes through executePlayerAction, which resolves the property path by reflection
 * in getProperty and passes the property and its owning object to setPropertyValue.
 * setPropertyValue parses the text for the property's type, treats a leading '+' or '-' as a
 * clamped change to the current integer value, and writes the result. Exceptions are logged
 * through ErrorLogger or shown in a message and end as a false or failed result.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.Reflection;
using ZalsaTia.GameObjects;
using FMRTE_MacOS;
using ZalsaTia;
namespace ZalsaTia.ActionsCenter
{
    /// <summary>
    /// The public read-write properties below make up the XML content, and the parameterless
    /// constructor lets XmlSerializer create instances.
    /// </summary>
    [XmlRootAttribute("Action")]
    [Serializable]
    public class FMAction
    {
        /// <summary>
        /// Selects both the lookup branch in execute and executeByMemoryAddress and the type
        /// returned by getTypeOfDestination.
        /// </summary>
        private DestinationType _Destination;
        /// <summary>
        /// ID used by the parameterless executeAction overload; it stays 0 unless a constructor or
        /// the property sets it.
        /// </summary>
        private int _DestinationID = 0;
        /// <summary>
        /// Text read as a team number by the TeamPlayers, Team and TeamStaffMembers branches; text
        /// that is not an integer makes those branches use the first team, or do nothing for Team.
        /// </summary>
        private string _ExtraArg;
        /// <summary>
        /// Dotted property path such as "A.B", resolved against each target object by getProperty.
        /// </summary>
        private string _Attribute;
        /// <summary>
        /// New value as text; when it and the current value are integers, a leading '+' or '-'
        /// makes it a change relative to the current value.
        /// </summary>
        private string _Value;
        /// <summary>
        /// Bounds are kept as text and parsed only for relative integer changes; an empty or
        /// non-numeric bound counts as 0 there.
        /// </summary>
        private string _MaximumValue;
        private string _MinimumValue;


        /// <summary>
        /// Used by XmlSerializer; both bounds stay null, which Int32.TryParse treats like empty
        /// text.
        /// </summary>
        public FMAction() { }

        /// <summary>
        /// The constructors store the given fields and set both bounds to empty, which means no
        /// upper limit and a floor of 0 for relative changes.
        /// </summary>
        public FMAction(DestinationType Dest,string att, string val)
        {
            this._Destination = Dest;
            this._Attribute = att;
            this._Value = val;
            _MaximumValue = string.Empty;
            _MinimumValue = string.Empty;
        }

        public FMAction(DestinationType Dest, string att, string val,int destID)
        {
            this._Destination = Dest;
            this._Attribute = att;
            this._Value = val;
            this._DestinationID = destID;
            _MaximumValue = string.Empty;
            _MinimumValue = string.Empty;
        }
        /// <summary>
        /// Also stores the extra argument that the executeAction overloads without an extra
        /// parameter pass on.
        /// </summary>
        public FMAction(DestinationType Dest, string att, string val, int destID, string extra)
        {
            this._Destination = Dest;
            this._Attribute = att;
            this._Value = val;
            this._DestinationID = destID;
            this._ExtraArg = extra;
            _MaximumValue = string.Empty;
            _MinimumValue = string.Empty;
        }

        public DestinationType Destination
        {
            get { return this._Destination; }
            set { this._Destination = value; }
        }

        public string Attribute
        {
            get { return this._Attribute; }
            set { this._Attribute = value; }
        }

        public string MaximumValue
        {
            get { return this._MaximumValue; }
            set { this._MaximumValue = value; }
        }
        public string MinimumValue
        {
            get { return this._MinimumValue; }
            set { this._MinimumValue = value; }
        }

        public string Value
        {
            get { return this._Value; }
            set { this._Value = value; }
        }

        public int DestinationID
        {
            get { return this._DestinationID; }
            set { this._DestinationID = value; }
        }

        public string ExtraArg
        {
            get { return this._ExtraArg; }
            set { this._ExtraArg = value; }
        }

        /// <summary>
        /// Maps the destination to the class whose objects it edits; group kinds map to their
        /// member type, and any value not listed, such as DestinationType.Gamer, gives null.
        /// </summary>
        public Type getTypeOfDestination()
        {
            switch (this._Destination)
            {
                case DestinationType.Player:
                case DestinationType.TeamPlayers:
                    return typeof(Player);

                case DestinationType.ClubStaffMembers:
                case DestinationType.TeamStaffMembers:
                case DestinationType.Staff:
                    return typeof(Staff);

                case DestinationType.PlayerStaff:
                    return typeof(PlayerStaff);

                case DestinationType.HumanPlayer:
                    return typeof(Gamer);
                case DestinationType.Club:
                    return typeof(Club);

                case DestinationType.Team:
                    return typeof(Team);

                case DestinationType.City:
                    return typeof(City);

                case DestinationType.Nation:
                    return typeof(Nation);
                default:
                    return null;
            }
        }
        /// <summary>
        /// Same mapping as the instance method, for a destination value without an FMAction.
        /// </summary>
        public static Type getTypeOfDestination(DestinationType t)
        {
            switch (t)
            {
                case DestinationType.Player:
                case DestinationType.TeamPlayers:
                    return typeof(Player);

                case DestinationType.ClubStaffMembers:
                case DestinationType.TeamStaffMembers:
                case DestinationType.Staff:
                    return typeof(Staff);

                case DestinationType.PlayerStaff:
                    return typeof(PlayerStaff);

                case DestinationType.HumanPlayer:
                    return typeof(Gamer);
                case DestinationType.Club:
                    return typeof(Club);

                case DestinationType.Team:
                    return typeof(Team);

                case DestinationType.City:
                    return typeof(City);

                case DestinationType.Nation:
                    return typeof(Nation);
                default:
                    return null;
            }
        }


        /// <summary>
        /// Text included in the debug log that executePlayerAction writes when ActionManager.DEBUG
        /// is on.
        /// </summary>
        public override string ToString()
        {
            return "[FMAction : Destination = " + this._Destination + "/att = " + this._Attribute + "/val = " + this._Value;
        }

        /// <summary>
        /// Returns the display name resolved through StringResolver for each listed destination;
        /// any other value returns string.Empty.
        /// </summary>
        public string getDestinationName()
        {
            string name = string.Empty;
            switch (_Destination)
            {
                case ZalsaTia.ActionsCenter.DestinationType.Player:
                    name = StringResolver.ResolveString(982744791);
                    break;
                case ZalsaTia.ActionsCenter.DestinationType.TeamPlayers:
                    name = StringResolver.ResolveString(982744804);
                    break;
                case ZalsaTia.ActionsCenter.DestinationType.City:
                    name = StringResolver.ResolveString(982744823);
                    break;
                case ZalsaTia.ActionsCenter.DestinationType.Club:
                    name = StringResolver.ResolveString(982744834);
                    break;
                case ZalsaTia.ActionsCenter.DestinationType.HumanPlayer:
                    name = StringResolver.ResolveString(982744845);
                    break;
                case ZalsaTia.ActionsCenter.DestinationType.PlayerStaff:
                    name = StringResolver.ResolveString(982744138);
                    break;
                case ZalsaTia.ActionsCenter.DestinationType.Staff:
                    name = StringResolver.ResolveString(982744857);
                    break;
                case ZalsaTia.ActionsCenter.DestinationType.Team:
                    name = StringResolver.ResolveString(982744869);
                    break;
                case ZalsaTia.ActionsCenter.DestinationType.Nation:
                    name = StringResolver.ResolveString(982744880);
                    break;
                case ZalsaTia.ActionsCenter.DestinationType.ClubStaffMembers:
                    name = StringResolver.ResolveString(982744893);
                    break;
                case ZalsaTia.ActionsCenter.DestinationType.TeamStaffMembers:
                    name = StringResolver.ResolveString(982744912);
                    break;
            }
            return name;
        }


        /// <summary>
        /// This overload replaces both the ID and the extra argument; the overloads below fall back
        /// to the stored _ExtraArg and, with no arguments, to _DestinationID.
        /// </summary>
        public bool executeAction(int destID,string extra)
        {
            return this.execute(destID, extra);
        }
        /// <summary>
        /// The stored _ExtraArg supplies the team number, and originType says what kind of object
        /// the address holds.
        /// </summary>
        public bool executeActionByMemoryAddress(int address ,DestinationType? originType = null)
        {
            return executeByMemoryAddress(address, this._ExtraArg,originType);
        }
        public bool executeAction(int destID)
        {
            return this.execute(destID, this._ExtraArg);
        }
        public bool executeAction()
        {
            return this.execute(this._DestinationID, this._ExtraArg);
        }

        
        /// <summary>
        /// Builds wrapper objects straight from the address instead of looking them up by ID,
        /// expands group destinations into lists, and returns whether the last edit ran; any
        /// exception is logged and gives false.
        /// </summary>
        private bool executeByMemoryAddress(int address,string extra,DestinationType? originType)
        {
            try
            {
                DestinationType destType = this._Destination;
                // When a team-players action meets an address that holds a single Player or
                // PlayerStaff, only that object is edited instead of a club's teams.
                if (destType == ZalsaTia.ActionsCenter.DestinationType.TeamPlayers && originType.HasValue)
                {
                    if (originType.Value == ZalsaTia.ActionsCenter.DestinationType.Player || originType.Value == ZalsaTia.ActionsCenter.DestinationType.PlayerStaff)
                    {
                        destType = originType.Value;
                    }
                }
                // Stays false when a branch finds nothing to edit, for example an out-of-range
                // team number.
                bool executed = false;
                switch (destType)
                {
                    case DestinationType.Player:

                        Player pl = new Player(address);
                        // The address may hold a PlayerStaff rather than a plain Player, so the
                        // PlayerStaff wrapper is tried when the first IsPlayer check fails; if
                        // neither passes, executed stays false.
                        if (pl.IsPlayer)
                        {
                            executed = this.executePlayerAction(pl);
                        }
                        else
                        {
                            pl = new PlayerStaff(address);
                            if (pl.IsPlayer)
                            {
                                executed = this.executePlayerAction(pl);
                            }
                        }
                        break;
                    case DestinationType.TeamPlayers:
                        int teamNum;
                        // In this branch the address is read as a club and extra as a team number.
                        if (Int32.TryParse(extra, out teamNum))
                        {
                            // pesquisa a partir do clube,se tiver indice da equipa usa apenas
                            //encontra clube
                            Club club = new Club(address);

                            //para encontrar os jogadores
                            List<Player> l_player = null;
                            //se índice for 0 então todos são escolhidos caso contrário o índice indica a equipa
                            if (teamNum == 0)
                            {
                                // Number 0 gathers the players of every team in the club.
                                l_player = new List<Player>();
                                foreach (Team t in club.Teams)
                                {
                                    l_player.AddRange(t.Players);
                                }
                            }
                            else if (teamNum > 0 && teamNum <= club.Teams.Length)
                            {
                                // Positive numbers count from 1: "2" selects club.Teams[1].
                                // Negative or too-large numbers leave l_player null, so nothing is
                                // executed.
                                l_player = club.Teams[teamNum - 1].Players;
                            }

                            if (l_player != null && l_player.Count > 0)
                            {
                                executed = this.executeTeamPlayersAction(l_player);
                            }
                        }
                        else
                        {
                            // encontra clube
                            Club club = new Club(address);

                            // Without a numeric extra argument the club's first team is used.
                            List<Player> list = club.Teams[0].Players;
                            executed = this.executeTeamPlayersAction(list);
                        }
                        break;
                    case DestinationType.City:
                        // City, Nation, Club, Gamer, PlayerStaff, Staff and Team addresses are
                        // wrapped directly and edited as single objects.
                        executed = this.executePlayerAction(new City(address));
                        break;
                    case DestinationType.Nation:
                        executed = this.executePlayerAction(new Nation(address));
                        break;
                    case DestinationType.Club:

                        executed = this.executePlayerAction(new Club(address));
                        break;
                    case DestinationType.HumanPlayer:
                        executed = this.executePlayerAction(new Gamer(address));
                        break;
                    case DestinationType.PlayerStaff:
                        executed = this.executePlayerAction(new PlayerStaff(address));
                        break;
                    case DestinationType.Staff:
                        executed = this.executePlayerAction(new Staff(address));
                        break;
                    case DestinationType.Team:
                        executed = this.executePlayerAction(new Team(address));
                        break;
                    case DestinationType.ClubStaffMembers:

                        // An origin of Staff or Gamer means the address holds one staff member, so
                        // only that object is edited.
                        if (originType.HasValue && originType.Value == DestinationType.Staff)
                        {
                            executed = this.executePlayerAction(new Staff(address));
                        }
                        else if (originType.HasValue && originType.Value == DestinationType.Gamer)
                        {
                            executed = this.executePlayerAction(new Gamer(address));
                        }
                        else
                        {
                            //encontra clube
                            Club club = new Club(address);

                            // Otherwise the address is read as a club, and its scouts, directors
                            // and chairman are collected, with null parts skipped.
                            List<Staff> list = new List<Staff>();
                            if (club.Scouts != null)
                            {
                                list.AddRange(club.Scouts);
                            }
                            if (club.ManDirectors != null)
                            {
                                list.AddRange(club.ManDirectors);
                            }
                            if (club.Chairman != null)
                                list.Add(club.Chairman);

                            // Each pass over club.Teams appends the club-level Coaches and Physio
                            // lists and that team's Manager.
                            foreach (Team t in club.Teams)
                            {
                                if (club.Coaches != null)
                                {
                                    list.AddRange(club.Coaches);
                                }
                                if (club.Physio != null)
                                {
                                    list.AddRange(club.Physio);
                                }

                                if (t.Manager != null)
                                    list.Add(t.Manager);
                            }
                            executed = this.executeStaffListAction(list);
                        }

                        break;
                    case DestinationType.TeamStaffMembers:

                        if (originType.HasValue && originType.Value == DestinationType.Staff)
                        {
                            executed = this.executePlayerAction(new Staff(address));
                        }
                        else if (originType.HasValue && originType.Value == DestinationType.Gamer)
                        {
                            executed = this.executePlayerAction(new Gamer(address));
                        }
                        else if (Int32.TryParse(extra, out teamNum))
                        {
                            //encontra clube
                            Club club = new Club(address);

                            // Here the parsed number indexes Teams directly, so "0" is the first
                            // team, unlike the TeamPlayers branch that counts from 1. An index
                            // outside the array throws and is caught below.
                            if (club.Teams != null && club.Teams.Length > 0 && club.Teams[teamNum] != null)
                            {
                                Team t = club.Teams[teamNum];
                                List<Staff> list = new List<Staff>();
                                if (club.Coaches != null)
                                {
                                    list.AddRange(club.Coaches);
                                }
                                if (club.Physio != null)
                                {
                                    list.AddRange(club.Physio);
                                }
                                if (t.Manager != null)
                                    list.Add(t.Manager);

                                executed = this.executeStaffListAction(list);
                            }
                        }
                        else
                        {
                            // encontra clube
                            Club club = new Club(address);

                            // Non-numeric extra text selects the first team.
                            if (club.Teams != null && club.Teams.Length > 0 && club.Teams[0] != null)
                            {
                                Team t = club.Teams[0];
                                List<Staff> list = new List<Staff>();
                                if (club.Coaches != null)
                                {
                                    list.AddRange(club.Coaches);
                                }
                                if (club.Physio != null)
                                {
                                    list.AddRange(club.Physio);
                                }
                                if (t.Manager != null)
                                    list.Add(t.Manager);

                                executed = this.executeStaffListAction(list);
                            }
                        }
                        break;
                }

                return executed;

            }
            catch (System.Exception ex)
            {
                // Errors are logged and reported as false, so callers never see the exception.
                ErrorLogger.createErrorLog(ex);
            }
            return false;
        }

        /// <summary>
        /// Looks targets up by ID in DataLoader's lists with List.Find, which returns null when no
        /// item matches. A null single object makes executePlayerAction return false, while the
        /// club-based branches throw on a null club and end in the catch.
        /// </summary>
        private bool execute(int dest,string extra)
        {

            
    
            try
            {
           bool executed = false;
            switch (this._Destination)
            {
                case DestinationType.Player:

                    Player pl = DataLoader.Players.Find(p => p.ID == dest);
                    executed = this.executePlayerAction(pl);
                    break;
                case DestinationType.TeamPlayers:
                    int teamNum;
                    // In this path the team number indexes club.Teams directly, counting from 0,
                    // and non-numeric extra text selects Teams[0].
                    if (Int32.TryParse(extra, out teamNum))
                    {
                        // encontra clube
                        Club club = DataLoader.Clubs.Find(p => p.ID == dest);

                        List<Player> list = club.Teams[teamNum].Players;
                        executed = this.executeTeamPlayersAction(list);
                    }
                    else
                    {
                        // encontra clube
                        Club club = DataLoader.Clubs.Find(p => p.ID == dest);

                        List<Player> list = club.Teams[0].Players;
                        executed = this.executeTeamPlayersAction(list);
                    }
                    break;
                case DestinationType.City:
                    City c = DataLoader.Cities.Find(p => p.ID == dest);
                    executed = this.executePlayerAction(c);
                    break;
                case DestinationType.Nation:
                    Nation a = DataLoader.Nations.Find(p => p.ID == dest);
                    executed = this.executePlayerAction(a);
                    break;
                case DestinationType.Club:
                    Club f = DataLoader.Clubs.Find(p => p.ID == dest);
                    executed = this.executePlayerAction(f);
                    break;
                case DestinationType.HumanPlayer:
                    // Human players are looked up as Staff objects in DataLoader.HumanPlayers.
                    Staff g = DataLoader.HumanPlayers.Find(p => p.ID == dest);
                    executed = this.executePlayerAction(g);
                    break;
                case DestinationType.PlayerStaff:
                    PlayerStaff h = DataLoader.PlayerStaffs.Find(p => p.ID == dest);
                    executed = this.executePlayerAction(h);
                    break;
                case DestinationType.Staff:
                    Staff s = DataLoader.Staff.Find(p => p.ID == dest);
                    executed = this.executePlayerAction(s);
                    break;
                case DestinationType.Team:
                    int teamN;
                    // The Team destination needs a numeric extra argument to pick the team;
                    // without one nothing runs and false is returned.
                    if (Int32.TryParse(extra, out teamN))
                    {
                        Club clubt = DataLoader.Clubs.Find(p => p.ID == dest);

                        Team list = clubt.Teams[teamN];
                        executed = this.executePlayerAction(list);
                    }
                    break;
                case DestinationType.ClubStaffMembers:

                    //encontra clube
                    Club club1 = DataLoader.Clubs.Find(p => p.ID == dest);
                    // Same collection as the address-based branch: scouts, directors and chairman,
                    // then for each team the Coaches and Physio lists and that team's Manager.
                    List<Staff> list1 = new List<Staff>();
                    if (club1.Scouts != null)
                    {
                        list1.AddRange(club1.Scouts);
                    }
                    if (club1.ManDirectors != null)
                    {
                        list1.AddRange(club1.ManDirectors);
                    }
                    if (club1.Chairman != null)
                        list1.Add(club1.Chairman);

                    foreach (Team t in club1.Teams)
                    {
                        if (club1.Coaches != null)
                        {
                            list1.AddRange(club1.Coaches);
                        }
                        if (club1.Physio != null)
                        {
                            list1.AddRange(club1.Physio);
                        }

                        if (t.Manager != null)
                            list1.Add(t.Manager);
                    }
                    executed = this.executeStaffListAction(list1);
                    break;
                case DestinationType.TeamStaffMembers:
                    // Reuses teamNum declared in the TeamPlayers case; the index counts from 0.
                    if (Int32.TryParse(extra, out teamNum))
                    { 
                    // encontra clube
                    Club club2 = DataLoader.Clubs.Find(p => p.ID == dest);

                    if (club2.Teams != null && club2.Teams.Length > 0 && club2.Teams[teamNum] != null)
                    {
                        Team t = club2.Teams[teamNum];
                        List<Staff> list2 = new List<Staff>();
                        if (club2.Coaches != null)
                        {
                            list2.AddRange(club2.Coaches);
                        }
                        if (club2.Physio != null)
                        {
                            list2.AddRange(club2.Physio);
                        }
                        if (t.Manager != null)
                            list2.Add(t.Manager);

                        executed = this.executeStaffListAction(list2);
                    }
                    }
                    else
                    {
                        // encontra clube
                        Club club2 = DataLoader.Clubs.Find(p => p.ID == dest);

                        if (club2.Teams != null && club2.Teams.Length > 0 && club2.Teams[0] != null)
                        {
                            Team t = club2.Teams[0];
                            List<Staff> list2 = new List<Staff>();
                            if (club2.Coaches != null)
                            {
                                list2.AddRange(club2.Coaches);
                            }
                            if (club2.Physio != null)
                            {
                                list2.AddRange(club2.Physio);
                            }
                            if (t.Manager != null)
                                list2.Add(t.Manager);

                            executed = this.executeStaffListAction(list2);
                        }
                    }
                    break;
            }

            return executed;

            }
    catch (System.Exception ex)
                {
                ErrorLogger.createErrorLog(ex);
                }
                return false;
        }

        /// <summary>
        /// Runs the action on each player in order. The result is that of the last player only, and
        /// an empty list returns false.
        /// </summary>
        private bool executeTeamPlayersAction(List<Player> list)
        {
            bool executed = false;
            foreach (Player p in list)
            {
                executed = this.executePlayerAction(p);
            }
            return executed;
        }

        /// <summary>
        /// Same as executeTeamPlayersAction, for lists of staff.
        /// </summary>
        private bool executeStaffListAction(List<Staff> list)
        {
            bool executed = false;
            foreach (Staff p in list)
            {
                executed = this.executePlayerAction(p);
            }
            return executed;
        }
        
        /// <summary>
        /// Applies the action to one object: it resolves Attribute on the object and writes Value.
        /// Returns true only when setPropertyValue reports ActionExecuted; a null object returns
        /// false.
        /// </summary>
        private bool executePlayerAction(BaseObject pl)
        {
            if (pl != null)
            {
                // In debug mode each run is logged with the action text, the object's runtime
                // type, its address in hex and its ToString.
                if (ActionManager.DEBUG)
                {

                    System.Text.StringBuilder builder = new System.Text.StringBuilder("/==============EXECUTE ACTION================\\");
                    builder.Append("ACTION: " + this.ToString() + "OBJECT : " + pl.GetType()
                        + "ADDRESS: " + pl.MemoryAddress.ToString("X"));
                    builder.Append("INSTANCE:" + pl.ToString());
                    builder.Append("/==============EXECUTE ACTION================\\");
                    ActionManager.createActionsLog(builder.ToString());
                }
               
                try
                {
                    Type klass = pl.GetType();

                    // Attribute "A.B" splits into "A" and "B"; the atts copy is what getProperty
                    // walks.
                    string[] splits = _Attribute.Split('.');
                    List<string> atts = new List<string>();
                    foreach (string t in splits) { atts.Add(t); }
                    if (splits != null)
                    {
                        object t = null;
                        // t receives the object that owns the final property, which can be a
                        // nested object rather than pl itself.
                        PropertyInfo prop = getProperty(pl, atts, out t);

                        if (prop != null)
                        {
                            Type propKlass = prop.PropertyType;
                            if (setPropertyValue(prop, t) == ActionReturnType.ActionExecuted)
                            {
                                return true;
                            }
                            else
                                return false;
                        }
                    }

                

                }
                catch (Exception)
                {
                    // Reflection errors, such as a path segment that is not found, show a resolved
                    // message instead of propagating, and the method then returns false.
                    MessageBox.Show(StringResolver.ResolveString(982745072));
                }
            }

            return false;
        }

        /// <summary>
        /// Writes this.Value into prop on destination. Returns ActionFailedReadOnly when the
        /// property has no setter or the owner is a Finances object that is not valid, and
        /// ActionFailed when an exception is logged. It returns ActionExecuted otherwise, also when
        /// the text does not parse for the property type or the type is not handled.
        /// </summary>
        private ActionReturnType setPropertyValue(PropertyInfo prop, object destination)
        {
            try
            {
                bool canswrite = false;
                // An owner of type Finances is written only when IsValid is set; an owner of any
                // other type is always writable.
                if (destination.GetType().Name.Equals("Finances"))
                {

                    if (((Finances)destination).IsValid)
                    {
                        canswrite = true;
                    }
                }
                else
                {
                    canswrite = true;
                }

                string asString = this.Value;
                if (prop.CanWrite)
                {
                    if (canswrite)
                    {
                        // Relative arithmetic applies only when both Value and the current
                        // property value parse as Int32; otherwise asString keeps the raw Value.
                        if (Value.Length > 0)
                        {
                            int num = 0;
                            if (Int32.TryParse(Value, out num))
                            {
                                object nov = prop.GetValue(destination, null);
                                int val = 0;
                                if (Int32.TryParse(nov.ToString(), out val))
                                {
                                    int max = -1;
                                    int min = -1;

                                    // TryParse stores 0 in max or min when the bound text is empty
                                    // or not a number, replacing the -1 defaults.
                                    if (Int32.TryParse(this.MaximumValue, out max))
                                    {
                                    }
                                    if (Int32.TryParse(this.MinimumValue, out min))
                                    {
                                    }


                                    // Example: current 10, Value "+5", MaximumValue "12" gives 10
                                    // + 5 = 15, clamped to 12. With empty bounds, current 3 and
                                    // Value "-5" give -2, which the min of 0 raises to 0. A value
                                    // without a sign is written as given, unclamped.
                                    if (Value[0] == '+' || Value[0] == '-')
                                    {
                                        num = val + num;
                                        // max is used only when it is above 0, and min is checked
                                        // only when the max clamp did not apply.
                                        if (max > 0 && num > max)
                                        {
                                            num = max;
                                        }
                                        else if (num < min)
                                        {
                                            num = min;
                                        }

                                        asString = string.Empty + num;
                                    }
                                }
                            }
                      }

                     

                        string pTypeName = prop.PropertyType.Name;

                        if (pTypeName != null)
                        {
                            // Builds the map from the property type's short name to a switch case
                            // on first use; the map is shared by all instances through the static
                            // field.
                            if (Type_Values == null)
                            {
                                Dictionary<string, int> l = new Dictionary<string, int>(9);
                                l.Add("Boolean", 0);
                                l.Add("DateTime", 1);
                                l.Add("Char", 2);
                                l.Add("SByte", 3);
                                l.Add("Double", 4);
                                l.Add("Byte", 5);
                                l.Add("Int16", 6);
                                l.Add("Int32", 7);
                                l.Add("Int64", 8);
                                Type_Values = l;
                            }


                            int ik;
                            // Property types not in the map, such as String, are left unchanged.
                            // Each matching case parses asString and writes only when parsing
                            // succeeds.
                            if (Type_Values.TryGetValue(pTypeName, out ik))
                            {
                                switch (ik)
                                {

                                    case 0:
                                        bool b = false;
                                        if (Boolean.TryParse(asString, out b))
                                        {
                                            prop.SetValue(destination, b, null);
                                        }
                                        break;
                                    case 1:
                                        DateTime dat;
                                        if (DateTime.TryParse(asString, System.Globalization.CultureInfo.CreateSpecificCulture("en-"), System.Globalization.DateTimeStyles.None, out dat))
                                        {
                                            prop.SetValue(destination, dat, null);
                                        }
                                        break;
                                    // Char properties are never written.
                                    case 2:
                                        break;
                                    case 3:
                                        sbyte num;
                                        if (sbyte.TryParse(asString, out num))
                                        {
                                            prop.SetValue(destination, num, null);
                                        }
                                        break;
                                    case 4:
                                        double dou;
                                        if (Double.TryParse(asString, out dou))
                                        {
                                            prop.SetValue(destination, dou, null);
                                        }
                                        break;
                                    case 5:
                                        byte nu;
                                        if (byte.TryParse(asString, out nu))
                                        {
                                            prop.SetValue(destination, nu, null);
                                        }
                                        break;
                                    case 6:
                                        short sh;
                                        if (short.TryParse(asString, out sh))
                                        {
                                            prop.SetValue(destination, sh, null);
                                        }
                                        break;
                                    case 7:
                                        int nint;
                                        if (int.TryParse(asString, out nint))
                                        {
                                            prop.SetValue(destination, nint, null);
                                        }
                                        break;
                                    case 8:
                                        long lon;
                                        if (Int64.TryParse(asString, out lon))
                                        {
                                            prop.SetValue(destination, lon, null);
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }


                        }

                        return ActionReturnType.ActionExecuted;
                    }
                }
                return ActionReturnType.ActionFailedReadOnly;
            }
            catch (System.Exception ex)
            {
                ErrorLogger.createErrorLog(ex);
            }
            return ActionReturnType.ActionFailed;
        }

         /// <summary>
         /// Name-to-case map used by setPropertyValue; null until its first call.
         /// </summary>
         static Dictionary<string, int> Type_Values;

        private PropertyInfo getProperty3(object origin, List<string> attributes, out object desti)
        {
            object searchObj = origin;
            Type searchType = origin.GetType();
            PropertyInfo target = null;
            if (attributes.Count == 1)
            {
                target = searchType.GetProperty(attributes[0]);
            }
            else
            {
                for (int i = 0; i < attributes.Count - 1; i++)
                {
                    target = searchType.GetProperty(attributes[i]);
                    searchObj = target.GetValue(searchObj, null);
                }
            }
            desti = searchObj;

            return target;
        }

        /// <summary>
        /// Walks a dotted path. For each segment it looks up a public property by name, or, failing
        /// that, takes the first property whose type name equals the segment. For every segment but
        /// the last, it reads the value and continues on that value's runtime type. desti receives
        /// the object that owns the last property.
        /// </summary>
        private PropertyInfo getProperty(object origin,List<string> attributes,out object desti)
        {
            object searchObj = origin;
            Type searchType = origin.GetType();
            PropertyInfo target = null;
            // A single segment resolves on origin itself, without the type-name fallback.
            if (attributes.Count == 1)
            {
                target = searchType.GetProperty(attributes[0]);
            }
            else
            {
                for (int i = 0; i < attributes.Count; i++)
                {

                    target = searchType.GetProperty(attributes[i]);
                    if (target == null)
                    {
                        PropertyInfo[] props = searchType.GetProperties();
                        foreach (PropertyInfo p in props)
                        {
                            if (p.PropertyType.Name.Equals(attributes[i]))
                            {
                                target = p;
                                break;
                            }
                        }   
                    }
                    if (i < attributes.Count - 1)
                    {
                        // For "A.B": at i = 0 searchObj becomes origin.A, at i = 1 B is found on
                        // that object's type, and desti ends as origin.A. A segment that is not
                        // found leaves target null, so this call throws and executePlayerAction
                        // catches the exception.
                        searchObj = target.GetValue(searchObj, null);
                        searchType = searchObj.GetType();
                    }
                }
            }
            desti = searchObj;

            return target;
        }


        private PropertyInfo getProperty2(object origin, List<string> attributes,out object desti)
        {

            Type t = origin.GetType();
            desti = null;
            PropertyInfo[] props = t.GetProperties();
            foreach (PropertyInfo p in props)
            {
                if (p.Name.Equals(attributes[0], StringComparison.InvariantCultureIgnoreCase))
                {
                    if (attributes.Count > 1)
                    {
                        attributes.RemoveAt(0);
                        object o = p.GetValue(origin, null);
                        Type type = p.PropertyType;
                        desti = o;
                        return getProperty((object)o, attributes, out desti);
                    }
                    else
                    {
                        desti = origin;

                        return p;

                    }
                }
            }
            return null;
        }

    }
}
