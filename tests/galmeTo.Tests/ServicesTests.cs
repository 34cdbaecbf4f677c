/*
 * Runs the freezer, action presets, favourites, exporters, XML-to-JSON conversion and the update
 * check against a player laid out by hand in a block of this process's own memory, attached Live.
 * The static Mapped field maps that block once at Region. LivePlayer then zeroes it, resets the
 * settings under a fresh home folder, installs a version profile with fixed player and staff keys,
 * attaches this process and writes the pointers a Player reads. Because most tests begin with
 * LivePlayer, memory and settings written by one test are wiped before the next test uses them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Xml;
using FMRTE_Core.Managers;
using FMRTE_GUI.Core.Exporters;
using Xunit;
using ZalsaTia.ActionsCenter;
using ZalsaTia.ActionsCenter.XML;
using ZalsaTia.Freezer;
using ZalsaTia.GameObjects;
using ZalsaTia.ProcessFunctions;
using ZalsaTia.Settings;

namespace galmeTo.Tests
{
    /// <summary>
    /// The game memory here is a block of this test process at a fixed low address, attached Live
    /// and read and written through memreader, so that writes (freezer restore, actions) land.
    /// </summary>
    public class ServicesTests
    {
        /// <summary>
        /// The areas for the base year, player, attributes, nation, name pointer and name text sit
        /// at increasing offsets inside the 0x8000-byte block, so they don't overlap.
        /// </summary>
        private const int Region = 0x30000000, RegionSize = 0x8000, BaseYearAt = Region + 0x10;
        private const int PlayerAt = Region + 0x1000, AttributesAt = Region + 0x3000, NationAt = Region + 0x3800;
        private const int NameAt = Region + 0x4000, TextAt = Region + 0x4100, PlayerKey = 0x02A0B0C0, StaffKey = 0x03A0B0C0;

        [DllImport("libc")]
        private static extern IntPtr mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);

        /// <summary>
        /// Protection 3 asks for read and write access. The flags request a private anonymous
        /// mapping at exactly Region, without replacing an existing mapping; fd is -1 because no
        /// file backs it.
        /// </summary>
        private static readonly IntPtr Mapped = mmap((IntPtr)Region, (UIntPtr)RegionSize, 3, 0x100000 | 0x20 | 0x02, -1, IntPtr.Zero);

        /// <summary>
        /// Always reports the dialog as accepted and never as closed, so the activation check
        /// passes without a user.
        /// </summary>
        private sealed class AcceptingWindow : ActivationWindow
        {
            public bool WasClosed => false;
            public bool? ShowDialog() => true;
            public void ShowDisabledFeatureMessage(bool val) { }
            public void Reset() { }
        }

        private sealed class SavingListener : IWebCallbacks
        {
            /// <summary>
            /// Saves favourites to disk on each update, so a later FavoritesManager.Load reads back
            /// what was added.
            /// </summary>
            public void CustomFavoritesUpdated() => FavoritesManager.getInstance().Save();
        }

        private sealed class UpdateAnswer : IUpdateCheckListener
        {
            /// <summary>
            /// These stay null until the checker calls back, and each call overwrites both.
            /// </summary>
            public bool? NewVersion, Error;
            public void UpdateCheckerResponse(bool newVersionAvailable, bool error) { NewVersion = newVersionAvailable; Error = error; }
        }

        /// <summary>
        /// Writes 32 raw bits at an absolute address; it is only meaningful inside the mapped
        /// block.
        /// </summary>
        private static void Put(int address, int value) => Marshal.WriteInt32((IntPtr)address, value);

        private static Player LivePlayer(string name)
        {
            // Fails the test if the mapping did not land at Region, before any raw write to that
            // address.
            Assert.Equal((IntPtr)Region, Mapped);
            TestSetup.UseTempAppSupport();
            // Zeroes the entire block so values left by an earlier test don't leak into this one.
            Marshal.Copy(new byte[RegionSize], 0, (IntPtr)Region, RegionSize);
            VersionProfile profile = new VersionProfile();
            MessageProcessor processor = profile.GetProcessor();
            // The same PlayerKey is written at the start of the person record below, so the record
            // carries the value the processor holds.
            processor.SecondCounter = PlayerKey;
            processor.FourthCounter = StaffKey;
            GameSession2.GetInstance().SetSource(profile);
            NativeMemory.OpenProcess((IntPtr)Process.GetCurrentProcess().Id);
            ProcessMemory.blockedCode = -1;
            ProcessMemory.CurrentProcess = new GameProcess
            {
                accessMethod = ValidationMode.Live,
                Process = Process.GetCurrentProcess(),
                BaseAddress = BaseYearAt - processor.SeventhCounter
            };
            Player player = new Player(PlayerAt);
            Put(player.PersonMemoryAddress, PlayerKey);
            // The id 7 is the one the freezer's 7.xml file name and the action id rely on.
            Put(player.PersonMemoryAddress + FieldOffsets.HeaderLength.Resolve(player), 7);
            Put(player.PersonMemoryAddress + FieldOffsets.LinkOffset.Resolve(player), NationAt);
            // The attributes pointer is stored relative to PlayerAt, not to the person address.
            Put(PlayerAt + OffsetTable4.TableOffset01, AttributesAt);
            Put(player.PersonMemoryAddress + FieldOffsets.NameOffset.Resolve(player), NameAt);
            // The name pointer at NameAt+40 leads to the text. The length byte sits at offset 1,
            // and UTF-16 characters start at offset 4; "Ana" gives a length of 3 and 6 bytes.
            Put(NameAt + 40, TextAt);
            Marshal.WriteByte((IntPtr)(TextAt + 1), (byte)name.Length);
            Marshal.Copy(Encoding.Unicode.GetBytes(name), 0, (IntPtr)(TextAt + 4), name.Length * 2);
            // The loader's lists then hold just this player and no nations.
            DataLoader.Players = new List<Player> { player };
            DataLoader.Nations = new List<Nation>();
            return player;
        }

        [Fact]
        public void FreezerRestoresSnapshotByItsRules()
        {
            Player p = LivePlayer("Ana");
            p.TechnicalAttributes.Finishing = 10;
            p.TechnicalAttributes.Dribbling = 12;
            p.TechnicalAttributes.Passing = 8;
            // Passing is excluded from the snapshot rules, and increases are allowed for now.
            AppPaths.Settings.FreezerIgnorePlayerAttributes = new List<string> { "Passing" };
            AppPaths.Settings.FreezeAttributesCanIncrease = true;
            Freezer freezer = new Freezer();
            Freezer.saveID = GameSession2.GetBaseYear();
            Freezer.lastUpdateDT = default(DateTime);
            freezer.AddPlayer(p);
            // The snapshot is stored under CAchanges, in a folder named by saveID, and the file is
            // named by the player id 7.
            Assert.True(File.Exists(Path.Combine(AppPaths.EnsureAppSupportFolder(), "CAchanges", "" + Freezer.saveID, "7.xml")));

            p.TechnicalAttributes.Finishing = 5;
            p.TechnicalAttributes.Dribbling = 15;
            p.TechnicalAttributes.Passing = 3;
            // While increases are allowed, Finishing 5 is below 10 and is restored to 10.
            // Dribbling 15 is above 12 and is kept. Passing is ignored and stays at 3.
            freezer.RefreshPlayers();
            Assert.Equal(10, p.TechnicalAttributes.Finishing);
            Assert.Equal(15, p.TechnicalAttributes.Dribbling);
            Assert.Equal(3, p.TechnicalAttributes.Passing);

            AppPaths.Settings.FreezeAttributesCanIncrease = false;
            // Once increases are disallowed, Dribbling 15 goes back to 12, while the ignored
            // Passing still stays at 3.
            freezer.RefreshPlayers();
            Assert.Equal(12, p.TechnicalAttributes.Dribbling);
            Assert.Equal(3, p.TechnicalAttributes.Passing);
        }

        [Fact]
        public void ActionPresetIsExportedImportedAndAppliedBehindItsGates()
        {
            Player p = LivePlayer("Ana");
            p.TechnicalAttributes.Finishing = 10;
            string path = Path.Combine(AppPaths.EnsureAppSupportFolder(), "boost.xml");
            ActionList list = new ActionList();
            // The action adds 5 to Finishing for id 7, capped at 13, so 10 becomes 15 and is
            // clamped to 13.
            list.addAction(new FMAction(DestinationType.Player, "TechnicalAttributes.Finishing", "+5", 7) { MaximumValue = "13" });
            ActionManager.GetActions = new Dictionary<string, ActionManagerExporter>();
            Assert.True(ActionManager.createAndSaveNewAction(path, new ActionManagerExporter("boost", "skills", true, list)));
            // Clearing the registry between saving and importing shows that the listing below
            // comes from the XML file.
            ActionManager.GetActions = new Dictionary<string, ActionManagerExporter>();
            Assert.True(ActionManager.importCommandFromXML(path));
            Assert.Equal(new List<string> { "boost" }, ActionManager.listRegisteredCommands(DestinationType.Player));

            LicenseManager2.GetInstance().SetActivationWindow(new AcceptingWindow());
            // ApplyTo is refused with this message while loadState still has its reset value.
            Assert.Equal("Memory Core has not charged yet!", ActionManager.ApplyTo("boost", PlayerAt, DestinationType.Player));
            DataLoader.loadState = GameStage.Success;
            // With loadState set to Success, doActions is refused with this message, and Finishing
            // is unchanged.
            Assert.Equal("Method not avaliable online!", ActionManager.doActions("boost", 7));
            Assert.Equal(10, p.TechnicalAttributes.Finishing);

            DataLoader.loadState = GameStage.DebugMODE;
            // Under DebugMODE the action runs, reports an empty string and clamps Finishing to 13.
            Assert.Equal(string.Empty, ActionManager.doActions("boost", 7));
            Assert.Equal(13, p.TechnicalAttributes.Finishing);
        }

        [Fact]
        public void FavouritesAreKeptPerSaveInFavoritesXml()
        {
            LivePlayer("Ana");
            FavoritesManager manager = FavoritesManager.Load();
            manager.setParent(new SavingListener());
            // The value at BaseYearAt selects the save: an item added under 2011 is not seen under
            // 2012.
            Put(BaseYearAt, 2011);
            manager.AddItem(5, "favPlayers", "Ana");
            Put(BaseYearAt, 2012);
            Assert.False(manager.HasItem(5, "favPlayers"));
            manager.AddItem(9, "Staff", "Bo");

            // Reloading from favorites.xml keeps items separated by save, and the "STAFF" lookup
            // matches the item added as "Staff".
            manager = FavoritesManager.Load();
            Assert.True(File.Exists(Path.Combine(AppPaths.EnsureAppSupportFolder(), "favorites.xml")));
            Assert.True(manager.HasItem(9, "STAFF"));
            Put(BaseYearAt, 2011);
            Assert.True(manager.HasItem(5, "favPlayers"));
            Assert.False(manager.HasItem(9, "Staff"));
        }

        [Fact]
        public void PlayerIsExportedToCsvAndXml()
        {
            Player p = LivePlayer("Ana");
            p.TechnicalAttributes.Finishing = 14;
            string folder = Path.Combine(AppPaths.EnsureAppSupportFolder(), "export");
            Directory.CreateDirectory(folder);
            // Both exporters run in turn over the single-player list; each signals Complete and is
            // given 30 seconds.
            foreach (IProgressOperation operation in new IProgressOperation[] { new PlayerCSVExporter(DataLoader.Players, folder, "csv"), new PlayerXMLExporter(DataLoader.Players, folder, "xml") })
            {
                ManualResetEvent done = new ManualResetEvent(false);
                operation.Complete += (sender, e) => done.Set();
                operation.Start();
                Assert.True(done.WaitOne(30000));
                // Current counts the players processed, which is 1 here.
                Assert.Equal(1, operation.Current);
            }
            Assert.Contains("Ana;7;", File.ReadAllText(Path.Combine(folder, "Ana_")));
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(folder, "Ana_XML.xml"));
            Assert.Contains("Ana", doc.OuterXml);
        }

        [Fact]
        public void XmlIsConvertedToJson()
        {
            string text = StringResolver.ResolveString(982735281);
            object json = XmlToJsonConverter.XmlStringToJson("<r a=\"1\"><c>x</c><c>y</c><d b=\"2\"/>z</r>");
            // Attributes become properties, repeated elements become an array, and text content
            // goes under the resolved key. Every T in the template is such a key, and single
            // quotes become double quotes.
            Assert.Equal("{'a':'1','c':[{'T':'x'},{'T':'y'}],'d':{'b':'2'},'T':'z'}".Replace("T", text).Replace('\'', '"'), json);
        }

        [Fact]
        public void UpdateAnswerIsComparedWithRunningVersion()
        {
            TestSetup.UseTempAppSupport();
            Version running = typeof(UpdateChecker).Assembly.GetName().Version;
            // The checker's answer is read from this file, so each write below sets what it sees.
            string reply = Path.GetFullPath(StringResolver.ResolveString(982736168));
            UpdateAnswer answer = new UpdateAnswer();
            try
            {
                // A major version above the running one counts as new, and it is stored in
                // LatestVersionAvailable.
                File.WriteAllText(reply, new Version(running.Major + 1, 0).ToString());
                UpdateChecker.CheckForUpdates(false, answer);
                Assert.True(answer.NewVersion == true && answer.Error == false);
                Assert.Equal(new Version(running.Major + 1, 0).ToString(), AppPaths.Settings.LatestVersionAvailable);

                File.WriteAllText(reply, running.ToString());
                UpdateChecker.CheckForUpdates(false, answer);
                Assert.True(answer.NewVersion == false && answer.Error == false);

                // An unparsable reply is reported as an error, with no new version.
                File.WriteAllText(reply, "not a version");
                UpdateChecker.CheckForUpdates(false, answer);
                Assert.True(answer.NewVersion == false && answer.Error == true);
            }
            finally
            {
                // Deletes the reply file even when an assertion fails.
                File.Delete(reply);
            }
        }
    }
}
