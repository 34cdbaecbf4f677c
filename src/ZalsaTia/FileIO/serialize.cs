using System;
using System.IO;
using ZalsaTia.GameObjects;

namespace ZalsaTia.FileIO
{



    /// <summary>
    /// Compact player export holding only birth date, abilities, height, weight and reputations.
    /// </summary>
    internal static class serialize
    {
        /// <summary>
        /// saves player information (birth date, abilities, height, weight and reputations) to a file.
        /// </summary>
        /// <param name="path">where to save</param>
        /// <param name="p">player to save</param>
        /// <returns>File exported successfully.</returns>
        public static bool savePlayerToFile(string path, Player p)
        {
            // Opened outside the try, so a bad path throws to the caller instead of returning
            // false.
            FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write);
            BinaryWriter writer = new BinaryWriter(fs);
            try
            {
 

                // Order: birth date as Int64, CA, PA, height, weight, then reputations world,
                // current, home, the reverse of PlayerIO's order. readPlayerFromFile must follow
                // it.
                writer.Write(p.Born.ToBinary());
                writer.Write(p.CA);
                writer.Write(p.PA);
                writer.Write(p.Height);
                writer.Write(p.Weight);
                writer.Write(p.WorldReputation);
                writer.Write(p.CurrentReputation);
                writer.Write(p.HomeReputation);
                
                writer.Flush();
                writer.Close();
                fs.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// overwrites appropriate attribute of player object from the file saved earlier. see above method.
        /// </summary>
        /// <param name="path">from where to read</param>
        /// <param name="p">what player object to load the file into</param>
        /// <returns>the updated player, or null on failure</returns>
        public static Player readPlayerFromFile(string path, Player p)
        {
            // Opened outside the try, so a missing file throws instead of returning null. After a
            // failed read p may already be partly overwritten.
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
            BinaryReader sr = new BinaryReader(fs);

            try
            {

                p.Born = new DateTime(sr.ReadInt64());
                p.CA = sr.ReadInt16();
                p.PA = sr.ReadInt16();
                p.Height = sr.ReadByte(); // height;
                p.Weight = sr.ReadByte(); // weight;
                p.WorldReputation = sr.ReadInt16();
                p.CurrentReputation = sr.ReadInt16();
                p.HomeReputation = sr.ReadInt16();
                sr.Close();
                fs.Close();
                return p;
            }
            catch (Exception)
            {
                return null;
            }
        }

    }
}
