using System;
using System.IO;
using com.daltedor.license;
using Xunit;

namespace Harmony.Tests.License
{
    /// <summary>
    /// The licence check must refuse any licence file it cannot verify. No valid licence can be
    /// made here (no private key), so every input is one that must fail.
    /// </summary>
    public class LicenseCheckTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "lic-" + Guid.NewGuid().ToString("N"));

        public LicenseCheckTests() { Directory.CreateDirectory(_dir); }

        public void Dispose() { Directory.Delete(_dir, true); }

        private static string Block(string code, string expires, string signature)
        {
            return "Licence for tests\r\n[LicenseBlock]\r\nID: 1\r\nExpiration date: " + expires +
                   "\r\nFeature Code: " + code + "\r\nFeature Description: Test feature\r\nFeature Key: abc\r\n" +
                   "Key: " + signature + "\r\n";
        }

        /// <summary>Base64 of 128 bytes: the shape of a real signature, but not made with the key.</summary>
        private static string ForgedSignature()
        {
            var bytes = new byte[128];
            new Random(7).NextBytes(bytes);
            return Convert.ToBase64String(bytes);
        }

        [Fact]
        public void MissingLicenceFileIsRefused()
        {
            var check = new LicenseCheck();
            var msg = new string[1];
            Assert.Equal(LicenseCheck.HR_E_FAIL, check.CheckLicense("MissingA", msg));

            check.LicenseFile = Path.Combine(_dir, "none.lic");
            Assert.Equal(LicenseCheck.HR_E_FAIL, check.CheckLicense("MissingA", msg));
            Assert.Contains("does not exist", msg[0]);
        }

        // An expired or badly dated block stops at the signature check too: the expiry rule is reached only by a validly
        // signed file, which can't be made without the private key.
        [Theory]
        [InlineData("unreadable")]
        [InlineData("forged")]
        public void LicenceFileThatFailsVerificationIsRefused(string kind)
        {
            string code = "Feature" + kind;
            string content = kind == "unreadable" ? "garbage\r\nFeature Code: " + code + "\r\n" : Block(code, "12/31/2099", ForgedSignature());
            string file = Path.Combine(_dir, code + ".lic");
            File.WriteAllText(file, content);

            var check = new LicenseCheck { LicenseFile = file };
            var msg = new string[1];
            var info = new LicensedFeatureInfo[1];
            int hr = check.CheckLicense(code, msg, info);

            if (kind == "unreadable")
            {
                Assert.Equal(LicenseCheck.HR_E_FAIL, hr);
                Assert.Equal("cannot be found", msg[0]);
            }
            else
            {
                Assert.Equal(LicenseCheck.HR_E_ABORT, hr);
                Assert.Equal("is corrupted", msg[0]);
            }
        }
    }
}
