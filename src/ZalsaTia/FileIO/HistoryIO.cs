/*
 * Records dated snapshots of a player's numeric attributes as small binary ".hst" files and reads
 * them back. The files sit under an application-support "history" folder, grouped by the session's
 * base year and then by the player's ID. SavePlayerHistory and ReadPlayerHistory share one byte
 * layout: a header of base year, zero-based day of year, year and player ID, then five ability and
 * reputation values, then one byte per matching property of seven attribute groups in a fixed
 * order. CreateAndGetPlayerPath builds and returns the player's folder for the other methods.
 * Errors are shown in a message box and returned as false, an empty string or null rather than
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using ZalsaTia.Converters;
using ZalsaTia.GameObjects;
using FMRTE_MacOS;

namespace ZalsaTia.FileIO
{
    static class HistoryIO
    {
        /// <summary>
        /// Writes one snapshot of the player for the current game date and returns true. Any
        /// exception, including one from creating the file, is shown to the user and returned as
        /// false.
        /// </summary>
        public static Boolean SavePlayerHistory(Player p)
        {
            try
            {
                // This call also creates the player's folders if they are missing. An empty string
                // here means that step already failed and showed its own message.
                string PlayerPath = CreateAndGetPlayerPath(p.ID);
                DateTime gameDate = GameSession2.GetGameDate();

                if (PlayerPath != String.Empty)
                {
                    // change thread culture to force using / delimiter between dd and MM
                    CultureInfo originalThreadCulture = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                    String fileName = Path.Combine(PlayerPath, gameDate.Day.ToString().PadLeft(2, '0') + "/" +
                                                               gameDate.Month.ToString().PadLeft(2, '0') + "/" +
                                                               gameDate.Year + ".hst");
                    // The previous culture is put back as soon as the name is built, so other code
                    // on this thread keeps its own formatting.
                    Thread.CurrentThread.CurrentCulture = originalThreadCulture;
                    int baseYear = GameSession2.GetBaseYear();
                    // FileMode.Create overwrites any earlier snapshot with the same name, so a
                    // second save on the same game day replaces the first.
                    FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);
                    BinaryWriter sr = new BinaryWriter(fs);

                    sr.Write(baseYear); // world date;
                    // The day is stored zero-based: for 1 February DayOfYear is 32, so 31 is
                    // written. ReadPlayerHistory passes this value and the year to
                    // DateConverter.dataCalculation to get the month and day back.
                    sr.Write((short)(GameSession2.GetGameDate().DayOfYear - 1));  // date;
                    sr.Write((short)GameSession2.GetGameDate().Year);  // date;
                    sr.Write(p.ID);
                    sr.Flush();
                    // ReadPlayerHistory reads each of these five values back as an Int16, so their
                    // order here must match its order of reads.
                    sr.Write(p.CA); // current ability;
                    sr.Write(p.PA); // potential ability;
                    sr.Write(p.HomeReputation); // home reputation;
                    sr.Write(p.CurrentReputation); // current reputation;
                    sr.Write(p.WorldReputation); // world reputation
                    // The seven groups must be written in the same order ReadPlayerHistory reads
                    // them, since the file holds no names or lengths, only bytes in sequence.
                    writePropertiesToStream(p.GoalKeeperAttributes, fs, String.Empty);
                    writePropertiesToStream(p.HiddenAttributes, fs, String.Empty);
                    writePropertiesToStream(p.MentalAttributes, fs, String.Empty);
                    writePropertiesToStream(p.PersonalityAttributes, fs, String.Empty);
                    writePropertiesToStream(p.TechnicalAttributes, fs, String.Empty);
                    writePropertiesToStream(p.PhysicalAttributes, fs, String.Empty);
                    writePropertiesToStream(p.Positions, fs, String.Empty);
                    fs.Flush();
                    sr.Close();
                    fs.Close();
                    return true;
                }
                else return false;

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Error");
                return false;
            }

        }

        /// <summary>
        /// Returns history/&lt;base year&gt;/&lt;ID&gt; under the application-support folder,
        /// creating each missing level first so the caller can use the path at once. On an
        /// exception it shows the message and returns String.Empty, which the save and check
        /// methods test for before going on.
        /// </summary>
        public static String CreateAndGetPlayerPath(int ID)
        {

            try
            {
                //get base year of the game session;
                int num = GameSession2.GetBaseYear();
                // Grouping by the session's base year keeps players with the same ID in sessions
                // with different base years out of each other's folders.
                if (!Directory.Exists(Path.Combine(AppPaths.EnsureAppSupportFolder(), "history")))
                {

                    Directory.CreateDirectory(Path.Combine(AppPaths.EnsureAppSupportFolder(), "history"));
                }
                //create year folder if not existed;
                if (!Directory.Exists(Path.Combine(AppPaths.EnsureAppSupportFolder(), "history", String.Empty + num)))
                {

                    Directory.CreateDirectory(Path.Combine(AppPaths.EnsureAppSupportFolder(), "history", String.Empty + num));
                }
                //create player id folder if not existed;
                if (!Directory.Exists(Path.Combine(AppPaths.EnsureAppSupportFolder(), "history", String.Empty + num, String.Empty + ID)))
                {

                    Directory.CreateDirectory(Path.Combine(AppPaths.EnsureAppSupportFolder(), "history", String.Empty + num, String.Empty + ID));
                }

                return Path.Combine(AppPaths.EnsureAppSupportFolder(), "history", String.Empty + num, String.Empty + ID);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return String.Empty;
            }
        }

        /// <summary>
        /// Builds the same file name SavePlayerHistory would use for the given date and reports
        /// whether that file exists. As a side effect it creates the player's folders through
        /// CreateAndGetPlayerPath.
        /// </summary>
        public static Boolean checkIfPlayerHasHistoryPointAtThisDate(int ID, DateTime date)
        {
            try
            {
                string PlayerPath = CreateAndGetPlayerPath(ID);

                if (PlayerPath != String.Empty)
                {
                    // change thread culture to force using / delimiter between dd and MM
                    CultureInfo originalThreadCulture = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                    String fileName = Path.Combine(PlayerPath, date.Day.ToString().PadLeft(2, '0') + "/" +
                                                                date.Month.ToString().PadLeft(2, '0') + "/" +
                                                                date.Year + ".hst");
                    Thread.CurrentThread.CurrentCulture = originalThreadCulture;

                    if (File.Exists(fileName))
                    {
                        return true;
                    }

                    return false;
                }
                else return false;

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Error");
                return false;
            }
        }

        /// <summary>
        /// Walks the public properties of obj by reflection and writes one signed byte for each
        /// SByte or Int16 property whose name is not in the skip list. Properties of other types
        /// write nothing. readPropertiesFromStream uses the same filter, so both sides stay aligned
        /// only while the two lists match.
        /// </summary>
        private static void writePropertiesToStream(object obj, Stream fs, String exclude)
        {
            BinaryWriter bw = new BinaryWriter(fs);

            Type t = obj.GetType();

            // The byte order follows the order in which GetProperties returns the properties, and
            // the reader relies on the same order.
            foreach (System.Reflection.PropertyInfo pi in t.GetProperties())
            {
                if ((pi.Name != "Medical Notes") &&
                    (pi.Name != "AssociatedClubId") &&
                    (pi.Name != "LoanStatusId") &&
                    (pi.Name != "CurrentWage") &&
                    (pi.Name != "DesiredWage") &&
                    (pi.Name != "MinNeededWage") &&
                    (pi.Name != "ClubContractRemainingMonths") &&
                    (pi.Name != "ClubContractRemainingWeeksInPendingMonth") &&
                    (pi.Name != "ClubContractOfferedWeeks")
                    && (pi.Name != "RefereeIsOfferedToManageClub"))
                {
                        if ((pi.PropertyType.Name == "SByte") || (pi.PropertyType.Name == "Int16"))
                        {
                            bw.Write(((sbyte)(pi.GetValue(obj, null))));
                        }
                }
            }
            // Flushing pushes this group's bytes to the shared stream before the caller writes the
            // next group or closes the stream.
            bw.Flush();
        }

        /// <summary>
        /// Loads one snapshot file into History under the keys "Date", "CA", "PA", the three
        /// reputation names and then each attribute property name. Returns false with History null
        /// when the stored ID differs from p.ID or on any exception. Returns false with an empty
        /// dictionary when the stored year or computed month is not positive.
        /// </summary>
        public static Boolean ReadPlayerHistory(Player p, string filename, out Dictionary<string, object> History)
        {
            try
            {
                History = null;
                FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
                BinaryReader r = new BinaryReader(fs);

                // The base-year header is read only to move past it; it is not checked against the
                // current session.
                r.ReadInt32();   // world date.
                Int16 day = r.ReadInt16(); // date;
                Int16 year = r.ReadInt16(); // date;
                int id = r.ReadInt32();   // player id.
                if (id != p.ID)
                {
                    return false;
                }

                History = new Dictionary<string, object>();
                int m = 0, d=0;
                // Turns the stored year and day of year into month and day. A non-positive year or
                // month makes the snapshot count as unreadable.
                DateConverter.dataCalculation(year, day, out m, out d);
                
                if ((year > 0) && (m > 0))
                {
                    History.Add("Date", new DateTime(year, m, d));
                }
                else return false;
                // These reads must mirror the write order in SavePlayerHistory.
                History.Add("CA", r.ReadInt16()); // current ability
                History.Add("PA", r.ReadInt16()); // potential ability
                History.Add("HomeReputation", r.ReadInt16());   // Home reputation
                History.Add("CurrentReputation", r.ReadInt16()); // Current reputation
                History.Add("WorldReputation", r.ReadInt16()); // World reputation
                // Each group's property names become dictionary keys. A name that appears in two
                // groups makes Dictionary.Add throw, which the catch below turns into false.
                History = readPropertiesFromStream(p.GoalKeeperAttributes, r, String.Empty, History);
                History = readPropertiesFromStream(p.HiddenAttributes, r, String.Empty, History);
                History = readPropertiesFromStream(p.MentalAttributes, r, String.Empty, History);
                History = readPropertiesFromStream(p.PersonalityAttributes, r, String.Empty, History);
                History = readPropertiesFromStream(p.TechnicalAttributes, r, String.Empty, History);
                History = readPropertiesFromStream(p.PhysicalAttributes, r, String.Empty, History);
                History = readPropertiesFromStream(p.Positions, r, String.Empty, History);
                r.Close();
                return true;
            }
            catch (Exception e)
            {
                History = null;
                MessageBox.Show(e.Message, "Error");
                return false;
            }
        }

        /// <summary>
        /// Returns the player's snapshots keyed by the date parsed from each file name and inserted
        /// in ascending date order. Returns null, after showing the message, when anything throws.
        /// </summary>
        public static Dictionary<DateTime, Dictionary<string, object>> GetPlayerHistoryPoints(Player p)
        {
            try
            {
                Dictionary<DateTime, Dictionary<string, object>> retHistoryList = new Dictionary<DateTime, Dictionary<string, object>>();

                string path = CreateAndGetPlayerPath(p.ID);

                DirectoryInfo Folder = new DirectoryInfo(path);

                // Only *.hst files directly in the player's folder are considered. A file whose
                // name does not parse as a date, or that ReadPlayerHistory rejects, is skipped.
                foreach (FileInfo fi in Folder.GetFiles("*.hst"))
                {
                    // change thread culture to force using / delimiter between dd and MM
                    CultureInfo originalThreadCulture = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                    DateTime d;
                    // The name without its extension is parsed as a date under the en-US culture
                    // set just above.
                    if (DateTime.TryParse(fi.Name.Replace(".hst", String.Empty), out d))
                    {
                        Dictionary<string, object> history = null;

                        if (ReadPlayerHistory(p, fi.FullName, out history))
                        {
                            // Two files that parse to the same date make Add throw, which ends the
                            // whole call with null.
                            retHistoryList.Add(d, history);
                        }
                    }
                    Thread.CurrentThread.CurrentCulture = originalThreadCulture;
                }
                // Rebuilds the dictionary from the entries sorted by date ticks, so they are
                // inserted earliest first.
                retHistoryList = retHistoryList.OrderBy(d => d.Key.Ticks).ToDictionary(d => d.Key, d => d.Value);

                return retHistoryList;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return null;
            }
        }

        /// <summary>
        /// Reads one signed byte per property that passes the same name and type filter as
        /// writePropertiesToStream, and stores it in data under the property name. The player
        /// object is used only for its type and is not changed.
        /// </summary>
        private static Dictionary<string, object> readPropertiesFromStream(object obj, BinaryReader sr, String exclude, Dictionary<string, object> data)
        {

            Type t = obj.GetType();

            foreach (System.Reflection.PropertyInfo pi in t.GetProperties())
            {
                if ((pi.Name != "Medical Notes") &&
                    (pi.Name != "AssociatedClubId") &&
                    (pi.Name != "LoanStatusId") &&
                    (pi.Name != "CurrentWage") &&
                    (pi.Name != "DesiredWage") &&
                    (pi.Name != "MinNeededWage") &&
                    (pi.Name != "ClubContractRemainingMonths") &&
                    (pi.Name != "ClubContractRemainingWeeksInPendingMonth") &&
                    (pi.Name != "ClubContractOfferedWeeks")
                    && (pi.Name != "RefereeIsOfferedToManageClub"))
                {
                    if ((pi.PropertyType.Name == "SByte") || (pi.PropertyType.Name == "Int16"))
                    {
                        data.Add(pi.Name, sr.ReadSByte());
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Lists the numbers of a player's files in the base-year folder. Each file path has the
        /// folder prefix removed and is kept when the rest starts with "&lt;base
        /// year&gt;/&lt;ID&gt;"; after stripping that prefix plus "/" and ".hst", the remainder is
        /// parsed as an int. For base year 10 and ID 7, a remainder of "10/7/42.hst" gives 42.
        /// Returns the numbers sorted ascending, or null when the folder does not exist or on an
        /// exception.
        /// </summary>
        public static List<int> getPlayerFilesNums(Player p)
        {
            try
            {
                List<int> retData = null;

                int num = GameSession2.GetBaseYear();

                string fullname = Path.Combine(AppPaths.EnsureAppSupportFolder(), "history", String.Empty + num);

                if (!Directory.Exists(fullname))
                {
                    return null;
                }

                // Directory.GetFiles returns only the files directly inside the base-year folder,
                // not its subfolders.
                string[] dirs = Directory.GetFiles(fullname);
                retData = new List<int>();
                foreach (string path in dirs)
                {
                    string newpath = path.Replace(fullname, String.Empty);
                    if (newpath.StartsWith(String.Empty + num + "/" + p.ID))
                    {
                        string id = newpath.Replace(String.Empty + num + "/" + p.ID + "/", String.Empty);
                        id = id.Replace(".hst", String.Empty);
                        int idint = 0;
                        if (int.TryParse(id, out idint))
                        {
                            retData.Add(idint);

                        }
                    }
                }
                retData.Sort();

                return retData;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return null;
            }
        }
    }
}
