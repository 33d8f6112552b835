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

        // A file with no licence block in it: no feature is found. (A signed-looking block, forged, stops at the signature
        // check, which LicenceTests reach through the add-in's License tab; the expiry rule is
        // reached only by a validly signed file, which can't be made without the private key.)
        [Fact]
        public void UnreadableLicenceFileIsRefused()
        {
            string file = Path.Combine(_dir, "FeatureA.lic");
            File.WriteAllText(file, "garbage\r\nFeature Code: FeatureA\r\n");

            var check = new LicenseCheck { LicenseFile = file };
            var msg = new string[1];
            Assert.Equal(LicenseCheck.HR_E_FAIL, check.CheckLicense("FeatureA", msg, new LicensedFeatureInfo[1]));
            Assert.Equal("cannot be found", msg[0]);
        }
    }
}
