using System;
using System.Collections.Generic;
using System.Linq;
using com.daltedor.obvaro.bridge;
using com.daltedor.obvaro.bridge.outlook;
using Daltedor.Harmony;
using Daltedor.Harmony.AddIn;
using Daltedor.Harmony.Config;
using Daltedor.Native;
using BrandingConfiguration = Daltedor.Harmony.Preferences.BrandingConfiguration;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using Xunit;

namespace Harmony.Tests.AddIn
{
    /// <summary>
    /// The SharePoint module as the add-in's start (see Outlook) loaded it, talking to the sidebar engine that start
    /// launched; what the engine asks or tells Outlook goes through the engine's own Outlook connector.
    /// </summary>
    [Collection("SidebarMessageBridge")]
    public partial class SpinModuleTests
    {
        public SpinModuleTests()
        {
            global::Harmony.Tests.Engine.EmbeddedEngine.Start();
        }

        // The user opens About from the sidebar's menu: the module asks the engine for the licence in force (no licence
        // is installed: the evaluation the engine made at its first start) and gives the box its line, the edition and
        // the trial's end date.
        [Fact]
        public void About_ShowsTheLicenceTheEngineHasInForce()
        {
            var licence = com.daltedor.sharepoint.sidebar.LicenseVerification.verifyLicense();
            Assert.True(licence.isEvaluation() && !licence.isExpired());
            Outlook.Post(() => Outlook.AddIn.UICommands.Single(c => c.Id == "AboutHarmony").Execute());
            Daltedor.Harmony.OutlookSidebar.AboutBox box = null;
            Until(() => (box = Outlook.Run(() => System.Windows.Forms.Application.OpenForms.OfType<Daltedor.Harmony.OutlookSidebar.AboutBox>().FirstOrDefault())) != null);
            string shown = box.LicenseInformation;
            Outlook.Run(() => box.Close());

            Assert.StartsWith(BrandingConfiguration.Edition, shown);
            Assert.EndsWith(DateTime.Now.AddDays(licence.getDaysToExpire()).ToShortDateString(), shown);
        }

        // The engine asks Outlook through its Outlook connector (a MessageWithResult the module answers to the asking
        // listener): the user's address; a question the module does not know is answered empty.
        [Fact]
        public void EngineQuestion_IsAnsweredToTheAskingListener()
        {
            var connector = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getOutlookConnector();

            Assert.Equal("dana@contoso.example", connector.getCurrentUserEmailAddress());
            Assert.Equal("", connector.sendToOutlook("NoSuchCommand", "x"));
        }

        // The module's reporter, as the add-in's Init made it, posts the user's usage to the status service the
        // installation names (its setting pointed at the stand-in on this machine) and keeps the status it answers: the
        // installation refused, the add-in counts as blocked.
        [Fact]
        public void UsageReport_PostsTheUsersUsageAndKeepsTheStatusTheServerReturns()
        {
            const string key = @"HKEY_CURRENT_USER\Software\Daltedor\Harmony";
            object url = Registry.GetValue(key, "IP Server URL", null), stored = Registry.GetValue(key, "IP Server Status", null);
            string status = HarmonyConfig.EnterpriseStatus;
            using (var server = new Analytics.StatusServer())
            {
                Registry.SetValue(key, "IP Server URL", server.Url);
                try
                {
                    Outlook.Module.UsageReporter.Report(true);

                    Assert.Contains(server.Received, r => r.Contains("\"email\":\"dana@contoso.example\"")
                                                         && r.Contains("\"uuid\":\"" + Outlook.Module.RegistrationManager.InstallGuid + "\""));
                    Assert.True(Outlook.AddIn.IsBlocked);
                }
                finally
                {
                    HarmonyConfig.EnterpriseStatus = status;
                    using (var harmony = Registry.CurrentUser.OpenSubKey(@"Software\Daltedor\Harmony", true))
                    {
                        if (url == null) harmony.DeleteValue("IP Server URL", false); else harmony.SetValue("IP Server URL", url);
                        if (stored == null) harmony.DeleteValue("IP Server Status", false); else harmony.SetValue("IP Server Status", stored);
                    }
                }
            }
        }
    }
}
