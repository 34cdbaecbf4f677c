/*
 * End-to-end test: builds a memory image from game.txt, starts the helper game process on it,
 * loads the session, reads the first player and writes its CA back. A second test expects the
 * not-found message when no game is running.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using StandInGame;
using Xunit;
using ZalsaTia.Exceptions;
using ZalsaTia.GameObjects;

namespace galmeTo.Tests
{
    public class LiveGameTests
    {
        [Fact]
        public void LoadFindsTheRunningGameReadsItsPlayersAndWritesIntoIt()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            string image = Path.GetTempFileName();
            GameDescription.Read(Path.Combine(dir, "game.txt")).SaveRecords(image);
            var start = new ProcessStartInfo(Path.Combine(dir, "game", "982729912"), StringResolver.ResolveString(982716405) + " " + image)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            Process game = Process.Start(start);
            try
            {
                // Waiting for "ready" keeps Load from running before the process holds the image.
                // Clearing MemoryScanner's private static instance drops any scanner an earlier
                // test left behind.
                Assert.Equal("ready", game.StandardOutput.ReadLine());
                typeof(MemoryScanner).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

                GameSession2.ResetInstance().Load(ValidationMode.None, "", null);

                Player ann = DataLoader.Players.First();
                Assert.Equal("Ann One", ann.DisplayedName);
                Assert.Equal(new short[] { 100, 150 }, new[] { ann.CA, ann.PA });
                Assert.Equal(GameStage.Success, DataLoader.loadState);
                ann.CA = 120;
                // A new Player at the same address reads CA from game memory again, so 120 shows
                // that the write reached the process.
                Assert.Equal(120, new Player(ann.MemoryAddress).CA);
            }
            finally
            {
                // These steps run even when an assertion fails, so neither the process nor the
                // image file outlives the test.
                game.Kill();
                game.WaitForExit();
                File.Delete(image);
            }
        }

        [Fact]
        public void LoadWithNoGameRunningSaysTheGameWasNotFound()
        {
            Assert.Equal(StringResolver.ResolveString(982717771), Assert.Throws<FMRTE_Exception>(() => GameSession2.ResetInstance().Load(ValidationMode.None, "", null)).Message);
        }
    }
}
