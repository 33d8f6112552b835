using System;
using System.IO;
using com.daltedor.sharepoint.sidebar;
using Daltedor.Harmony.AddIn;
using Daltedor.Harmony.SpinMoudle;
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

        // The add-in's licence page: the state (MSGWrapper.GetProdcutLicenseInformation; a new installation runs on the
        // evaluation licence the engine writes on first use, 30 days, enterprise content on) and a file to install.
        private static void assertEvaluationPeriod()
        {
            ProductLicenseInformation info = MSGWrapper.GetProdcutLicenseInformation();
            Assert.True(info.IsProdcutLicensed && info.IsEvaluationLicense && !info.IsDowngraded);
            Assert.Equal(30, info.DaysToExpire);
        }

        [Fact]
        public void InstallLicence_WithAForgedFile_IsRefusedAndNothingIsInstalled()
        {
            assertEvaluationPeriod();
            string forged = Path.Combine(_dir, "ObvaroEnterpriseEdition.lic");
            File.WriteAllText(forged, "Licence\r\n[LicenseBlock]\r\nID: 1\r\nExpiration date: 12/31/2099\r\nFeature Code: Harmon.ie\r\n" +
                                      "Feature Description: Enterprise\r\nFeature Key: abc\r\nKey: " + Convert.ToBase64String(new byte[128]) + "\r\n");
            var listener = new Listener();
            LicenseVerification.registerLicenseChangedListener(listener);
            try
            {
                Assert.Equal(SideBarMessages.LicensePageConfirmDlgLicenseBad, Assert.Throws<Daltedor.Native.MessageException>(() => MSGWrapper.InstallLicense(forged)).Message);
            }
            finally
            {
                LicenseVerification.removeLicenseChangedListener(listener);
            }
            Assert.False(File.Exists(_installed));
            Assert.Equal(0, listener.Calls);
            assertEvaluationPeriod();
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
