/*
 * Rates football players against configurable per-position attribute weights, and keeps those
 * weights in one static list, GeneralPositions, that every method here reads or replaces.
 * InitScout fills the list in one of three ways: from the ratings file named in AppPaths.Settings,
 * from the default file, or from built-in defaults. The load and save methods swap the list with
 * an XML file, or an older binary one, and record the chosen path back into the settings.
 * CalculateGeneralRating turns a player's attributes, PA–CA gap and age into current and potential
 * scores between 0 and 99.99. GetBestRatings, getGeneralPositionRating and
 * getPositionalPositionRating run it across positions, and the last also blends in the player's
 * familiarity with a specific position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using System.Runtime;
using System.Runtime.Remoting;
using ZalsaTia.FastDynamicPropertyAccessor;
using ZalsaTia.GameObjects;
using FMRTE_MacOS;

namespace ZalsaTia.Scouting
{
    [Serializable]
    static class Scout
    {
        /// <summary>
        /// The shared weight table. It stays null until InitScout or a load runs, and a load
        /// replaces it as a whole. The two lookup methods append a fresh GeneralPosition when the
        /// position they need is missing.
        /// </summary>
        public static List<GeneralPosition> GeneralPositions;
        /// <summary>
        /// Location of the default ratings file inside the app's resource folder. Saving to exactly
        /// this string clears RatingsPath, so later loads fall back here. The check is an ordinal
        /// string comparison, so a differently written path to the same file counts as a user file.
        /// </summary>
        private static readonly string defaultPath = Path.Combine(AppPaths.GetResourcePath(), StringResolver.ResolveString(982715776), StringResolver.ResolveString(982715790));
        /// <summary>
        /// Scales the PA minus CA gap into potential points. In CalculateGeneralRating a gap of 40
        /// becomes 40 × 0.3 = 12 points, before the age factor, added to each ability-dependent
        /// attribute on the 5–100 scale.
        /// </summary>
        static double AbilityImportance = 0.3;
        /// <summary>
        /// Share of a positional rating that depends on position familiarity; the remaining 0.48 of
        /// the general rating is kept whatever the familiarity. In CalculateGeneralRatingOLD it
        /// only decides which branch forms the current rating.
        /// </summary>
        static double PositionImportance = 0.52;

        #region Save Settings

        /// <summary>
        /// Save the configurations of your Ratings
        /// </summary>
        public static bool saveScoutSettingsXML(String path)
        {
            // Any failure, from creating the folder to saving the settings, is shown in a message
            // box and reported as false instead of being thrown to the caller.
            try
            {
                /*Create FM Run The Editor folder if it doesn't exist */
                Directory.CreateDirectory(Path.Combine(AppPaths.EnsureAppSupportFolder(), StringResolver.ResolveString(982715776)));
                // Every position runs calculateMaxs before it is serialized, the same step that
                // loading and the reflection rating perform, so the file is written from freshly
                // recalculated positions.
                foreach (GeneralPosition pos in GeneralPositions)
                {
                    pos.calculateMaxs();
                }
                // The root type List<GeneralPosition> must match what loadScoutSettingsXML
                // deserializes, or reading the file back fails.
                XmlSerializer serializerXml = new XmlSerializer(typeof(List<GeneralPosition>));
                // Save to XML
                using (TextWriter writerXml = new StreamWriter(path))
                {
                    serializerXml.Serialize(writerXml, GeneralPositions);
                    writerXml.Close();
                }
                // Update App.config to have knowledge of the last file selected
                if (path != defaultPath)
                {
                    // A custom path becomes the remembered ratings file, which the parameterless
                    // loadScoutSettings and InitScout open next time.
                    AppPaths.Settings.RatingsPath = path;
                }
                else
                {
                    AppPaths.Settings.RatingsPath = string.Empty; //This will guarantee that, if the user changes preferences, the defaults that he saved will have more priority
                }
                // The settings are persisted right away, so the remembered path survives a restart
                // even if nothing else saves them.
                AppPaths.Settings.Save();
                // True only after both the XML file and the settings were written without an
                // exception.
                return true;
            }
            catch (Exception ex)
            {
                // ex.Source is used as the caption and ex.Message as the text.
                MessageBox.Show(ex.Message, ex.Source);
                return false;
            }
        }

        /// <summary>
        /// Save the configurations of your Ratings using XML serializer
        /// </summary>
        public static bool saveScoutSettings(String path)
        {
            // Every save through this entry point uses XML; the binary writer saveScoutSettingsOLD
            // is reached only by calling it directly.
            return saveScoutSettingsXML(path);
        }

        /// <summary>
        /// Save the configurations of your Ratings
        /// </summary>
        public static bool saveScoutSettingsOLD(String path)
        {
            // Same flow as the XML save, but the list is written with BinaryFormatter, so the
            // GeneralPosition graph has to be serializable for it to succeed.
            try
            {
                /*Create FM Run The Editor folder if it doesn't exist */
                Directory.CreateDirectory(Path.Combine(AppPaths.EnsureAppSupportFolder(), StringResolver.ResolveString(982715776)));
                foreach (GeneralPosition pos in GeneralPositions)
                {
                    pos.calculateMaxs();
                }
                /* Save and update app.config */
                System.IO.Stream stream = File.Open(path, FileMode.Create);
                // FileMode.Create above creates the file or truncates an existing one, so an
                // earlier binary file at the path is overwritten.
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                bFormatter.Serialize(stream, GeneralPositions);
                stream.Close();
                // Update App.config to have knowledge of the last file selected
                if (path != defaultPath)
                    AppPaths.Settings.RatingsPath = path;
                else
                    AppPaths.Settings.RatingsPath = string.Empty; //This will guarantee that, if the user changes preferences, the defaults that he saved will have more priority
                return true;
            }
            catch (Exception ex)
            {
                // The same error handling as the XML save: the message is shown and false is
                // returned.
                MessageBox.Show(ex.Message, ex.Source);
                return false;
            }
        }

        /// <summary>
        /// Save the configurations of your Ratings using XML serializer
        /// </summary>
        public static bool saveScoutSettings()
        {
            /* If not selected any file to save, take the one from app.config */
            if (AppPaths.Settings.RatingsPath == string.Empty || AppPaths.Settings.RatingsPath == null)
                return saveScoutSettings(defaultPath);
            else
                return saveScoutSettings(AppPaths.Settings.RatingsPath);
        }

        #endregion

        #region Load Settings

        /// <summary>
        /// Load the configurations of your Ratings using XML
        /// </summary>
        public static bool loadScoutSettingsXML(String path)
        {
            // The deserialized list is assigned only when Deserialize succeeds. A missing or
            // malformed file therefore leaves the previous list in place, shows the error and
            // returns false.
            try
            {
                using (TextReader readerXml = new StreamReader(path))
                {
                    XmlSerializer deserializerXml = new XmlSerializer(typeof(List<GeneralPosition>));
                    // The loaded list replaces the shared one wholesale, so positions appended
                    // earlier by the lookup methods are gone afterwards.
                    GeneralPositions = (List<GeneralPosition>)deserializerXml.Deserialize(readerXml);
                    readerXml.Close();
                    // Each loaded position is recalculated right after deserializing, before any
                    // rating code can read it.
                    foreach (GeneralPosition pos in GeneralPositions)
                    {
                        pos.calculateMaxs();
                    }
                }
                // The path is recorded only after a successful read, so a file that failed to load
                // never becomes the remembered one.
                if (!string.IsNullOrEmpty(path))
                {
                    // The case-insensitive comparison avoids rewriting the settings when the same
                    // file is reloaded. Unlike saving, loading the default file also records it as
                    // RatingsPath.
                    if (AppPaths.Settings.RatingsPath == null || !AppPaths.Settings.RatingsPath.Equals(path, StringComparison.InvariantCultureIgnoreCase))
                    {
                        AppPaths.Settings.RatingsPath = path;            //We should save here, because in InitScout, if something goes wrong, we don't have the path already.
                        AppPaths.Settings.Save();                        //This will prevent a run time error, to not be possible to save the config because of a invalid ratings path.
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Errors surface as a message box plus false. InitScout does not read the returned
                // value.
                MessageBox.Show(ex.Message, ex.Source);
                return false;
            }
        }

        /// <summary>
        /// Load the configurations of your Ratings using XML
        /// </summary>
        public static bool loadScoutSettings(String path)
        {
            // Every load through this entry point reads XML; files in the binary format have to go
            // through loadScoutSettingsOLD.
            return loadScoutSettingsXML(path);
        }

        /// <summary>
        /// Load the configurations of your Ratings using the old binary deserializer
        /// </summary>
        internal static bool loadScoutSettingsOLD(String path)
        {
            // Reads a BinaryFormatter file of the kind saveScoutSettingsOLD writes. It leaves
            // RatingsPath untouched, so the remembered file stays whatever it was.
            try
            {
                // FileMode.Open throws if the file does not exist; the catch turns that into a
                // message box and false.
                System.IO.Stream stream = File.Open(path, FileMode.Open);
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bFormatter = new
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                GeneralPositions = (List<GeneralPosition>)bFormatter.Deserialize(stream);
                stream.Close();
                // As with the XML load, every position is recalculated only after the whole list
                // has been read.
                foreach (GeneralPosition pos in GeneralPositions)
                {
                    pos.calculateMaxs();
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ex.Source);
                return false;
            }
        }

        /// <summary>
        /// Load the configurations of your Ratings
        /// </summary>
        public static bool loadScoutSettings()
        {
            /* If not selected any file to load, take the one from app.config */
            if (AppPaths.Settings.RatingsPath == string.Empty || AppPaths.Settings.RatingsPath == null)
                return loadScoutSettings(defaultPath);
            else
                return loadScoutSettings(AppPaths.Settings.RatingsPath);
        }

        #endregion

        /// <summary>
        /// Initialize Scout configurations
        /// </summary>
        public static void InitScout()
        {
            // Starts from an empty list, so the branches below fill a fresh list and never append
            // to an earlier one.
            GeneralPositions = new List<GeneralPosition>();

            //This block of code will try to load the file selected by the user. If file doesn't exist or any kind of exception occur, it will load the default settings.
            string path = AppPaths.Settings.RatingsPath;
            // An empty or null RatingsPath means no file was chosen, or the last save went to the
            // default path, so the defaults are used.
            if (path == string.Empty || path == null)
            {
                loadDefaultGeneralSettings();
            }
            else
            {
                try
                {
                    // A remembered file that no longer exists falls back to the defaults silently,
                    // without any message box.
                    if (File.Exists(path))
                        loadScoutSettings(path);
                    else
                        loadDefaultGeneralSettings();
                }
                catch (Exception)
                {
                    // Only exceptions raised outside loadScoutSettings reach this catch, because
                    // that method handles its own.
                    loadDefaultGeneralSettings();
                }
            }
        }

        /// <summary>
        /// Create default Ratings settings
        /// </summary>
        public static void loadDefaultGeneralSettings()
        {
            // When the default file exists it replaces the list and, through loadScoutSettingsXML,
            // becomes RatingsPath. Otherwise the weights below live only in memory until a later
            // save writes them.
            if (File.Exists(defaultPath))
                loadScoutSettings(defaultPath);
            else
            {
                // Only the goalkeeper gets explicit weights. CalculateGeneralRating scores only
                // weights above zero, so the zeros and the -20 on Eccentricity add nothing there.
                // CalculateGeneralRatingOLD, by contrast, counts the negative product against the
                // player.
                GeneralPosition pos = new GeneralPosition();
                //Goalkeeper settings
                pos.Position = EnumPlayerGeneralPositions.GK;
                pos.GoalKeeperAttributes.AerialAbility.Value = 40;
                pos.GoalKeeperAttributes.CommandOfArea.Value = 40;
                pos.GoalKeeperAttributes.Communication.Value = 60;
                pos.GoalKeeperAttributes.Eccentricity.Value = -20;
                pos.GoalKeeperAttributes.Handling.Value = 100;
                pos.GoalKeeperAttributes.Kicking.Value = 0;
                pos.GoalKeeperAttributes.OneOnOnes.Value = 40;
                pos.GoalKeeperAttributes.Reflexes.Value = 100;
                pos.GoalKeeperAttributes.RushingOut.Value = 0;
                pos.GoalKeeperAttributes.TendencyToPunch.Value = 0;
                pos.GoalKeeperAttributes.Throwing.Value = 0;

                //Mental settings
                pos.MentalAttributes.Aggression.Value = 0;
                // With AbilityDependent set to false, the PA–CA bonus is kept off this attribute,
                // so its potential contribution equals its current one. Determination, Flair and
                // NaturalFitness below are set the same way.
                pos.MentalAttributes.Aggression.AbilityDependent = false;
                pos.MentalAttributes.Anticipation.Value = 10;
                pos.MentalAttributes.Bravery.Value = 40;
                pos.MentalAttributes.Composure.Value = 10;
                pos.MentalAttributes.Concentration.Value = 40;
                pos.MentalAttributes.Creativity.Value = 0;
                pos.MentalAttributes.Decisions.Value = 20;
                pos.MentalAttributes.Determination.Value = 0;
                pos.MentalAttributes.Determination.AbilityDependent = false;
                pos.MentalAttributes.Flair.Value = 0;
                pos.MentalAttributes.Flair.AbilityDependent = false;
                pos.MentalAttributes.Influence.Value = 20;
                pos.MentalAttributes.OffTheBall.Value = 0;
                pos.MentalAttributes.Positioning.Value = 80;
                pos.MentalAttributes.Teamwork.Value = 20;
                pos.MentalAttributes.Workrate.Value = 0;

                //Physical settings
                pos.PhysicalAttributes.Acceleration.Value = 20;
                pos.PhysicalAttributes.Agility.Value = 40;
                pos.PhysicalAttributes.Balance.Value = 10;
                pos.PhysicalAttributes.Jumping.Value = 60;
                pos.PhysicalAttributes.LeftFoot.Value = 0;
                pos.PhysicalAttributes.NaturalFitness.Value = 10;
                pos.PhysicalAttributes.NaturalFitness.AbilityDependent = false;
                pos.PhysicalAttributes.Pace.Value = 0;
                pos.PhysicalAttributes.RightFoot.Value = 0;
                pos.PhysicalAttributes.Stamina.Value = 0;
                pos.PhysicalAttributes.Strength.Value = 20;
                // Added first, so the goalkeeper precedes every other position in the list.
                GeneralPositions.Add(pos);
                // The other eleven positions take whatever the
                // GeneralPosition(EnumPlayerGeneralPositions) constructor provides. List order
                // matters: GetBestRatings keeps the earlier position on a tie, and the lookups
                // return the first match.
                GeneralPositions.Add(new GeneralPosition(EnumPlayerGeneralPositions.AM));
                GeneralPositions.Add(new GeneralPosition(EnumPlayerGeneralPositions.CB));
                GeneralPositions.Add(new GeneralPosition(EnumPlayerGeneralPositions.DM));
                GeneralPositions.Add(new GeneralPosition(EnumPlayerGeneralPositions.FB));
                GeneralPositions.Add(new GeneralPosition(EnumPlayerGeneralPositions.FS));
                GeneralPositions.Add(new GeneralPosition(EnumPlayerGeneralPositions.M));
                GeneralPositions.Add(new GeneralPosition(EnumPlayerGeneralPositions.SW));
                GeneralPositions.Add(new GeneralPosition(EnumPlayerGeneralPositions.TS));
                GeneralPositions.Add(new GeneralPosition(EnumPlayerGeneralPositions.WB));
                GeneralPositions.Add(new GeneralPosition(EnumPlayerGeneralPositions.WG));
                GeneralPositions.Add(new GeneralPosition(EnumPlayerGeneralPositions.WM));
            }
        }

        /// <summary>
        /// Calculates Actual and Potential rating of a player for a defined position, reading the attributes by reflection
        /// </summary>
        /// <param name="p"></param>
        /// <param name="curPos"></param>
        /// <param name="currentRating"></param>
        /// <param name="potentialRating"></param>
        internal static void CalculateGeneralRatingOLD(Player p, GeneralPosition curPos, out double currentRating, out double potentialRating)
        {
            // Reflection variant. Every property of each player attribute group is paired with the
            // position's ScoutAttribute of the same name, so both classes must share property
            // names, and the player values must unbox as sbyte or the casts throw.
            byte Countpos = 0, Countneg = 0, PotCountpos = 0, PotCountneg = 0;
            double
                PositivePlayerPoints = 0, NegativePlayerPoints = 0, PotPositivePlayerPoints = 0, PotNegativePlayerPoints = 0,
                tempatt, tempdef, finalPer, potFinalPer;
            // PA minus CA. Here each gap point adds AbilityImportance × 5 = 1.5 to an
            // ability-dependent attribute, with no age factor and no cap, so a gap of 20 lifts a
            // 75 to 105 before weighting.
            short DifPACA = (short)(p.PA - p.CA);
            int MaxNegativePoints = 0, MaxPositivePoints = 0; //sum of the players limited to max attribute
            // Recalculated on every call, before the position's sums are read at the end of the
            // method.
            curPos.calculateMaxs();
            // Goalkeeper group. The five loops after it repeat the same steps for the technical,
            // hidden, mental, physical and personality groups.
            foreach (PropertyInfo prop in p.GoalKeeperAttributes.GetType().GetProperties())
            {
                ScoutAttribute weight = (ScoutAttribute)(curPos.GoalKeeperAttributes.GetType().GetProperty(prop.Name)).GetValue(curPos.GoalKeeperAttributes, null);
                // Multiplying by 5 takes the 1–20 scale to 5–100, the same scale the gap bonus is
                // added on.
                int val = (sbyte)prop.GetValue(p.GoalKeeperAttributes, null);
                val *= 5;
                double tempPot = 0;
                // For potential, ability-dependent attributes are raised by the gap before
                // weighting; the others score the same as their current value.
                if (weight.AbilityDependent)
                {
                    tempPot = val + DifPACA * AbilityImportance * 5;
                    tempPot *= weight.Value;
                }
                else
                    tempPot = weight.Value * val;
                // Products are split by sign into separate sums and counts. A zero product, from a
                // zero weight or a zero value, is counted on neither side.
                if (tempPot > 0)
                {
                    PotPositivePlayerPoints += tempPot;
                    PotCountpos++;
                }
                else
                    if (tempPot < 0)
                {
                    PotNegativePlayerPoints += tempPot;
                    PotCountneg++;
                }
                // The current score uses the raw value with no gap bonus, so a positive gap makes
                // potential at least current only on positively weighted attributes.
                double temp = weight.Value * val;
                if (temp > 0)
                {
                    PositivePlayerPoints += temp;
                    Countpos++;
                }
                else
                    if (temp < 0)
                {
                    NegativePlayerPoints += temp;
                    Countneg++;
                }
            }
            foreach (PropertyInfo prop in p.TechnicalAttributes.GetType().GetProperties())
            {
                ScoutAttribute weight = (ScoutAttribute)(curPos.TechnicalAttributes.GetType().GetProperty(prop.Name)).GetValue(curPos.TechnicalAttributes, null);
                int val = (sbyte)prop.GetValue(p.TechnicalAttributes, null);
                val *= 5;
                double tempPot = 0;
                if (weight.AbilityDependent)
                {
                    tempPot = val + DifPACA * AbilityImportance * 5;
                    tempPot *= weight.Value;
                }
                else
                    tempPot = weight.Value * val;
                if (tempPot > 0)
                {
                    PotPositivePlayerPoints += tempPot;
                    PotCountpos++;
                }
                else
                    if (tempPot < 0)
                {
                    PotNegativePlayerPoints += tempPot;
                    PotCountneg++;
                }
                double temp = weight.Value * val;
                if (temp > 0)
                {
                    PositivePlayerPoints += temp;
                    Countpos++;
                }
                else
                    if (temp < 0)
                {
                    NegativePlayerPoints += temp;
                    Countneg++;
                }
            }
            foreach (PropertyInfo prop in p.HiddenAttributes.GetType().GetProperties())
            {
                ScoutAttribute weight = (ScoutAttribute)(curPos.HiddenAttributes.GetType().GetProperty(prop.Name)).GetValue(curPos.HiddenAttributes, null);
                int val = (sbyte)prop.GetValue(p.HiddenAttributes, null);
                val *= 5;
                double tempPot = 0;
                if (weight.AbilityDependent)
                {
                    tempPot = val + DifPACA * AbilityImportance * 5;
                    tempPot *= weight.Value;
                }
                else
                    tempPot = weight.Value * val;
                if (tempPot > 0)
                {
                    PotPositivePlayerPoints += tempPot;
                    PotCountpos++;
                }
                else
                    if (tempPot < 0)
                {
                    PotNegativePlayerPoints += tempPot;
                    PotCountneg++;
                }
                double temp = weight.Value * val;
                if (temp > 0)
                {
                    PositivePlayerPoints += temp;
                    Countpos++;
                }
                else
                    if (temp < 0)
                {
                    NegativePlayerPoints += temp;
                    Countneg++;
                }
            }
            foreach (PropertyInfo prop in p.MentalAttributes.GetType().GetProperties())
            {
                ScoutAttribute weight = (ScoutAttribute)(curPos.MentalAttributes.GetType().GetProperty(prop.Name)).GetValue(curPos.MentalAttributes, null);
                int val = (sbyte)prop.GetValue(p.MentalAttributes, null);
                val *= 5;
                double tempPot = 0;
                if (weight.AbilityDependent)
                {
                    tempPot = val + DifPACA * AbilityImportance * 5;
                    tempPot *= weight.Value;
                }
                else
                    tempPot = weight.Value * val;
                if (tempPot > 0)
                {
                    PotPositivePlayerPoints += tempPot;
                    PotCountpos++;
                }
                else
                    if (tempPot < 0)
                {
                    PotNegativePlayerPoints += tempPot;
                    PotCountneg++;
                }
                double temp = weight.Value * val;
                if (temp > 0)
                {
                    PositivePlayerPoints += temp;
                    Countpos++;
                }
                else
                    if (temp < 0)
                {
                    NegativePlayerPoints += temp;
                    Countneg++;
                }
            }
            foreach (PropertyInfo prop in p.PhysicalAttributes.GetType().GetProperties())
            {
                ScoutAttribute weight = (ScoutAttribute)(curPos.PhysicalAttributes.GetType().GetProperty(prop.Name)).GetValue(curPos.PhysicalAttributes, null);
                int val = (sbyte)prop.GetValue(p.PhysicalAttributes, null);
                val *= 5;
                double tempPot = 0;
                if (weight.AbilityDependent)
                {
                    tempPot = val + DifPACA * AbilityImportance * 5;
                    tempPot *= weight.Value;
                }
                else
                    tempPot = weight.Value * val;
                if (tempPot > 0)
                {
                    PotPositivePlayerPoints += tempPot;
                    PotCountpos++;
                }
                else
                    if (tempPot < 0)
                {
                    PotNegativePlayerPoints += tempPot;
                    PotCountneg++;
                }
                double temp = weight.Value * val;
                if (temp > 0)
                {
                    PositivePlayerPoints += temp;
                    Countpos++;
                }
                else
                    if (temp < 0)
                {
                    NegativePlayerPoints += temp;
                    Countneg++;
                }
            }
            foreach (PropertyInfo prop in p.PersonalityAttributes.GetType().GetProperties())
            {
                ScoutAttribute weight = (ScoutAttribute)(curPos.PersonalityAttributes.GetType().GetProperty(prop.Name)).GetValue(curPos.PersonalityAttributes, null);
                int val = (sbyte)prop.GetValue(p.PersonalityAttributes, null);
                val *= 5;
                double tempPot = 0;
                if (weight.AbilityDependent)
                {
                    tempPot = val + DifPACA * AbilityImportance * 5;
                    tempPot *= weight.Value;
                }
                else
                    tempPot = weight.Value * val;
                if (tempPot > 0)
                {
                    PotPositivePlayerPoints += tempPot;
                    PotCountpos++;
                }
                else
                    if (tempPot < 0)
                {
                    PotNegativePlayerPoints += tempPot;
                    PotCountneg++;
                }
                double temp = weight.Value * val;
                if (temp > 0)
                {
                    PositivePlayerPoints += temp;
                    Countpos++;
                }
                else
                    if (temp < 0)
                {
                    NegativePlayerPoints += temp;
                    Countneg++;
                }
            }
            // The position's positive and negative weight sums are the maxima the player's totals
            // are divided by.
            MaxPositivePoints = curPos.SumPositiveValues;
            MaxNegativePoints = curPos.SumNegativeValues;
            // Each ratio measures how far the player fills that side of the position; the negative
            // ratio is subtracted in the formula below.
            tempatt = PositivePlayerPoints / MaxPositivePoints;
            tempdef = NegativePlayerPoints / MaxNegativePoints;
            // The two ratios are weighted by how many products fell on each side. Thirty positive
            // and ten negative products give shares of 75 and 25, so ratios of 0.8 and 0.5 yield
            // 0.8 × 75 − 0.5 × 25 = 47.5. With no nonzero products both shares are 0/0, which is
            // NaN, and the clamping below turns that into 0.
            double countpospct = (double)(Countpos * 100) / (Countpos + Countneg);
            double countnegpct = (double)(Countneg * 100) / (Countpos + Countneg);
            finalPer = 0;
            // When there are no negative products, the negative term is dropped and only the
            // positive ratio times its share remains.
            if (countnegpct > 0 && PositionImportance > 0)
                finalPer = (tempatt * countpospct) - (tempdef * countnegpct);
            else
                if (countnegpct > 0)
                    finalPer = -(tempdef * countnegpct);
                else
                    if (PositionImportance > 0)
                        finalPer = (tempatt * countpospct);
            // The potential side repeats the same formula with the gap-boosted sums and counts,
            // against the same maxima as the current side.
            double potTempatt = PotPositivePlayerPoints / MaxPositivePoints;
            double potTempdef = PotNegativePlayerPoints / MaxNegativePoints;
            double potCountpospct = (double)(PotCountpos * 100) / (PotCountpos + PotCountneg);
            double potCountnegpct = (double)(PotCountneg * 100) / (PotCountpos + PotCountneg);
            potFinalPer = 0;
            if (potCountnegpct > 0 && potCountpospct > 0)
                potFinalPer = (potTempatt * potCountpospct) - (potTempdef * potCountnegpct);
            else
                if (potCountnegpct > 0)
                    potFinalPer = -(potTempdef * potCountnegpct);
                else
                    if (potCountpospct > 0)
                        potFinalPer = (potTempatt * potCountpospct);
            // Both ratings are clamped: 100 or more becomes 99.99, and anything not above 0, NaN
            // included, becomes 0.
            if (potFinalPer >= 100)
                potentialRating = 99.99;
            else
                if (potFinalPer > 0 && potFinalPer < 100)
                potentialRating = potFinalPer;
            else
                potentialRating = 0;
            if (finalPer >= 100)
                currentRating = 99.99;
            else
                if (finalPer > 0 && finalPer < 100)
                currentRating = finalPer;
            else
                currentRating = 0;
        }

        /// <summary>
        /// Sums the points of all attributes of an attribute object, reading them by reflection
        /// </summary>
        /// <param name="Pobj"></param>
        /// <param name="Robj"></param>
        /// <param name="DifPACA"></param>
        /// <param name="PotPositivePlayerPoints"></param>
        /// <param name="PotNegativePlayerPoints"></param>
        /// <param name="PositivePlayerPoints"></param>
        /// <param name="NegativePlayerPoints"></param>
        internal static void AttributesGeneralCalculator(object Pobj, object Robj, short DifPACA, out double PotPositivePlayerPoints, out double PotNegativePlayerPoints, out double PositivePlayerPoints, out double NegativePlayerPoints)
        {
            // Scores one attribute group generically: every public property of Pobj is read by
            // name through PropertyAccessor and unboxed as sbyte, so a property of another type
            // throws at the cast.
            Type typeP = Pobj.GetType(), typePos = Robj.GetType(); //what's the player and what's the position

            // All four totals start at zero, so the outputs describe this one group and do not
            // carry over anything from earlier groups.
            PositivePlayerPoints = 0;       //Player's positive points without ability soma  (e.g. 800p)
            NegativePlayerPoints = 0;       //Player's negative points without ability sub    (e.g. -200p)
            PotPositivePlayerPoints = 0;    //Player's positive points considering ability   (e.g. 1000p)
            PotNegativePlayerPoints = 0;    //Player's negative points considering ability   (e.g.  -80p)

            foreach (PropertyInfo prop in typeP.GetProperties())
            {
                PropertyAccessor playerAcessor = new PropertyAccessor(typeP, prop.Name);                            //it's from where will take the value from
                PropertyAccessor positionAcessor = new PropertyAccessor(typePos, prop.Name);

                ScoutAttribute NewAttribute = new ScoutAttribute(0, false);

                int val = (sbyte)playerAcessor.Get(Pobj);
                // The 5–100 scale matches the one DifPACA × AbilityImportance × 5 is added on
                // below.
                val *= 5;                                                                                             //will adjust the val [1,20] to [1,100]

                double tempPot = 0;                                                                                   //the potential value

                // The ability-dependent potential adds 1.5 per gap point and is capped at 100
                // before weighting, whereas CalculateGeneralRatingOLD applies no cap.
                if (NewAttribute.AbilityDependent)  //if its a ability dependent, the tempPot will differ from the one that is not ability dependent
                {
                    tempPot = val + DifPACA * AbilityImportance * 5;
                    if (tempPot <= 100)
                        tempPot *= NewAttribute.Value;
                    else
                        tempPot = 100 * NewAttribute.Value;
                }
                else
                    tempPot = NewAttribute.Value * val;         //it isn't ability dependent

                // The positive totals take every product, negative ones included, while the
                // negative totals collect only the negative products.
                PotPositivePlayerPoints += tempPot;
                if (tempPot < 0)
                    PotNegativePlayerPoints += tempPot;

                double temp = NewAttribute.Value * val;
                PositivePlayerPoints += temp;
                if (temp < 0)
                    NegativePlayerPoints += temp;
            }
        }

        /// <summary>
        /// Adds one attribute's weighted score into the four running totals that
        /// CalculateGeneralRating holds by ref. DifPACA arrives already scaled by AbilityImportance
        /// and the age factor, and is added on the 5–100 scale without the extra × 5 the reflection
        /// variants apply.
        /// </summary>
        internal static void auxCalc(int playerVal, ScoutAttribute valWeight, double DifPACA, ref double NegativePlayerPoints, ref double PositivePlayerPoints, ref double PotNegativePlayerPoints, ref double PotPositivePlayerPoints)
        {
            if(valWeight == null)
            {
                MessageBox.Show(StringResolver.ResolveString(982715806));
            }
            // Only positive weights are scored; an attribute with a zero or negative weight leaves
            // all four totals unchanged.
            if (valWeight.Value > 0)
            {
                playerVal *= 5;

                double tempPot = 0;
                // Example: a value of 15 becomes 75. With a gap bonus of 6 and a weight of 40, the
                // potential is 81 × 40 = 3240 against a current 75 × 40 = 3000. At a value of 19
                // the sum is 101, so the potential is capped at 100 × 40 = 4000.
                if (valWeight.AbilityDependent)
                {
                    tempPot = playerVal + DifPACA;

                    if(tempPot <= 100)
                    {
                        tempPot *= valWeight.Value;
                    }
                    else
                    {
                        tempPot = 100 * valWeight.Value;
                    }
                }
                else
                    tempPot = valWeight.Value * playerVal;

                // The positive totals absorb every product. A product also lands in the negative
                // totals only when it is below zero, which, with a positive weight, needs a
                // negative value or a negative gap.
                PotPositivePlayerPoints += tempPot;     
                if (tempPot < 0)                        
                    PotNegativePlayerPoints += tempPot;

                double temp = valWeight.Value * playerVal;  //adding the player value of this attribute
                PositivePlayerPoints += temp;               //computing the sum of all attribute values for the positive part
                if (temp < 0)
                    NegativePlayerPoints += temp;
            }
        }

        /// <summary>
        /// Calculates Actual and Potential rating of a player for a defined position
        /// </summary>
        /// <param name="p"></param>
        /// <param name="curPos"></param>
        /// <param name="currentRating"></param>
        /// <param name="potentialRating"></param>
        /// Optimized Version
        internal static void CalculateGeneralRating(ref PlayerStatic p, GeneralPosition curPos, out double currentRating, out double potentialRating)
        {
            //Auxiliar variables
            double DifPACA;
            // Multiplier between 0 and 1 applied to the PA–CA bonus; it stays 1 up to the
            // position's peak age.
            double AgeFactor;
            double PositivePlayerPoints = 0;                //Player's positive points without ability soma  (e.g. 800p)
            double PotPositivePlayerPoints = 0;             //Player's positive points considering ability   (e.g. 1000p)
            double PotNegativePlayerPoints = 0;
            double NegativePlayerPoints = 0;                //Player's negative points without ability sub    (e.g. -200p)
            

            //Rating related variables
            double MaxNegativePoints = 0, MaxPositivePoints = 0;            //sum of the players limited to max attribute
            double PctPositiveRating = 0;                                   //store the rating in percentual values
            double potPctPositiveRating = 0;                                //percentual potential-rating
            

            // Computed before the null check. With no position both ratings come back as -1, a
            // value the clamping below never produces.
            DifPACA = (short)(p.PA - p.CA);                                 //player PA - CA    
            if (curPos == null)
            {
                currentRating = -1;
                potentialRating = -1;
                return;
            }
            MaxNegativePoints = curPos.SumNegativeValues;
            // The position's positive weight sum is the denominator for both the current and the
            // potential rating.
            MaxPositivePoints = curPos.SumPositiveValues;

            // Example: PA 160 and CA 120 give a gap of 40, which becomes a bonus of 12.
            DifPACA *= AbilityImportance;
            AgeFactor = 1;
            // Each year past the position's AgePeak removes 0.35 of the bonus. Two years over
            // leaves a factor of 0.3, so a bonus of 12 becomes 3.6; from three years over the
            // factor is below zero and the bonus becomes 0.
            if (p.Age > curPos.AgePeak)
            {
                AgeFactor -= (p.Age - curPos.AgePeak) * 0.35;               //players older than the peak age of the position have less room to grow
            }
            if (AgeFactor >= 0)
            {
                DifPACA *= AgeFactor;
            }
            else
            {
                // A negative factor is not applied; the bonus is zeroed, so older players'
                // potential equals their current rating.
                DifPACA = 0;
            }

            // Each call pairs a player attribute with the position weight of the same name. The
            // order of the calls is irrelevant because they only add into the shared totals.
            auxCalc(p.GoalKeeperAttributes.AerialAbility, curPos.GoalKeeperAttributes.AerialAbility, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.GoalKeeperAttributes.CommandOfArea, curPos.GoalKeeperAttributes.CommandOfArea, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.GoalKeeperAttributes.Communication, curPos.GoalKeeperAttributes.Communication, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.GoalKeeperAttributes.Eccentricity, curPos.GoalKeeperAttributes.Eccentricity, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.GoalKeeperAttributes.Handling, curPos.GoalKeeperAttributes.Handling, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.GoalKeeperAttributes.Kicking, curPos.GoalKeeperAttributes.Kicking, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.GoalKeeperAttributes.OneOnOnes, curPos.GoalKeeperAttributes.OneOnOnes, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.GoalKeeperAttributes.Reflexes, curPos.GoalKeeperAttributes.Reflexes, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.GoalKeeperAttributes.RushingOut, curPos.GoalKeeperAttributes.RushingOut, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.GoalKeeperAttributes.TendencyToPunch, curPos.GoalKeeperAttributes.TendencyToPunch, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.GoalKeeperAttributes.Throwing, curPos.GoalKeeperAttributes.Throwing, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);


            // Technical attributes follow, scored exactly like the goalkeeper group, so an
            // outfield position can give goalkeeping attributes zero weight to ignore them.
            auxCalc(p.TechnicalAttributes.Corners, curPos.TechnicalAttributes.Corners, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.TechnicalAttributes.Crossing, curPos.TechnicalAttributes.Crossing, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.TechnicalAttributes.Dribbling, curPos.TechnicalAttributes.Dribbling, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.TechnicalAttributes.Finishing, curPos.TechnicalAttributes.Finishing, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.TechnicalAttributes.FirstTouch, curPos.TechnicalAttributes.FirstTouch, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.TechnicalAttributes.Freekicks, curPos.TechnicalAttributes.Freekicks, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.TechnicalAttributes.Heading, curPos.TechnicalAttributes.Heading, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.TechnicalAttributes.LongShots, curPos.TechnicalAttributes.LongShots, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.TechnicalAttributes.Longthrows, curPos.TechnicalAttributes.Longthrows, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.TechnicalAttributes.Marking, curPos.TechnicalAttributes.Marking, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.TechnicalAttributes.Passing, curPos.TechnicalAttributes.Passing, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.TechnicalAttributes.PenaltyTaking, curPos.TechnicalAttributes.PenaltyTaking, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.TechnicalAttributes.Tackling, curPos.TechnicalAttributes.Tackling, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.TechnicalAttributes.Technique, curPos.TechnicalAttributes.Technique, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);


            auxCalc(p.HiddenAttributes.Consistency, curPos.HiddenAttributes.Consistency, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.HiddenAttributes.Dirtiness, curPos.HiddenAttributes.Dirtiness, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.HiddenAttributes.ImportantMatches, curPos.HiddenAttributes.ImportantMatches, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.HiddenAttributes.InjuryProness, curPos.HiddenAttributes.InjuryProness, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.HiddenAttributes.Versatility, curPos.HiddenAttributes.Versatility, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);


            auxCalc(p.MentalAttributes.Aggression, curPos.MentalAttributes.Aggression, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.MentalAttributes.Anticipation, curPos.MentalAttributes.Anticipation, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.MentalAttributes.Bravery, curPos.MentalAttributes.Bravery, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.MentalAttributes.Composure, curPos.MentalAttributes.Composure, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.MentalAttributes.Concentration, curPos.MentalAttributes.Concentration, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.MentalAttributes.Creativity, curPos.MentalAttributes.Creativity, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.MentalAttributes.Decisions, curPos.MentalAttributes.Decisions, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.MentalAttributes.Determination, curPos.MentalAttributes.Determination, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.MentalAttributes.Flair, curPos.MentalAttributes.Flair, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.MentalAttributes.Influence, curPos.MentalAttributes.Influence, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.MentalAttributes.OffTheBall, curPos.MentalAttributes.OffTheBall, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.MentalAttributes.Positioning, curPos.MentalAttributes.Positioning, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.MentalAttributes.Teamwork, curPos.MentalAttributes.Teamwork, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.MentalAttributes.Workrate, curPos.MentalAttributes.Workrate, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);

            auxCalc(p.PhysicalAttributes.Acceleration, curPos.PhysicalAttributes.Acceleration, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.PhysicalAttributes.Agility, curPos.PhysicalAttributes.Agility, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.PhysicalAttributes.Balance, curPos.PhysicalAttributes.Balance, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.PhysicalAttributes.Jumping, curPos.PhysicalAttributes.Jumping, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.PhysicalAttributes.LeftFoot, curPos.PhysicalAttributes.LeftFoot, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.PhysicalAttributes.NaturalFitness, curPos.PhysicalAttributes.NaturalFitness, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.PhysicalAttributes.Pace, curPos.PhysicalAttributes.Pace, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.PhysicalAttributes.RightFoot, curPos.PhysicalAttributes.RightFoot, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.PhysicalAttributes.Stamina, curPos.PhysicalAttributes.Stamina, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.PhysicalAttributes.Strength, curPos.PhysicalAttributes.Strength, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);

            // Personality attributes count toward the rating whenever the position gives them a
            // positive weight, just like the playing attributes.
            auxCalc(p.PersonalityAttributes.Adaptability, curPos.PersonalityAttributes.Adaptability, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.PersonalityAttributes.Ambition, curPos.PersonalityAttributes.Ambition, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.PersonalityAttributes.Controversy, curPos.PersonalityAttributes.Controversy, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.PersonalityAttributes.Loyalty, curPos.PersonalityAttributes.Loyalty, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.PersonalityAttributes.Pressure, curPos.PersonalityAttributes.Pressure, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.PersonalityAttributes.Professional, curPos.PersonalityAttributes.Professional, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.PersonalityAttributes.Sportsmanship, curPos.PersonalityAttributes.Sportsmanship, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);
            auxCalc(p.PersonalityAttributes.Temperament, curPos.PersonalityAttributes.Temperament, DifPACA, ref NegativePlayerPoints, ref PositivePlayerPoints, ref PotNegativePlayerPoints, ref PotPositivePlayerPoints);


            // The negative totals are folded into the positive ones before dividing, so current
            // and potential each reduce to one net figure.
            PositivePlayerPoints += NegativePlayerPoints;
            PotPositivePlayerPoints += PotNegativePlayerPoints;
            
            // Example: 3000 net points against a positive maximum of 4000 give 75. A zero maximum
            // gives infinity for positive points, clamped to 99.99, or NaN for zero points,
            // clamped to 0.
            PctPositiveRating = PositivePlayerPoints / MaxPositivePoints * 100;          //share of the maximum points of the position, in percent
            potPctPositiveRating = PotPositivePlayerPoints / MaxPositivePoints * 100;    //the same behavior as above


            // 100 or more shows as 99.99, a value between 0 and 100 is kept, and zero, negative or
            // NaN becomes 0.
            if(potPctPositiveRating >= 100)
            {
                potentialRating = 99.99;
            }
            else
            {
                if(potPctPositiveRating > 0 && potPctPositiveRating < 100)
                {
                    potentialRating = potPctPositiveRating;
                }
                else
                {
                    potentialRating = 0;
                }
            }

            // The current rating uses the same clamping, so both outputs lie between 0 and 99.99
            // whenever a position was given.
            if (PctPositiveRating >= 100)
            {
                currentRating = 99.99;
            }
            else
            {
                if (PctPositiveRating > 0 && PctPositiveRating < 100)
                {
                    currentRating = PctPositiveRating;
                }
                else
                {
                    currentRating = 0;
                }
            }
        }

        /// <summary>
        /// Blends familiarity into a general rating: the PositionImportance share of the rating is
        /// scaled by positionValue / 20, and the rest is kept whole. With a rating of 80,
        /// familiarity 20 returns 41.6 + 38.4 = 80, familiarity 10 returns 20.8 + 38.4 = 59.2, and
        /// familiarity 0 returns 38.4.
        /// </summary>
        internal static double CalculatePositionalRating(sbyte positionValue, double GeneralRating)
        {
            var GeneralRatingMaster = GeneralRating * PositionImportance;
            var ExcededValue = GeneralRating * (1 - PositionImportance);
            var PositionalRating = (positionValue * PositionImportance / 20) * GeneralRating;
            var TotalRating = PositionalRating + ExcededValue;
            return TotalRating;
        }

        /// <summary>
        /// Gets Best Rating of a Player over all positions configured in Scout settings
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        internal static PlayerRating GetBestRatings(ref PlayerStatic p)
        {
            // Only this entry point fills the list lazily; the other lookups iterate
            // GeneralPositions as it stands.
            if (GeneralPositions == null)
                InitScout();
            PlayerRating newRating = new PlayerRating();

            // A position replaces the stored best only with a strictly higher score, so ties keep
            // the earlier position. Current and potential bests are tracked independently and can
            // name different positions.
            foreach (GeneralPosition pos in GeneralPositions)
            {
                double future, current;
                // The rating of every position runs the full attribute pass, so cost grows with
                // the number of positions in the list.
                CalculateGeneralRating(ref p, pos, out current, out future);
                if (current > newRating.ActualRating)
                {
                    newRating.ActualBestPos = pos.Position;
                    newRating.ActualRating = current;
                }
                if (future > newRating.PotentialRating)
                {
                    newRating.PotentialBestPos = pos.Position;
                    newRating.PotentialRating = future;
                }
            }
            return newRating;
        }

        /// <summary>
        /// Calculates General Rating for a specific Player/Position combo
        /// </summary>
        /// <param name="p"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        internal static PlayerRating getGeneralPositionRating(ref PlayerStatic p, EnumPlayerGeneralPositions pos)
        {
            PlayerRating newRating = new PlayerRating();
            GeneralPosition tmp = null;
            // A linear search that takes the first GeneralPosition with the requested enum value.
            foreach (GeneralPosition pos1 in GeneralPositions)
            {
                if (pos1.Position == pos)
                {
                    tmp = pos1;
                    break;
                }
            }
            // A missing position is created with the constructor defaults and appended to the
            // shared list, so it stays there and is written by the next save.
            if (tmp == null)
            {
                tmp = new GeneralPosition(pos);
                GeneralPositions.Add(tmp);
            }
            double future, current;
            CalculateGeneralRating(ref p, tmp, out current, out future);
            newRating.ActualRating = current;
            newRating.PotentialRating = future;
            // Both best positions are the requested one, because only that position was rated.
            newRating.ActualBestPos = pos;
            newRating.PotentialBestPos = pos;
            return newRating;
        }

        /// <summary>
        /// Overload without ref parameter
        /// </summary>
        internal static PlayerPositionalRating getPositionalPositionRating(PlayerStatic p, EnumPlayerPositions position)
        {
            // The ref refers to this method's own parameter, so the caller's variable is never
            // reassigned.
            return getPositionalPositionRating(ref p, position);
        }

        /// <summary>
        /// Calculates a positional Rating for a specific Player/Position combo
        /// </summary>
        /// <param name="p"></param>
        /// <param name="position"></param>
        /// <returns></returns>
        internal static PlayerPositionalRating getPositionalPositionRating(ref PlayerStatic p, EnumPlayerPositions position)
        {
            PlayerPositionalRating tempPositionalRating = new PlayerPositionalRating();
            GeneralPosition tmp = null;
            // GK and a familiarity of 0 are the fallbacks for any enum value the switch does not
            // list.
            EnumPlayerGeneralPositions genericPos = EnumPlayerGeneralPositions.GK;
            sbyte val = 0;
            // Left and right variants share one general position: DL and DR map to FB, WBL and WBR
            // to WB, ML and MR to WM, and AML and AMR to WG.
            switch (position)
            {
                case EnumPlayerPositions.GK:
                    val = p.Positions.GK;
                    genericPos = EnumPlayerGeneralPositions.GK;
                    break;
                case EnumPlayerPositions.SW:
                    val = p.Positions.SW;
                    genericPos = EnumPlayerGeneralPositions.SW;
                    break;
                case EnumPlayerPositions.DL:
                    val = p.Positions.DL;
                    genericPos = EnumPlayerGeneralPositions.FB;
                    break;
                case EnumPlayerPositions.DC:
                    val = p.Positions.DC;
                    genericPos = EnumPlayerGeneralPositions.CB;
                    break;
                case EnumPlayerPositions.DR:
                    val = p.Positions.DR;
                    genericPos = EnumPlayerGeneralPositions.FB;
                    break;
                case EnumPlayerPositions.WBL:
                    val = p.Positions.WBL;
                    genericPos = EnumPlayerGeneralPositions.WB;
                    break;
                case EnumPlayerPositions.WBR:
                    val = p.Positions.WBR;
                    genericPos = EnumPlayerGeneralPositions.WB;
                    break;
                case EnumPlayerPositions.DMC:
                    val = p.Positions.DMC;
                    genericPos = EnumPlayerGeneralPositions.DM;
                    break;
                case EnumPlayerPositions.ML:
                    val = p.Positions.ML;
                    genericPos = EnumPlayerGeneralPositions.WM;
                    break;
                case EnumPlayerPositions.MC:
                    val = p.Positions.MC;
                    genericPos = EnumPlayerGeneralPositions.M;
                    break;
                case EnumPlayerPositions.MR:
                    val = p.Positions.MR;
                    genericPos = EnumPlayerGeneralPositions.WM;
                    break;
                case EnumPlayerPositions.AML:
                    val = p.Positions.AML;
                    genericPos = EnumPlayerGeneralPositions.WG;
                    break;
                case EnumPlayerPositions.AMC:
                    val = p.Positions.AMC;
                    genericPos = EnumPlayerGeneralPositions.AM;
                    break;
                case EnumPlayerPositions.AMR:
                    val = p.Positions.AMR;
                    genericPos = EnumPlayerGeneralPositions.WG;
                    break;
                case EnumPlayerPositions.FS:
                    val = p.Positions.FS;
                    genericPos = EnumPlayerGeneralPositions.FS;
                    break;
                case EnumPlayerPositions.TS:
                    val = p.Positions.FS;
                    genericPos = EnumPlayerGeneralPositions.TS;
                    break;
            }

            // Uses the same first-match lookup and append-if-missing rule as
            // getGeneralPositionRating.
            foreach (GeneralPosition gp in GeneralPositions)
            {
                if (gp.Position == genericPos)
                {
                    tmp = gp;
                    break;
                }
            }
            if (tmp == null)
            {
                tmp = new GeneralPosition(genericPos);
                GeneralPositions.Add(tmp);
            }
            double future, current;
            // The general rating comes from the general position's weights; the specific position
            // enters only through the familiarity value.
            CalculateGeneralRating(ref p, tmp, out current, out future);
            // Current and potential are blended with the same familiarity, so a familiarity of 20
            // keeps both general ratings unchanged.
            tempPositionalRating.ActualRating = CalculatePositionalRating(val, current);
            tempPositionalRating.PotentialRating = CalculatePositionalRating(val, future);
            // Both best positions are the specific position asked for, not the general one used
            // for the weights.
            tempPositionalRating.ActualBestPos = position;
            tempPositionalRating.PotentialBestPos = position;
            return tempPositionalRating;
        }
    }
}
