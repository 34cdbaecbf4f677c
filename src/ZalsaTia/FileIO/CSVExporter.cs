/*
 * Writes one object's numeric properties to a file as a single semicolon-separated line. For a
 * Player, the line starts with its displayed name, CA and PA. Next comes the type name. Then, for
 * each public property not in the excluded name list, either its own name and value or a nested
 * object's numeric members. Every value is preceded by ";", so the line begins with a semicolon,
 * and no newline is written.
 */
using ZalsaTia.GameObjects;
using ZalsaTia.Scouting;
using FMRTE_MacOS;
using System;
using System.IO;
using System.Reflection;

namespace ZalsaTia.FileIO
{
    static class CSVExporter
    {
        public static bool ExportPropertiesToCSV(string filename, object obj)
        {
            try
            {
                // FileMode.Create overwrites an existing file.
                FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write);
                writePropertiesToStream(obj, fs);
                fs.Close();
                return true;
            }
            catch (Exception ex)
            {
                // Any failure while opening or writing shows the message and returns false.
                MessageBox.Show(ex.Message, "Error");
                return false;
            }
        }

        public static void writePropertiesToStream(object obj, FileStream fs)
        {
            // The writer is not closed here, so the caller's stream stays open. The Flush at the
            // end is what pushes the buffered text into the stream.
            StreamWriter sw = new StreamWriter(fs);
            Type t = obj.GetType();
            if(obj is Player)
            {
                Player player = obj as Player;
                sw.Write(";" + player.DisplayedName);
                sw.Write(";" + player.CA);
                sw.Write(";" + player.PA);
            }
            sw.Write(";" + obj.GetType().Name);
            foreach (PropertyInfo prop in t.GetProperties())
            {
                if (prop.Name != "PersonAttributeGroup" && prop.Name != "MentalAttributes" && 
                    prop.Name != "PhysicalAttributes" && prop.Name != "PlayerTags" && prop.Name != "Position" &&
                    prop.Name != "PlayerStatus" && prop.Name != "PlayerRating" && prop.Name != "TacticPosition" &&
                    prop.Name != "FirstTeamPosition" && prop.Name != "YouthTeamPosition" && prop.Name != "PlayerGenericPlayerBasic" &&
                    prop.PropertyType.IsClass)
                {
                    // Only nested objects whose direct base type is BaseObject, or of type
                    // PlayerRating, are written. They appear as the property name followed by
                    // their members.
                    if (prop.PropertyType.BaseType == typeof(BaseObject) || prop.PropertyType == typeof(PlayerRating))
                    {
                        sw.Write(";" + prop.Name);
                        object p1 = prop.GetValue(obj, null);
                        foreach (PropertyInfo prop2 in prop.PropertyType.GetProperties())
                        {
                            // Matching by type name limits output to sbyte and int members; byte,
                            // short and long members are skipped.
                            if (prop2.PropertyType.Name == "SByte" || prop2.PropertyType.Name == "Int32")
                            {
                                // Produces pairs such as ";Name;15".
                                sw.Write(";" + prop2.Name + ";" + prop2.GetValue(p1, null));
                            }
                        }
                    }
                }
                // Same exclusion list as above, but without the class check, so this branch
                // handles value-typed properties.
                if (prop.Name != "PersonAttributeGroup" && prop.Name != "MentalAttributes" &&
                    prop.Name != "PhysicalAttributes" && prop.Name != "PlayerTags" && prop.Name != "Position" &&
                    prop.Name != "PlayerStatus" && prop.Name != "PlayerRating" && prop.Name != "TacticPosition" &&
                    prop.Name != "FirstTeamPosition" && prop.Name != "YouthTeamPosition" && prop.Name != "PlayerGenericPlayerBasic")
                {
                    if (prop.PropertyType.Name == "SByte" || prop.PropertyType.Name == "Int32")
                    {
                        //for sbyte, int32
                        sw.Write(";" + prop.Name + ";" + prop.GetValue(obj, null));
                    }
                }
            }
            // Without this flush, text still buffered in the writer would not reach the file
            // before the caller closes the stream.
            sw.Flush();
        }
    }
}
