using System;
using System.IO;
using com.daltedor.sharepoint.sidebar;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J19 licence: the add-in asks the engine for the licence state and installs a licence file the user picked. A
    // file that fails verification is refused with the licence page's message and is not installed; no key is made
    // here, so every file offered is one that must fail.
    public class LicenceTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "licence-" + Guid.NewGuid().ToString("N"));
        private readonly string _installed = Path.Combine(EmbeddedEngine.Root, "configuration", "ObvaroEnterpriseEdition.lic");

        public LicenceTests()
        {
            EmbeddedEngine.Start();
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private sealed class Listener : java.lang.Object, ILicenseChanged
        {
            internal int Calls;
            public void licenseChanged() => Calls++;
        }

        // A new installation runs on the evaluation licence the engine writes on first use: 30 days, enterprise
        // content on. Reply: enterprise content, days left, evaluation, expired.
        [Fact]
        public void LicenceInformation_IsTheEvaluationPeriod()
        {
            Assert.Equal("true,30,true,false", EmbeddedEngine.Send("GETPRODUCTLICENSEINFORMATION"));
        }

        [Fact]
        public void InstallLicence_WithAForgedFile_IsRefusedAndNothingIsInstalled()
        {
            string forged = Path.Combine(_dir, "ObvaroEnterpriseEdition.lic");
            File.WriteAllText(forged, "Licence\r\n[LicenseBlock]\r\nID: 1\r\nExpiration date: 12/31/2099\r\nFeature Code: Harmon.ie\r\n" +
                                      "Feature Description: Enterprise\r\nFeature Key: abc\r\nKey: " + Convert.ToBase64String(new byte[128]) + "\r\n");
            var listener = new Listener();
            LicenseVerification.registerLicenseChangedListener(listener);
            try
            {
                Assert.Equal("***FAILED***" + SideBarMessages.LicensePageConfirmDlgLicenseBad, EmbeddedEngine.Post("INSTALLLICENSE", forged));
            }
            finally
            {
                LicenseVerification.removeLicenseChangedListener(listener);
            }
            Assert.False(File.Exists(_installed));
            Assert.Equal(0, listener.Calls);
            Assert.Equal("true,30,true,false", EmbeddedEngine.Send("GETPRODUCTLICENSEINFORMATION"));
        }

        // An enterprise licence past its date (what verifyEntLicense makes of it) keeps enterprise content in the
        // embedded window for a grace of 30 days; an evaluation gets none, and the add-in is told it has expired.
        [Fact]
        public void AnExpiredLicence_KeepsEnterpriseContentOnlyWithinTheGracePeriod()
        {
            var verifier = new com.daltedor.sharepoint.sidebar.extensions.SidebarLicenseVerifer();
            string expired = SideBarMessages.LicenseVerificationExpired;

            Assert.True(verifier.enableEnterpriseContent(new LicenseResults(-29, expired, false)));
            Assert.False(verifier.enableEnterpriseContent(new LicenseResults(-30, expired, false)));
            Assert.False(verifier.enableEnterpriseContent(new LicenseResults(-1, expired, true)));
            Assert.False(new LicenseResults(-1, expired, false).enableEnterpriseContent());
        }
    }
}
