/*
 * Saves a player's birth date, height, weight, abilities, reputations and attribute groups to a
 * binary file the caller names, and loads such a file back into an existing Player. Writer and
 * reader must walk the same fields and attribute groups in the same order, because the file
 * carries no field names. Attribute properties are picked by reflection with a name filter that
 * skips fewer names than the one in HistoryIO, so the two formats differ. Failures are shown in a
 * message box and returned as false, except in getPlayerFilesNums, which lets exceptions reach the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ZalsaTia.Converters;
using ZalsaTia.GameObjects;
using FMRTE_MacOS;

namespace ZalsaTia.FileIO
{
    static class PlayerIO
    {


        /// <summary>
        /// Writes the player to filepath, replacing any existing file, and returns true. Any
        /// exception is shown and returned as false.
        /// </summary>
        public static Boolean SavePlayerAttributes(Player p, String filepath)
        {
            try
            {
                FileStream fs = new FileStream(filepath, FileMode.Create, FileAccess.Write);
                BinaryWriter sr = new BinaryWriter(fs);
                // The birth day is stored as the 1-based DayOfYear, so 1 February is written as
                // 32, followed by the year, both as Int16.
                sr.Write((Int16)(p.Born.DayOfYear));  // date;
                sr.Write((Int16)(p.Born.Year));  // year;
                // ReadPlayerAttributes reads height and weight back as single bytes and the next
                // five values as Int16, so this order must not change.
                sr.Write(p.Height);  // height;
                sr.Write(p.Weight);  // weight;
                sr.Write(p.CA); // current ability;
                sr.Write(p.PA); // potential ability;
                sr.Write(p.HomeReputation); // home reputation;
                sr.Write(p.CurrentReputation); // current reputation;
                sr.Write(p.WorldReputation); // world reputation
                // The order of these groups must match the order of reads in ReadPlayerAttributes.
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
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Error");
                return false;
            }
        }

        /// <summary>
        /// Writes one signed byte per SByte or Int16 public property not in the skip list. Wage and
        /// contract-month properties are not skipped here, so they are part of this format.
        /// </summary>
        private static void writePropertiesToStream(object obj, Stream fs, String exclude)
        {
            BinaryWriter bw = new BinaryWriter(fs);

            Type t = obj.GetType();

            foreach (System.Reflection.PropertyInfo pi in t.GetProperties())
            {
                if ((pi.Name != "Medical Notes") &&
                    (pi.Name != "AssociatedClubId") &&
                    (pi.Name != "LoanStatusId") &&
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
            bw.Flush();
        }

        /// <summary>
        /// Overwrites p's fields in the order SavePlayerAttributes wrote them and returns true. On
        /// an exception it shows the message and returns false, and p may already hold some values
        /// read from the file.
        /// </summary>
        public static Boolean ReadPlayerAttributes(Player p, String filepath)
        {
            try
            {
                FileStream fs = new FileStream(filepath, FileMode.Open, FileAccess.Read);
                BinaryReader r = new BinaryReader(fs);
                Int16 day = r.ReadInt16(); // date;
                Int16 year = r.ReadInt16(); // year;
                int m, d;
                DateConverter.dataCalculation(year, day, out m, out d);
                // When the stored year or computed month is not positive, Born keeps its previous
                // value while the remaining fields are still read.
                if ((year > 0) && (m>0))
                {
                    p.Born = new DateTime(year, m, d);
                }

                p.Height = r.ReadByte(); // height;
                p.Weight = r.ReadByte(); // weight;
                p.CA = r.ReadInt16();   // current ability;
                p.PA = r.ReadInt16();   // potential ability;
                p.HomeReputation = r.ReadInt16();   // Home reputation;
                p.CurrentReputation = r.ReadInt16();   // Current reputation;
                p.WorldReputation = r.ReadInt16();   // World reputation;
                readPropertiesFromStream(p.GoalKeeperAttributes, r, String.Empty);
                readPropertiesFromStream(p.HiddenAttributes, r, String.Empty);
                readPropertiesFromStream(p.MentalAttributes, r, String.Empty);
                readPropertiesFromStream(p.PersonalityAttributes, r, String.Empty);
                readPropertiesFromStream(p.TechnicalAttributes, r, String.Empty);
                readPropertiesFromStream(p.PhysicalAttributes, r, String.Empty);
                readPropertiesFromStream(p.Positions, r, String.Empty);
                r.Close();
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Error");
                return false;
            }
        }

        /// <summary>
        /// Sets each filtered property of obj from the next signed byte in the stream, so the
        /// player's attribute objects are changed in place.
        /// </summary>
        private static void readPropertiesFromStream(object obj, BinaryReader sr, String exclude)
        {

            Type t = obj.GetType();

            foreach (System.Reflection.PropertyInfo pi in t.GetProperties())
            {
                if ((pi.Name != "Medical Notes") &&
                    (pi.Name != "AssociatedClubId") &&
                    (pi.Name != "LoanStatusId") &&
                    (pi.Name != "ClubContractRemainingWeeksInPendingMonth") &&
                    (pi.Name != "ClubContractOfferedWeeks")
                    && (pi.Name != "RefereeIsOfferedToManageClub"))
                {
                    if ((pi.PropertyType.Name == "SByte") || (pi.PropertyType.Name == "Int16"))
                    {
                        pi.SetValue(obj, sr.ReadSByte(), null);
                    }
                }
            }
        }

        /// <summary>
        /// Filters file names the same way as HistoryIO.getPlayerFilesNums but has no try block or
        /// existence check, so a missing base-year folder makes Directory.GetFiles throw to the
        /// caller.
        /// </summary>
        public static List<int> getPlayerFilesNums(Player p)
        {
            List<int> retData = null;

            int num = GameSession2.GetBaseYear();

            string fullname = Path.Combine(AppPaths.EnsureAppSupportFolder(), "history", String.Empty + num);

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

    }
}
