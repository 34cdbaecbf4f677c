/*
 * Keeps a favorites list for each savegame in one shared manager and stores them as favorites.xml
 * in the app support folder. Callers get the manager from getInstance or Load. Load replaces the
 * shared instance with the one it reads, so load before handing the instance out. AddItem,
 * RemoveItem and HasItem find the savegame keyed by GameSession2.GetBaseYear() and pass the work
 * to FavoritesSaveGame, which matches items by ID plus a case-insensitive Type. After a change,
 * any attached IWebCallbacks listener is told through CustomFavoritesUpdated.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

namespace FMRTE_Core.Managers
{
    /// <summary>
    /// One favorite entry, written as an item element with id, name and type as XML attributes.
    /// </summary>
    public class FavoriteItem
    {
        private int _id;
        private string _name;
        private string _type;

        /// <summary>
        /// Empty constructor used by XML serializer
        /// </summary>
        public FavoriteItem()
        {
            ID = 0;
            Name = string.Empty;
            Type = string.Empty;
        }

        /// <summary>
        /// The parameter order here is id, name, type, while the AddItem methods take id, type,
        /// name.
        /// </summary>
        public FavoriteItem(int id, string name, string type)
        {
            ID = id;
            Name = name;
            Type = type;
        }

        [XmlAttribute("id")]
        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }
        [XmlAttribute("name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        [XmlAttribute("type")]
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }
        public override string ToString()
        {
            // Example: type "Player", name "A" and id 12 give "Player, A (12)".
            return this.Type + ", " + this.Name + " (" + this.ID + ")";
        }
    }

    /// <summary>
    /// Root of the XML document: a Favorites element that holds Savegames, with one Savegame
    /// element per savegame.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "Favorites")]
    public class FavoritesManager
    {
        /// <summary>
        /// This is not a public property, so XmlSerializer does not write it. The constructor and
        /// Load both set it to null, so a listener must be attached after each load.
        /// </summary>
        private IWebCallbacks _listener;

        private const string FILENAME = "favorites.xml";
        /// <summary>
        /// Shared instance, returned by getInstance and overwritten by Load.
        /// </summary>
        private static FavoritesManager _instance = null;

        private List<FavoritesSaveGame> _savegames = null;

        public FavoritesManager():base()
        {
            this._savegames = new List<FavoritesSaveGame>();
            this.setParent(null);
        }

        internal IWebCallbacks GetUpdateListener()
        {
            return this._listener;
        }

        internal void setParent(IWebCallbacks listener)
        {
            this._listener = listener;
        }

        [XmlArray("Savegames")]
        [XmlArrayItem(typeof(FavoritesSaveGame), ElementName = "Savegame")]
        public List<FavoritesSaveGame> SaveGames
        {
            get
            {
                return this._savegames;
            }
            set
            {
                this._savegames = value;
            }
        }

        /// <summary>
        /// Creates the shared instance on the first call and returns the same object after that,
        /// until Load replaces it.
        /// </summary>
        public static FavoritesManager getInstance()
        {
            if (_instance == null)
            {
                _instance = new FavoritesManager();
            }
            return _instance;
        }

        /// <summary>
        /// Finds the savegame whose ID equals the current base year. If none exists, one is created
        /// and added, so the result is never null and the call can grow SaveGames.
        /// </summary>
        public FavoritesSaveGame GetCurrentSaveFavorites()
        {
            int id = GameSession2.GetBaseYear();
            FavoritesSaveGame gfs = _savegames.Find(delegate(FavoritesSaveGame fs)
                {
                    return fs.ID == id;
                });
            if (gfs == null)
            {
                gfs = new FavoritesSaveGame(id);
                this._savegames.Add(gfs);
            }

            return gfs;
        }

        /// <summary>
        /// Same find-or-create as GetCurrentSaveFavorites, but for a given ID. Because a missing
        /// entry is added, even a HasItem check leaves a new empty savegame behind, and the next
        /// Save writes it out.
        /// </summary>
        public FavoritesSaveGame GetFavorites(int savegameID)
        {
            FavoritesSaveGame gfs = _savegames.Find(delegate(FavoritesSaveGame fs)
            {
                return fs.ID == savegameID;
            });
            if (gfs == null)
            {
                gfs = new FavoritesSaveGame(savegameID);
                this._savegames.Add(gfs);
            }

            return gfs;
        }

        public static FavoritesManager Load()
        {
            try
            {
                XmlSerializer serializerObj = new XmlSerializer(typeof(FavoritesManager));
                String filename = Path.Combine(AppPaths.EnsureAppSupportFolder(), FILENAME);
                // When the file doesn't exist yet, the current or a fresh empty instance is
                // returned and nothing is read.
                if (!File.Exists(filename))
                {//se o arquivo não existir cria uma instância e retorna ele...
                    return getInstance();
                }
                using (TextReader textReader = new StreamReader(filename))
                {
                    // Call the Deserialize method and cast to the object type.
                    _instance = (FavoritesManager)serializerObj.Deserialize(textReader);
                    _instance.setParent(null);
                    textReader.Close();
                }

                return _instance;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Overwrites favorites.xml with the whole manager. On failure the error is logged through
        /// ErrorLogger and then thrown again to the caller.
        /// </summary>
        public void Save()
        {
            string filename = Path.Combine(AppPaths.EnsureAppSupportFolder(), FILENAME);

            try
            {
                XmlSerializer serializerObj = new XmlSerializer(typeof(FavoritesManager));
                using (TextWriter textWriter = new StreamWriter(filename))
                {
                    serializerObj.Serialize(textWriter, this);
                    textWriter.Close();
                }
            }
            catch (Exception e)
            {
                ErrorLogger.createErrorLog(e);
                throw e;
            }
        }

        /// <summary>
        /// Adds to the current base year's savegame and notifies the listener. It returns true even
        /// when the item was already there and nothing was added.
        /// </summary>
        public bool AddItem(int id, string type, string name)
        {
            FavoritesSaveGame current = GetFavorites(GameSession2.GetBaseYear());
            if (current != null)
            {
                current.AddItem(id, type, name);

                if(this.GetUpdateListener() != null)
                    this.GetUpdateListener().CustomFavoritesUpdated();

                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true and notifies the listener even when no matching item existed.
        /// </summary>
        public bool RemoveItem(int id, string type)
        {
            FavoritesSaveGame current = GetFavorites(GameSession2.GetBaseYear());
            if (current != null)
            {
                current.RemoveItem(id, type);

                if (this.GetUpdateListener() != null)
                    this.GetUpdateListener().CustomFavoritesUpdated();

                return true;
            }
            return false;
        }

        public bool HasItem(int id, string type)
        {
            FavoritesSaveGame current = GetFavorites(GameSession2.GetBaseYear());

            return current != null && current.HasItem(id, type);
        }
    }

    /// <summary>
    /// Favorites for one savegame, identified by the id attribute. Its items sit in an items
    /// element, with one item child per favorite.
    /// </summary>
    public class FavoritesSaveGame
    {
        private int _id;
        private List<FavoriteItem> _items;

        /// <summary>
        /// Empty constructor used by XML serializer
        /// </summary>
        public FavoritesSaveGame()
        {
            // ID stays 0 here and is filled from the id attribute when the serializer reads the
            // element.
            this.Items = new List<FavoriteItem>();
        }

        public FavoritesSaveGame(int savegameID)
        {
            ID = savegameID;
            this.Items = new List<FavoriteItem>();
        }

        [XmlAttribute("id")]
        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        [XmlArray("items")]
        [XmlArrayItem(typeof(FavoriteItem), ElementName = "item")]
        public List<FavoriteItem> Items
        {
            get { return _items; }
            set { _items = value; }
        }

        public void AddItem(int id, string type, string name)
        {
            // Items has a public setter and may be null, so the list is created again before use.
            if (this.Items == null)
            {
                this.Items = new List<FavoriteItem>();
            }
            // The duplicate check ignores the name. Adding (5, "player", "B") after (5, "Player",
            // "A") finds the first entry, so the list keeps "A" unchanged.
            FavoriteItem fi = this.Items.Find(delegate(FavoriteItem item)
            {
                return item.ID == id && String.Equals(item.Type, type,  StringComparison.InvariantCultureIgnoreCase);
            });

            if (fi == null)
            {
                this.Items.Add(new FavoriteItem(id, name, type));
            }
        }

        public void RemoveItem(int id, string type)
        {
            // A null list is replaced by an empty one, since there is nothing to remove.
            if (this.Items == null)
            {
                this.Items = new List<FavoriteItem>();
                return;
            }
            FavoriteItem fi = this.Items.Find(delegate(FavoriteItem item)
            {
                return item.ID == id && String.Equals(item.Type, type, StringComparison.InvariantCultureIgnoreCase);
            });

            if (fi != null)
            {
                this.Items.Remove(fi);
            }
        }

        public bool HasItem(int id, string type)
        {
            if (this.Items == null)
            {
                return false;
            }

            // Uses the same ID and case-insensitive Type rule as AddItem and RemoveItem, so all
            // three agree on what counts as the same favorite.
            FavoriteItem fi = this.Items.Find(delegate(FavoriteItem item)
            {
                return item.ID == id && String.Equals(item.Type, type, StringComparison.InvariantCultureIgnoreCase);
            });

            if (fi != null)
            {
                return true;
            }
            
            return false;

        }

        public override string ToString()
        {
            return "SaveGame '" + ID + "' has " + Items.Count + " favorites ";
        }
    }
}
