using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using com.daltedor.sharepoint.sidebar;
using Daltedor.Harmony.AddIn;
using Daltedor.Harmony.AddIn.Preferences;
using Daltedor.Harmony.SpinMoudle;
using Xunit;
using Outlook = Harmony.Tests.AddIn.Outlook;

namespace Harmony.Tests.Engine
{
    // J19 licence: the user installs a licence file from the License tab of the preferences (opened from the ribbon's
    // preferences button): its button opens a file picker, and the add-in hands the file picked to the engine. A file
    // that fails verification is refused with the licence message box and is not installed; the evaluation licence the
    // engine wrote on first use stays in force. No key is made here, so every file offered is one that must fail.
    // (The expiry rules, an expired licence's grace period among them, are reached only by a validly signed licence past
    // its date, which can't be made, or by an evaluation past its date, 30 days after the engine's first use: the engine
    // keeps the result it found for the rest of the process.)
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

        // The window Outlook's thread opens next (the forms open before it given).
        private static Form Opened(Form[] before)
        {
            Form form = null;
            for (int i = 0; i < 200 && form == null; i++, Thread.Sleep(50))
                form = Outlook.Run(() => Application.OpenForms.Cast<Form>().Except(before).FirstOrDefault(f => f.Visible));
            Assert.NotNull(form);
            return form;
        }

        // The state the add-in asks the engine for (MSGWrapper.GetProdcutLicenseInformation): a new installation runs on
        // the evaluation licence the engine writes on first use, 30 days, enterprise content on, as the engine's own
        // licence check (the sidebar's verifier, contributed to the common check) finds too.
        private static void assertEvaluationPeriod()
        {
            ProductLicenseInformation info = MSGWrapper.GetProdcutLicenseInformation();
            Assert.True(info.IsProdcutLicensed && info.IsEvaluationLicense && !info.IsDowngraded);
            Assert.Equal(30, info.DaysToExpire);
            Assert.True(com.daltedor.common.JUIUtil.verifyLicense());
        }

        [Fact]
        public void InstallFromTheLicenseTab_AForgedFile_IsRefusedAndNothingIsInstalled()
        {
            assertEvaluationPeriod();
            string forged = Path.Combine(_dir, "ObvaroEnterpriseEdition.lic");
            File.WriteAllText(forged, "Licence\r\n[LicenseBlock]\r\nID: 1\r\nExpiration date: 12/31/2099\r\nFeature Code: Harmon.ie\r\n" +
                                      "Feature Description: Enterprise\r\nFeature Key: abc\r\nKey: " + Convert.ToBase64String(new byte[128]) + "\r\n");
            var listener = new Listener();
            LicenseVerification.registerLicenseChangedListener(listener);
            Form[] before = Outlook.Run(() => Application.OpenForms.Cast<Form>().ToArray());
            Outlook.Post(() => Outlook.AddIn.Button_Action(new WebTabsTests.RibbonControl("PreferencesLauncher", Outlook.Explorer)));
            var preferences = (HarmonyPreferncesForm)Opened(before);
            try
            {
                Control page = Outlook.Run(() => AddIn.PreferencesTests.All(preferences).Single(c => c.GetType().Name == "LicensePrefs"));
                Label state = Outlook.Run(() => AddIn.PreferencesTests.All(page).OfType<Label>().Single());
                string shown = Outlook.Run(() => state.Text);
                Outlook.Run(() => AddIn.PreferencesTests.OpenTabOf(page));
                Outlook.Post(() => AddIn.PreferencesTests.All(page).OfType<Button>().Single().PerformClick()); // its Open button
                Form picker = Opened(before.Concat(new Form[] { preferences }).ToArray());
                Outlook.Run(() =>
                {
                    AddIn.PreferencesTests.All(picker).OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = forged;
                    ((Button)picker.AcceptButton).PerformClick();
                });
                Form box = Opened(before.Concat(new[] { preferences, picker }).ToArray());
                Assert.Equal("License", Outlook.Run(() => box.Text)); // the licence box (Mono draws its message unreadably)
                Outlook.Run(() => box.Close());

                Assert.False(File.Exists(_installed));
                Assert.Equal(0, listener.Calls);
                Assert.Equal(shown, Outlook.Run(() => state.Text));
                assertEvaluationPeriod();
            }
            finally
            {
                LicenseVerification.removeLicenseChangedListener(listener);
                Outlook.Run(() => ((Button)AddIn.PreferencesTests.All(preferences).Single(c => c.Name == "propertiesCancel")).PerformClick());
            }
        }
    }
}
