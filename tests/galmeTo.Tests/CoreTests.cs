/*
 * Tests IntVariant merging of converted byte and long values, the memory scanner and ProcessMemory
 * reading a byte array saved as a temp file, and the licence manager refusing feature access.
 * AttachDump replaces ProcessMemory.CurrentProcess with a file-backed GameProcess, so each memory
 * test attaches its own dump before it reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;
using ZalsaTia.ProcessFunctions;

namespace galmeTo.Tests
{
    public class CoreTests
    {
        static CoreTests()
        {
            TestSetup.UseTempHome();
        }

        /// <summary>
        /// An activation window that never reports being closed and answers ShowDialog with true,
        /// so a refusal below can't come from a declined dialog.
        /// </summary>
        private sealed class AcceptingWindow : ActivationWindow
        {
            public bool WasClosed => false;
            public bool? ShowDialog() => true;
            public void ShowDisabledFeatureMessage(bool val) { }
            public void Reset() { }
        }

        private static void AttachDump(byte[] image)
        {
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, image);
            ProcessMemory.CurrentProcess = new GameProcess
            {
                accessMethod = ValidationMode.FromFile,
                fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read)
            };
        }

        private static string RS(int id) => StringResolver.ResolveString(id);

        [Fact]
        public void IntVariantMergesByteAndLongKinds()
        {
            IntVariant value = new IntVariant();
            Assert.Equal(200, ((IntVariant)value.Merge(TypeConverterFactory.Create((byte)200, typeof(byte)))).GetValue());
            Assert.Equal(-5, ((IntVariant)value.Merge(TypeConverterFactory.Create(-5L, typeof(long)))).GetValue());
            // 3,000,000,000 is above Int32.MaxValue (2,147,483,647), so merging it throws, while
            // byte 200 and long -5 fit.
            Assert.Throws<OverflowException>(() => value.Merge(TypeConverterFactory.Create(3000000000L, typeof(long))));
        }

        [Fact]
        public void ScannerFindsValueInDump()
        {
            byte[] image = new byte[3 * 4096];
            BitConverter.GetBytes(0x0BADF00D).CopyTo(image, 0x1234);
            AttachDump(image);
            List<int> hits = new MemoryScanner().ScanForValue(0x0BADF00D, 0, 0, null);
            // The rest of the three zero-filled pages gives no match, so the only hit is the
            // address written at 0x1234.
            Assert.Equal(new[] { 0x1234 }, hits);
        }

        [Fact]
        public void ProcessMemoryReadsDumpAtFileOffset()
        {
            byte[] image = new byte[256];
            BitConverter.GetBytes(0x40).CopyTo(image, 0x10);
            image[0x41] = 2;
            Encoding.Unicode.GetBytes("ab").CopyTo(image, 0x44);
            AttachDump(image);
            Assert.Equal(0x40, ProcessMemory.ReadInt32(0x10));
            // ReadString follows the pointer at 0x10 to the text object at 0x40, takes the length
            // 2 from +1 and reads two UTF-16 characters from +4 (0x44).
            Assert.Equal("ab", ProcessMemory.ReadString(0x10));
        }

        [Fact]
        public void CheckFeatureAccessRefusesWithoutStoredLicence()
        {
            LicenseManager2 manager = LicenseManager2.GetInstance();
            manager.ClearLicenseCache();
            manager.SetActivationWindow(new AcceptingWindow());
            Assert.False(manager.CheckFeatureAccess(true, true));
        }

        [Fact]
        public void CheckFeatureAccessRefusesStoredLicenceWithBadSignature()
        {
            string signatureTag = RS(982743266) + RS(982741838) + RS(982743274);
            string signatureEnd = RS(982743282) + RS(982741838) + RS(982743274);
            // The signature body is 256 zero bytes in Base64 between the two tags; the response
            // and the key are each stored as Base64 of their UTF-8, which is UTF-8 encoded again.
            string response = RS(982742287) + RS(982741443) + signatureTag + Convert.ToBase64String(new byte[256]) + signatureEnd;
            LicenseStorage storage = LicenseStorage.GetInstance();
            storage.WriteValue(RS(982732715), Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes(response))));
            storage.WriteValue(RS(982732728), Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes("AAAAA-BBBBB-CCCCC-DDDDD-EEEEE"))));
            Assert.False(LicenseManager2.GetInstance().CheckFeatureAccess(false, false));
        }
    }
}
