/*
 * Builds a synthetic game image, saves it to a temporary file and attaches it as the current
 * process read in FromFile mode, then checks version matching, the build-date and player checks,
 * which offset tables are in force, and a full load through the session. Save and Attach work
 * together: Attach writes a new file on every call, so a change made to the image only reaches the
 * readers after Attach runs again. The last test also sets the scanner's private static instance
 * to null by reflection before loading, so the session does not reuse a scanner left by an earlier
 * test.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using StandInGame;
using Xunit;
using ZalsaTia.GameObjects;
using ZalsaTia.ProcessFunctions;

namespace galmeTo.Tests
{
    public class LoadChainTests
    {
        /// <summary>
        /// Each call creates a new temporary file; nothing here deletes it.
        /// </summary>
        private static string Save(GameImage image)
        {
            string path = Path.GetTempFileName();
            image.Save(path);
            return path;
        }

        private static void Attach(GameImage image)
        {
            // Replacing the global current process sends every later game-object read to this
            // file, opened read-only with read sharing.
            ProcessMemory.CurrentProcess = new GameProcess
            {
                accessMethod = ValidationMode.FromFile,
                fileStream = new FileStream(Save(image), FileMode.Open, FileAccess.Read, FileShare.Read)
            };
        }

        [Fact]
        public void ProfileMatchesItsVersionExactlyOnlyWhenLive()
        {
            VersionProfile profile = new VersionProfile();
            GameProcess process = new GameProcess { VersionDescription = StringResolver.ResolveString(982716405) };
            Assert.True(profile.MatchVersion(process, ValidationMode.Live));
            // The display name is the description with each 'f' turned into a space.
            Assert.Equal(process.VersionDescription.Replace('f', ' '), profile.GetDisplayName());

            // A trailing space is enough to break the exact Live match, yet FromFile mode still
            // accepts the changed description.
            process.VersionDescription += " ";
            Assert.False(profile.MatchVersion(process, ValidationMode.Live));
            Assert.True(profile.MatchVersion(process, ValidationMode.FromFile));
        }

        [Fact]
        public void BuildDateWindowAndPlayerCountAreReadFromTheGame()
        {
            VersionProfile profile = new VersionProfile();
            GameImage image = new GameImage(0x1000, 0x8000);
            // With 0 as the first argument and the last day of 2008, both checks fail; with 1 and
            // the first day of 2009 (below), both pass.
            image.Globals(0, new DateTime(2008, 12, 31));
            Attach(image);
            Assert.False(profile.HasValidBuildDate());
            Assert.False(profile.HasLoadedPlayers());

            image.Globals(1, new DateTime(2009, 1, 1));
            // Re-attaching is required, because the earlier file still holds the old globals.
            Attach(image);
            Assert.True(profile.HasValidBuildDate());
            Assert.True(profile.HasLoadedPlayers());
        }

        [Fact]
        public void ConstructingAProfilePutsItsOffsetTablesInForce()
        {
            GameImage image = new GameImage(0x1000, 0x8000);
            int continent = image.Continent(0x02110010, 1, "Continent");
            int nation = image.Nation(0x02120010, 7, "Nation", continent);
            Attach(image);

            // Constructing a SquadScanner does not make the nation's continent link resolve to the
            // address written above. Constructing a VersionProfile does, so the profile's
            // constructor decides which offsets Nation reads.
            new SquadScanner();
            Assert.NotEqual(continent, new Nation(nation).Continent.MemoryAddress);
            new VersionProfile();
            Assert.Equal(continent, new Nation(nation).Continent.MemoryAddress);
        }

        [Fact]
        public void LoadFromDumpStartsTheSessionWithTheGamesObjects()
        {
            GameImage image = new GameImage(0x1000, 0x8000);
            image.Globals(1, new DateTime(2012, 7, 1));
            int continent = image.Continent(0x02110010, 1, "Continent");
            // Gaps of 64 bytes separate each group of objects in the image.
            image.Skip(64);
            int nation = image.Nation(0x02120010, 7, "Nation", continent);
            image.Skip(64);
            int clubA = image.Club(0x02130010, 11, "Club A", nation, 1900);
            image.Club(0x02130010, 12, "Club B", nation, 1901);
            image.Skip(64);
            int team = image.Team(0x02140010, 21, clubA);
            image.ClubTeams(clubA, team);
            image.Skip(64);
            image.Player(0x02150010, 31, "Ann", "One", new DateTime(1990, 1, 1), 100, 150, nation, team);
            image.Player(0x02150010, 32, "Bob", "Two", new DateTime(1992, 5, 5), 90, 120, nation, team);
            image.Skip(64);
            image.Staff(0x02160010, 41, "Cid", "Three", new DateTime(1970, 3, 3), 100, 120, nation);
            image.Staff(0x02160010, 42, "Dan", "Four", new DateTime(1965, 4, 4), 80, 90, nation);
            string path = Save(image);
            // Sets the static MemoryScanner.instance field to null so the load starts from a new
            // scanner.
            typeof(MemoryScanner).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

            GameSession2 session = GameSession2.ResetInstance();
            session.Load(ValidationMode.FromFile, path, null);

            Assert.True(session.isRunning);
            Assert.Equal(GameLoadResult.Success, session.loader.GetLoadResult());
            // Only nations are listed here: the continent is not, and the two clubs follow in the
            // order they were written.
            Assert.Equal(new[] { "Nation" }, DataLoader.Nations.Select(n => n.Name));
            Assert.Equal(new[] { "Club A", "Club B" }, DataLoader.Clubs.Select(c => c.Name));
            // DisplayedName joins the first and last names with a space, for example "Ann" and
            // "One" give "Ann One".
            Assert.Equal(new[] { "Ann One", "Bob Two" }, DataLoader.Players.Select(p => p.DisplayedName));
            // The load result is Success, but loadState stays Incomplete after this load.
            Assert.Equal(GameStage.Incomplete, DataLoader.loadState);
        }
    }
}
