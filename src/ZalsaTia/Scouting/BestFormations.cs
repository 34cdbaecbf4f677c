/*
 * Rates a squad against a shared list of formations and picks the formation whose greedy line-up
 * scores highest. The formation list is static: the first instance loads it from .tactic XML
 * files, and every later instance reuses it. setPlayers must run before any rating, because it
 * builds the per-player position ratings that the slot-filling pass reads.
 * calculateRatingFormation fills the eleven slots, retries any gaps, stores the line-up on the
 * Formation and returns its average. getBestFormation runs that for every formation and records
 * each score.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System;
using System.IO;
using ZalsaTia.GameObjects;
using FMRTE_MacOS;

namespace ZalsaTia.Scouting
{
    class BestFormations
    {
        /// <summary>
        /// Shared by all instances and created once by init on first construction; later
        /// constructors see it non-null and skip loading, even when loading found no files and left
        /// it empty.
        /// </summary>
        public static List<Formation> formations = null;
        /// <summary>
        /// One name and score pair for each formation rated by getBestFormation; it is appended on
        /// every call and never cleared here, so repeated calls accumulate entries.
        /// </summary>
        public List<KeyValuePair<string, double>> formationRatings = null;
        public BestFormations()
        {
            formationRatings = new List<KeyValuePair<string, double>>();
            if (formations == null)
            {
                init();
            }
        }
        /// <summary>
        /// Same as the parameterless constructor, then builds PlayersRatings so the instance is
        /// ready for getBestFormation.
        /// </summary>
        public BestFormations(List<Player> players)
        {
            formationRatings = new List<KeyValuePair<string, double>>();
            if (formations == null)
            {
                init();
            }
            setPlayers(players);
        }

        /// <summary>
        /// Replaces the shared list with six built-in formations and writes them to disk through
        /// saveTaticsXML. Slot 0 is the goalkeeper in every one. Files are named after TaticName,
        /// so formations sharing a name map to one file and the one written later remains.
        /// </summary>
        private void resetDefault()
        {
            formations = new List<Formation>();
            Formation form = new Formation();
            form.TaticName = "3-4-1-2";
            form.FormationPositions[0] = EnumPlayerPositions.GK;
            form.FormationPositions[1] = EnumPlayerPositions.DL;
            form.FormationPositions[2] = EnumPlayerPositions.DR;
            form.FormationPositions[3] = EnumPlayerPositions.DC;
            form.FormationPositions[4] = EnumPlayerPositions.DC;
            form.FormationPositions[5] = EnumPlayerPositions.MC;
            form.FormationPositions[6] = EnumPlayerPositions.MC;
            form.FormationPositions[7] = EnumPlayerPositions.ML;
            form.FormationPositions[8] = EnumPlayerPositions.MR;
            form.FormationPositions[9] = EnumPlayerPositions.FS;
            form.FormationPositions[10] = EnumPlayerPositions.FS;
            formations.Add(form);

            form = new Formation();
            form.TaticName = "4-4-2";
            form.FormationPositions[0] = EnumPlayerPositions.GK;
            form.FormationPositions[1] = EnumPlayerPositions.DC;
            form.FormationPositions[2] = EnumPlayerPositions.DC;
            form.FormationPositions[3] = EnumPlayerPositions.DC;
            form.FormationPositions[4] = EnumPlayerPositions.MC;
            form.FormationPositions[5] = EnumPlayerPositions.MC;
            form.FormationPositions[6] = EnumPlayerPositions.ML;
            form.FormationPositions[7] = EnumPlayerPositions.MR;
            form.FormationPositions[8] = EnumPlayerPositions.AMC;
            form.FormationPositions[9] = EnumPlayerPositions.FS;
            form.FormationPositions[10] = EnumPlayerPositions.FS;
            formations.Add(form);

            form = new Formation();
            form.TaticName = "4-4-2";
            form.FormationPositions[0] = EnumPlayerPositions.GK;
            form.FormationPositions[1] = EnumPlayerPositions.DC;
            form.FormationPositions[2] = EnumPlayerPositions.DC;
            form.FormationPositions[3] = EnumPlayerPositions.DC;
            form.FormationPositions[4] = EnumPlayerPositions.MC;
            form.FormationPositions[5] = EnumPlayerPositions.MC;
            form.FormationPositions[6] = EnumPlayerPositions.ML;
            form.FormationPositions[7] = EnumPlayerPositions.MR;
            form.FormationPositions[8] = EnumPlayerPositions.AMC;
            form.FormationPositions[9] = EnumPlayerPositions.AMC;
            form.FormationPositions[10] = EnumPlayerPositions.FS;
            formations.Add(form);

            form = new Formation();
            form.TaticName = "4-3-3";
            form.FormationPositions[0] = EnumPlayerPositions.GK;
            form.FormationPositions[1] = EnumPlayerPositions.DC;
            form.FormationPositions[2] = EnumPlayerPositions.DC;
            form.FormationPositions[3] = EnumPlayerPositions.DC;
            form.FormationPositions[4] = EnumPlayerPositions.MC;
            form.FormationPositions[5] = EnumPlayerPositions.MC;
            form.FormationPositions[6] = EnumPlayerPositions.ML;
            form.FormationPositions[7] = EnumPlayerPositions.MR;
            form.FormationPositions[8] = EnumPlayerPositions.FS;
            form.FormationPositions[9] = EnumPlayerPositions.FS;
            form.FormationPositions[10] = EnumPlayerPositions.FS;
            formations.Add(form);

            form = new Formation();
            form.TaticName = "3_5_1_1";
            form.FormationPositions[0] = EnumPlayerPositions.GK;
            form.FormationPositions[1] = EnumPlayerPositions.DC;
            form.FormationPositions[2] = EnumPlayerPositions.DC;
            form.FormationPositions[3] = EnumPlayerPositions.DC;
            form.FormationPositions[4] = EnumPlayerPositions.WBR;
            form.FormationPositions[5] = EnumPlayerPositions.WBL;
            form.FormationPositions[6] = EnumPlayerPositions.MC;
            form.FormationPositions[7] = EnumPlayerPositions.MC;
            form.FormationPositions[8] = EnumPlayerPositions.MC;
            form.FormationPositions[9] = EnumPlayerPositions.FS;
            form.FormationPositions[10] = EnumPlayerPositions.FS;
            formations.Add(form);

            form = new Formation();
            form.TaticName = "4_3_1_2";
            form.FormationPositions[0] = EnumPlayerPositions.GK;
            form.FormationPositions[1] = EnumPlayerPositions.DC;
            form.FormationPositions[2] = EnumPlayerPositions.DC;
            form.FormationPositions[3] = EnumPlayerPositions.DC;
            form.FormationPositions[4] = EnumPlayerPositions.ML;
            form.FormationPositions[5] = EnumPlayerPositions.MC;
            form.FormationPositions[6] = EnumPlayerPositions.MC;
            form.FormationPositions[7] = EnumPlayerPositions.MC;
            form.FormationPositions[8] = EnumPlayerPositions.MR;
            form.FormationPositions[9] = EnumPlayerPositions.FS;
            form.FormationPositions[10] = EnumPlayerPositions.FS;
            formations.Add(form);
            saveTaticsXML();
        }
        private void init()
        {
            formations = new List<Formation>();
            loadTaticsFromXML();
        }
        /// <summary>
        /// Rates every shared formation with the given minimum condition and keeps the highest.
        /// bestRating starts at 0 and the test is strict, so a formation must score above 0 to be
        /// chosen, ties keep the earlier formation, and null comes back when the list is empty or
        /// nothing scores above 0. Each rating also overwrites that formation's BestTeam, so the
        /// returned Formation carries the line-up that earned its score. Example: scores 12.1,
        /// 13.4, 13.4 pick the second formation.
        /// </summary>
        public Formation getBestFormation(short cond)
        {
            double tmpRating;
            double bestRating = 0;

            Formation bestForm = null;

            foreach (Formation form in formations)
            {
                tmpRating = calculateRatingFormation(form, cond);
                formationRatings.Add(new KeyValuePair<string, double>(form.TaticName, tmpRating));
                if (tmpRating > bestRating)
                {
                    bestRating = tmpRating;
                    bestForm = form;
                }
            }
            return bestForm;
        }
        /// <summary>
        /// Stays null until setPlayers runs; rating a formation before then throws when
        /// fillSquadWithPlayers enumerates it.
        /// </summary>
        public Dictionary<int, List<PlayerPositionalRating>> PlayersRatings;
        /// <summary>
        /// Rebuilds the table from scratch: each player gets sixteen entries, one per position
        /// requested below, keyed by MemoryAddress, and Dictionary.Add throws ArgumentException if
        /// two players share a key. Later lookups match entries by ActualBestPos against a slot's
        /// position, so a player with no matching entry cannot fill that slot.
        /// </summary>
        public void setPlayers(List<Player> players)
        {
            PlayersRatings = new Dictionary<int, List<PlayerPositionalRating>>();
            foreach (Player player in players)
            {
                List<PlayerPositionalRating> rating = new List<PlayerPositionalRating>();
                rating.Add(player.PlayerPositionalRating(EnumPlayerPositions.AMC));
                rating.Add(player.PlayerPositionalRating(EnumPlayerPositions.AML));
                rating.Add(player.PlayerPositionalRating(EnumPlayerPositions.AMR));
                rating.Add(player.PlayerPositionalRating(EnumPlayerPositions.DC));
                rating.Add(player.PlayerPositionalRating(EnumPlayerPositions.DL));
                rating.Add(player.PlayerPositionalRating(EnumPlayerPositions.DMC));
                rating.Add(player.PlayerPositionalRating(EnumPlayerPositions.DR));
                rating.Add(player.PlayerPositionalRating(EnumPlayerPositions.FS));
                rating.Add(player.PlayerPositionalRating(EnumPlayerPositions.GK));
                rating.Add(player.PlayerPositionalRating(EnumPlayerPositions.MC));
                rating.Add(player.PlayerPositionalRating(EnumPlayerPositions.ML));
                rating.Add(player.PlayerPositionalRating(EnumPlayerPositions.MR));
                rating.Add(player.PlayerPositionalRating(EnumPlayerPositions.SW));
                rating.Add(player.PlayerPositionalRating(EnumPlayerPositions.TS));
                rating.Add(player.PlayerPositionalRating(EnumPlayerPositions.WBL));
                rating.Add(player.PlayerPositionalRating(EnumPlayerPositions.WBR));
                PlayersRatings.Add(player.MemoryAddress, rating);
            }
        }
        /// <summary>
        /// Deserializes every .tactic file in the Tatics folder under the resource path and appends
        /// each Formation to the shared list. A file that fails is reported in two message boxes
        /// and skipped, so the rest still load; a failure reaching the folder itself, such as a
        /// missing directory, shows one message and keeps whatever was loaded.
        /// </summary>
        private static void loadTaticsFromXML()
        {
            try
            {
                string path = System.IO.Path.Combine(AppPaths.GetResourcePath(), "Tatics");
                XmlSerializer serializer = new XmlSerializer(typeof(Formation));
                foreach (string file in Directory.GetFiles(path, "*.tactic"))
                {
                    try
                    {
                        using (TextReader Reader = new StreamReader(file))
                        {
                            Formation tatic = (Formation)serializer.Deserialize(Reader);
                            Reader.Close();
                            formations.Add(tatic);
                        }
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show("Cannot load Tatic: " + file, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        MessageBox.Show(String.Format("Erro a Ler o Ficheiro {0}\nErro: {1}", file, e.Message));

                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }

        }
        /// <summary>
        /// Writes each shared formation to a file named TaticName plus .tactic in the folder
        /// loadTaticsFromXML reads, overwriting any existing file. Any exception ends the whole
        /// save silently, so formations after the failing one are not written.
        /// </summary>
        private static void saveTaticsXML()
        {

            try
            {
                string path = System.IO.Path.Combine(AppPaths.GetResourcePath(), "Tatics");
                XmlSerializer serializer = new XmlSerializer(typeof(Formation));
                foreach (Formation form in formations)
                {
                    using (TextWriter Writer = new StreamWriter(path + '/' + form.TaticName + ".tactic"))
                    {
                        serializer.Serialize(Writer, form);
                        Writer.Close();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Assigns players greedily to the eleven slot indices, retries slots left empty, stores
        /// the result in form.BestTeam and returns form.calculateTotal. Slots stay empty when no
        /// player meets the condition or has a matching rating, or when fillSquadWithPlayers moved
        /// a player off an earlier slot. At most four retry passes run: numPlayers goes 0, 1, 2, 3
        /// and the loop breaks once it exceeds 2 after a pass, so a team still short is scored as
        /// it stands.
        /// </summary>
        public double calculateRatingFormation(Formation form, short condition)
        {
            int numPlayers;
            List<short> listPos;

            // Pairs of player key and slot index 0 to 10, not positions; the slot's position comes
            // from form.GetPosition.
            List<KeyValuePair<int, short>> UsedPlayers = new List<KeyValuePair<int, short>>();
            List<short> PositionsFilled = new List<short>();

            List<short> posFormation = form.GetFormationPositions();

            fillSquadWithPlayers(ref UsedPlayers, ref PositionsFilled, posFormation, form, condition);

            List<short> formationPos = form.GetFormationPositions();
            numPlayers = 0;
            while (PositionsFilled.Count < 11)
            {
                listPos = new List<short>();
                // Only unfilled slots are retried, so placed players stay put unless a move in
                // fillSquadWithPlayers displaces them.
                foreach (short pos in formationPos)
                {
                    if (!PositionsFilled.Contains(pos))
                    {
                        listPos.Add(pos);
                    }
                }
                if (listPos != null)
                {
                    fillSquadWithPlayers(ref UsedPlayers, ref PositionsFilled, listPos, form, condition);

                }
                if (numPlayers > 2)
                    break;
                numPlayers++;
            }
            form.BestTeam = UsedPlayers;
            return form.calculateTotal(PlayersRatings);
        }

        /// <summary>
        /// For each slot index, scans every player whose GameCondition is at least cond and keeps
        /// the highest rating for the slot's position; ties go to the later player because the test
        /// is &gt;=. An unused player competes directly. A placed player competes only if none of
        /// their slots has the same position and their rating here is at least their rating in one
        /// of those slots; their earlier slots are then cleared at once, before the remaining
        /// players are compared.
        /// </summary>
        private void fillSquadWithPlayers(ref List<KeyValuePair<int, short>> UsedPlayers, ref List<short> PositionsFilled, List<short> form, Formation formation, short cond)
        {
            double highest;

            int bestiInt;

            foreach (short pos in form)
            {
                highest = -1;
                bestiInt = 0;
                foreach (KeyValuePair<int, List<PlayerPositionalRating>> item in PlayersRatings)
                {
                    // A new Player is built from the key for every player and slot only to read
                    // the current condition.
                    short condition = new Player(item.Key).GameCondition;
                    if (condition >= cond)
                    {
                        List<KeyValuePair<int, short>> subItems = UsedPlayers.FindAll(p => p.Key == item.Key);
                        if (subItems.Count == 0)
                        {
                            PlayerPositionalRating rating = item.Value.Find(p => p.ActualBestPos == formation.GetPosition(pos));
                            if (rating != null && rating.ActualRating >= highest)
                            {
                                highest = rating.ActualRating;
                                bestiInt = item.Key;
                            }
                        }
                        else
                        {
                            // Example: slot 9 is FS and unused player A rates 14 there, so highest
                            // is 14. Player B holds slot 5 (MC) rated 12 and rates 15 at FS; 12 <=
                            // 15, so slot 5 is freed, B becomes the candidate at 15 and takes slot
                            // 9, and slot 5 waits for a retry pass.
                            if (!subItems.Exists(p => formation.GetPosition(p.Value) == formation.GetPosition(pos)))
                            {
                                PlayerPositionalRating newRating = item.Value.Find(p => p.ActualBestPos == formation.GetPosition(pos));
                                PlayerPositionalRating usedRating = null;
                                if (newRating != null && newRating.ActualRating >= highest)
                                {
                                    // usedRating is set when any one of the player's current slots
                                    // rates no higher than the new slot, not all of them.
                                    foreach (KeyValuePair<int, short> subItem in subItems)
                                    {
                                        PlayerPositionalRating ps = item.Value.Find(p => p.ActualBestPos == formation.GetPosition(subItem.Value));
                                        double tmp = ps.ActualRating;
                                        if (tmp <= newRating.ActualRating)
                                        {
                                            usedRating = newRating;
                                        }
                                    }

                                    if (usedRating != null)
                                    {
                                        foreach (KeyValuePair<int, short> items in UsedPlayers.FindAll(p => p.Key == item.Key))
                                        {
                                            PositionsFilled.Remove(items.Value);
                                        }
                                        UsedPlayers.RemoveAll(p => p.Key == item.Key);
                                        highest = usedRating.ActualRating;
                                        bestiInt = item.Key;
                                    }
                                }
                            }
                        }
                    }
                }
                // Key 0 doubles as nobody found, so an empty slot stays out of PositionsFilled; a
                // player whose key is 0 or negative is never placed.
                if (bestiInt > 0)
                {
                    UsedPlayers.Add(new KeyValuePair<int, short>(bestiInt, pos));
                    PositionsFilled.Add(pos);
                }
            }
        }

    }
}
