/*
 * Tests reading a player from a hand-built dump, rating a player by scout weights, saving and
 * reloading settings, currency and attribute conversion, and the wonder-kid generator.
 * PlayerFromDump fills a 32 KiB image at the profile's offsets, saves it to a temp file and makes
 * it the current process; each test calls TestSetup.UseTempAppSupport before anything else.
 */
using System;
using System.IO;
using System.Text;
using Xunit;
using ZalsaTia.Converters;
using ZalsaTia.GameObjects;
using ZalsaTia.ProcessFunctions;
using ZalsaTia.Scouting;
using ZalsaTia.Settings;

namespace galmeTo.Tests
{
    public class GameObjectsTests
    {
        /// <summary>
        /// These are fixed addresses in the 0x8000-byte image: the player object, its attribute
        /// block, its first-name entry and that entry's text object.
        /// </summary>
        private const int PlayerAt = 0x1000, AttributesAt = 0x3000, NameAt = 0x4000, TextAt = 0x4100;

        private static string SettingsFile => Path.Combine(AppPaths.EnsureAppSupportFolder(), StringResolver.ResolveString(982712350));

        private static void Put(byte[] image, int address, int value) => BitConverter.GetBytes(value).CopyTo(image, address);

        /// <summary>
        /// This is a 16-bit rotate left. Rol(v, 16 - k) rotates right by k, and k = 0 gives 16,
        /// which returns v unchanged; for example, Rol(0x8001, 1) = 0x0003.
        /// </summary>
        private static int Rol(int v, int n) => (ushort)((ushort)v << n | (ushort)v >> (16 - n));

        private static Player PlayerFromDump(string firstName, DateTime born, sbyte finishing)
        {
            new VersionProfile();
            byte[] image = new byte[0x8000];
            Player player = new Player(PlayerAt);
            Put(image, PlayerAt + OffsetTable4.TableOffset01, AttributesAt);
            // Attributes are stored at five times their shown value, so finishing 17 becomes 85,
            // matching the 14 to 70 conversion tested below.
            image[AttributesAt + CodeTable.CodeByte21] = (byte)(finishing * 5);
            // CA and PA are stored scrambled the way the profile's scheme (Primary = Windows) reads them.
            int caAt = PlayerAt + OffsetTable4.TableOffset13, paAt = PlayerAt + OffsetTable4.TableOffset15;
            // To store CA 150: rotate right by the low four address bits, XOR 42991, rotate left
            // 8, invert, then rotate left by the same bits. Because the result depends on caAt,
            // moving TableOffset13 changes the stored word.
            BitConverter.GetBytes((ushort)Rol(~Rol(Rol(150, 16 - (caAt & 15)) ^ 42991, 8), caAt & 15)).CopyTo(image, caAt);
            // To store PA 180: rotate left 5 (the same as a right rotate by 11), rotate left by
            // the low four bits of paAt, then XOR 13121. The two inversions around the second
            // rotate in GameImage.EncodeB cancel, so none appear here.
            BitConverter.GetBytes((ushort)(Rol(Rol(180, 5), paAt & 15) ^ 13121)).CopyTo(image, paAt);
            // The name field points at an entry whose +40 points at the text object: a length byte
            // at +1 and UTF-16 from +4.
            Put(image, player.PersonMemoryAddress + FieldOffsets.NameOffset.Resolve(player), NameAt);
            Put(image, NameAt + 40, TextAt);
            image[TextAt + 1] = (byte)firstName.Length;
            Encoding.Unicode.GetBytes(firstName).CopyTo(image, TextAt + 4);
            int bornAt = player.PersonMemoryAddress + FieldOffsets.ContentOffset.Resolve(player);
            // Dates are stored as day of year minus one, then year: 2 March 1994 is day 61, stored
            // as 60 and 1994.
            BitConverter.GetBytes((short)(born.DayOfYear - 1)).CopyTo(image, bornAt);
            BitConverter.GetBytes((short)born.Year).CopyTo(image, bornAt + 2);
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, image);
            ProcessMemory.CurrentProcess = new GameProcess
            {
                accessMethod = ValidationMode.FromFile,
                fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read)
            };
            return player;
        }

        [Fact]
        public void PlayerFieldsAreReadFromDumpAtTableOffsets()
        {
            TestSetup.UseTempAppSupport();
            Player player = PlayerFromDump("Ana", new DateTime(1994, 3, 2), 17);
            Assert.Equal("Ana", player.FirstName);
            Assert.Equal(new DateTime(1994, 3, 2), player.Born);
            Assert.Equal(17, player.TechnicalAttributes.Finishing);
            Assert.Equal(150, player.CA);
            Assert.Equal(180, player.PA);
        }

        [Fact]
        public void RatingForPositionComesFromBundledScoutWeights()
        {
            TestSetup.UseTempAppSupport();
            PlayerStatic p = new PlayerStatic(PlayerFromDump("Ana", new DateTime(1994, 3, 2), 20));
            Scout.InitScout();
            // FS weights sum to 740, Finishing weighs 100; every other attribute reads 1.
            Assert.Equal(Math.Round(5.0 * (100 * 20 + 640 * 1) / 740, 2), Scout.getGeneralPositionRating(ref p, EnumPlayerGeneralPositions.FS).ActualRating);
        }

        [Fact]
        public void SettingsAreSavedLoadedAndResetOnABrokenFile()
        {
            TestSetup.UseTempAppSupport();
            AppPaths.Settings.Wages = EnumWages.Monthly;
            AppPaths.Settings.Currency = AppPaths.Settings.Currencies.Find(c => c.Name == "Dollar");
            AppPaths.Settings.Save();
            AppPaths.Settings.Load();
            Assert.Equal(EnumWages.Monthly, AppPaths.Settings.Wages);
            Assert.Equal("Dollar", AppPaths.Settings.Currency.Name);

            // An unterminated root tag makes Load fall back to Weekly and Pound and write a
            // complete file again, closing tag included.
            File.WriteAllText(SettingsFile, "<FMRTEConfig");
            AppPaths.Settings.Load();
            Assert.Equal(EnumWages.Weekly, AppPaths.Settings.Wages);
            Assert.Equal("Pound", AppPaths.Settings.Currency.Name);
            Assert.Contains("<FMRTEConfig", File.ReadAllText(SettingsFile));
            Assert.Contains("</FMRTEConfig>", File.ReadAllText(SettingsFile));
        }

        [Fact]
        public void CurrencyAndAttributeConversionsGoBothWays()
        {
            TestSetup.UseTempAppSupport();
            Assert.Equal(1000, CurrencyConverter.ConvertToUsedCurrency(1000));
            AppPaths.Settings.Currency = AppPaths.Settings.Currencies.Find(c => c.Name == "Euro");
            AppPaths.Settings.Wages = EnumWages.Monthly;
            Assert.Equal(4983, CurrencyConverter.ConvertToUsedCurrency(1000, true));
            Assert.Equal(1000, CurrencyConverter.ConvertToGameCurrency(4983, true));
            Assert.Equal(70, AttributesConverter.setToGameAttributeValue(14));
            Assert.Equal(14, AttributesConverter.getGameUsedAttributeValue(70));
            Assert.Equal(1, AttributesConverter.getGameUsedAttributeValue(2));
        }

        [Fact]
        public void WonderKidGeneratorLoadsBundledSettingsAndRollsWithinRange()
        {
            TestSetup.UseTempAppSupport();
            WonderKidGenerator.Initialize();
            Assert.NotEmpty(WonderKidGenerator.KeyAttributesByPosition[EnumPlayerGeneralPositions.FS]);
            Assert.True(File.Exists(Path.Combine(AppPaths.EnsureAppSupportFolder(), "HandbookRTE", "wonderKidSettings.xml")));
            // Each of the three probability tables is rolled 500 times, and every roll must lie in
            // 1 to 20.
            foreach (var table in new[] { WonderKidGenerator.NormalProbabilities, WonderKidGenerator.KeyProbabilities, WonderKidGenerator.AdditionalKeyProbabilities })
                for (int i = 0; i < 500; i++)
                    Assert.InRange(WonderKidGenerator.RollAttributeValue(table), 1, 20);
        }
    }
}
