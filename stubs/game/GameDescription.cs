// Stand-in game: reads the description of the stand-in game's memory (game.txt) and lays it out.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace StandInGame
{
    /// <summary>
    /// One object a line, '#' starts a comment; each object belongs to the nearest line above it of
    /// its owner's kind (nation: continent, club: nation, player and staff: club):
    ///   date YYYY-MM-DD                       game date
    ///   continent NAME
    ///   nation NAME
    ///   club YEAR-FOUNDED NAME                with one team
    ///   player FIRST LAST BORN CA PA          at the club's team
    ///   staff FIRST LAST BORN CA PA [scout]   scout: a scout's contract at the club's team
    /// Objects lie from Start, their data from Heap, the globals from Base (a non-PIE game's module
    /// at 0x400000, plus 0x1000).
    /// </summary>
    internal static class GameDescription
    {
        public const int Start = 0x10000000;
        public const int Heap = 0x10100000;
        public const int Base = 0x401000;

        private static readonly string[] Kinds = { "continent", "nation", "club", "player", "staff" };
        private static readonly Dictionary<string, string> Owner = new Dictionary<string, string>
        {
            { "nation", "continent" }, { "club", "nation" }, { "player", "club" }, { "staff", "club" }
        };

        public static GameImage Read(string path)
        {
            var lines = File.ReadAllLines(path).Select(l => l.Split('#')[0].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)).Where(w => w.Length > 0).ToList();
            var owner = new int[lines.Count];
            var last = new Dictionary<string, int>();
            for (int i = 0; i < lines.Count; i++)
            {
                owner[i] = Owner.TryGetValue(lines[i][0], out string kind) && last.TryGetValue(kind, out int o) ? o : -1;
                last[lines[i][0]] = i;
            }
            var at = new int[lines.Count];
            var team = new int[lines.Count];
            GameImage image = new GameImage(Start, Heap, Base);
            image.Globals(lines.Count(w => w[0] == "player"), Date(lines.First(w => w[0] == "date")[1]));
            int id = 1;
            for (int k = 0; k < Kinds.Length; k++)
            {
                int key = 0x02110010 + (k << 16);
                for (int i = 0; i < lines.Count; i++)
                {
                    string[] w = lines[i];
                    if (w[0] != Kinds[k])
                        continue;
                    switch (w[0])
                    {
                        case "continent":
                            at[i] = image.Continent(key, id++, string.Join(" ", w.Skip(1)));
                            break;
                        case "nation":
                            at[i] = image.Nation(key, id++, string.Join(" ", w.Skip(1)), at[owner[i]]);
                            break;
                        case "club":
                            at[i] = image.Club(key, id++, string.Join(" ", w.Skip(2)), at[owner[i]], short.Parse(w[1]));
                            break;
                        case "player":
                            at[i] = image.Player(key, id++, w[1], w[2], Date(w[3]), short.Parse(w[4]), short.Parse(w[5]), at[owner[owner[i]]], team[owner[i]]);
                            break;
                        case "staff":
                            at[i] = image.Staff(key, id++, w[1], w[2], Date(w[3]), short.Parse(w[4]), short.Parse(w[5]), at[owner[owner[i]]]);
                            if (w.Length > 6 && w[6] == "scout")
                                image.Scout(at[i], team[owner[i]]);
                            break;
                    }
                }
                image.Skip(64);
                if (Kinds[k] == "club")
                {
                    for (int i = 0; i < lines.Count; i++)
                    {
                        if (lines[i][0] != "club")
                            continue;
                        team[i] = image.Team(0x02190010, id++, at[i]);
                        image.ClubTeams(at[i], team[i]);
                    }
                    image.Skip(64);
                }
            }
            return image;
        }

        private static DateTime Date(string text) => DateTime.ParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture);
    }
}
