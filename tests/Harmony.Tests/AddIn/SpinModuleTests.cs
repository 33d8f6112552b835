using System;
using System.Collections.Generic;
using System.Linq;
using com.daltedor.obvaro.bridge;
using com.daltedor.obvaro.bridge.outlook;
using com.daltedor.utils;
using Daltedor.Harmony;
using Daltedor.Harmony.AddIn;
using Daltedor.Harmony.Config;
using Daltedor.Native;
using BrandingConfiguration = Daltedor.Harmony.Preferences.BrandingConfiguration;
using Microsoft.Office.Interop.Outlook;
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

        // The user opens About from the options drop-down of the sidebar in Outlook's main window: the module asks the
        // engine for the licence in force (no licence is installed: the 30-day evaluation the engine made at its first
        // start, see Engine.LicenceTests) and gives the box its line, the edition and the trial's end date.
        [Fact]
        public void About_ShowsTheLicenceTheEngineHasInForce()
        {
            var about = UICommandsTests.OptionsMenu().Single(i => i.Text == Daltedor.Harmony.AddIn.Properties.DisplayStrings.About);
            Outlook.Post(() => about.PerformClick());
            Daltedor.Harmony.OutlookSidebar.AboutBox box = null;
            Until(() => (box = Outlook.Run(() => System.Windows.Forms.Application.OpenForms.OfType<Daltedor.Harmony.OutlookSidebar.AboutBox>().FirstOrDefault())) != null);
            string shown = box.LicenseInformation;
            Outlook.Run(() => box.Close());

            Assert.StartsWith(BrandingConfiguration.Edition, shown);
            Assert.EndsWith(DateTime.Now.AddDays(30).ToShortDateString(), shown);
        }

        // At its start (the add-in's Init; else at the first sidebar's licence check) the module's reporter posts the
        // user's usage to the licence-status service the installation names (its setting points at the stand-in Outlook's
        // start made): the user's address, the installation, an enterprise (not free) one, the add-in's statistics and
        // the usage counters. The service refuses the installation (invalid): no status is kept from it and the usage
        // stays counted for a later report.
        [Fact]
        public void UsageReport_AtStartPostsTheUsersUsageToTheStatusService()
        {
            string[] posts = null;
            Until(() => (posts = Outlook.StatusServer.Received).Length > 0);
            var json = posts.First().readJson();

            Assert.Equal("dana@contoso.example", json.getString("email"));
            Assert.Equal(Outlook.Module.RegistrationManager.InstallGuid, json.getString("uuid"));
            Assert.False((bool)json["free"]);
            Assert.Equal(Outlook.AddIn.Statistics.OfficeVersion, json.getString("office_version"));
            Assert.Equal(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width, ((IDictionary<string, object>)json.getArray("screen_stats")[0]).getInt("width"));
            // The counts go as numbers; refused, they are kept, so what was posted is still counted (tests may add more).
            var links = com.daltedor.configurations.UsageConfiguration.GetUsageConfig(com.daltedor.configurations.UsageInfo.LinksGenerated).GetValue();
            Assert.InRange(json.getLong("links_delta", -1), 0, long.Parse(links ?? "0"));
            Assert.InRange(json.getLong("usage_data_delta", -1), 0, long.Parse(com.daltedor.configurations.UsageConfiguration.GetOldCountersSum()));
            Assert.NotEqual(LicenseStatusEnum.invalid.ToString(), HarmonyConfig.EnterpriseStatus);
        }
    }
}
