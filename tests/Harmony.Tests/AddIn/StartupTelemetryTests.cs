using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using com.daltedor.configurations;
using com.daltedor.settings;
using com.daltedor.usagelogs;
using Daltedor.Harmony;
using Daltedor.Harmony.AddIn;
using Extensibility;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using Mixpanel;
using Xunit;
using static Harmony.Tests.AddIn.HarmonySaveAttachmentsTests;

namespace Harmony.Tests.AddIn
{
    /// <summary>
    /// A10 start-up telemetry: the add-in's init handlers (CreateInitHandlers, as Init runs them; Init itself needs
    /// user32) on the Outlook stand-in, then OnHarmonyInit and OnHarmonyExit. The analytics gate opens for the user's
    /// address only while analytics is on; what it then hands on (event names and the identity) is seen by a
    /// recording client put in place of the analytics stand-in; after exit it keeps events back. The user is
    /// licensed, so the chat service gets no trial contact (no network). Settings live under a scratch HKCU key.
    /// </summary>
    public class StartupTelemetryTests : IDisposable
    {
        private const BindingFlags Private = BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly string _root = @"Software\HarmonyTests\" + Guid.NewGuid().ToString("N");
        private readonly ApplicationClass _outlook = new ApplicationClass("Dana Reyes", "dana@contoso.example", exchange: true);

        public void Dispose()
        {
            _outlook.Quit();
            MixpanelGate.Shutdown();
            Gate("_theClient", null);
            BaseConfigurationElement.InitializeSettingsProvider(new EmptySettings(), false);
            Registry.CurrentUser.DeleteSubKeyTree(_root, false);
        }

        [Fact]
        public void AtStartUp_TheGateOpensForTheUsersAddressWhileAnalyticsIsOn_HandsEventsOnUnderIt_AndKeepsThemBackAfterExit()
        {
            var settings = SidebarTests.NewSettings(_root);
            SidebarConfiguration.Licensed.setValue(true);
            UsageConfiguration.MixpanelEnabled.setValue(false);
            var addin = new HarmonyAddIn();
            typeof(HarmonyAddIn).GetProperty("ConfigurationProvider").SetValue(addin, Fake<Daltedor.Harmony.Preferences.IConfigurationProvider>(
                ("get_Settings", a => settings), ("get_BrandingConfiguration", a => new Daltedor.Harmony.Preferences.BrandingConfiguration(settings, false))));
            Array custom = new object[0];
            addin.OnConnection(_outlook, ext_ConnectMode.ext_cm_Startup, Fake<COMAddIn>(), ref custom);
            typeof(HarmonyAddIn).GetMethod("CreateInitHandlers", Private).Invoke(addin, null);

            addin.FireEvent(new OnHarmonyInit(addin));
            Assert.Null(Gate("_theClient"));

            UsageConfiguration.MixpanelEnabled.setValue(true);
            addin.FireEvent(new OnHarmonyInit(addin));
            Assert.NotNull(Gate("_theClient"));

            var events = new List<string>();
            Gate("_theClient", Fake<IMixpanelClient>(("Track", a => { lock (events) events.Add(a[0] + " for " + a[1]); return null; })));
            MixpanelGate.Track(new Search());
            for (int i = 0; i < 100 && events.Count == 0; i++)
                System.Threading.Thread.Sleep(20);
            addin.FireEvent(new OnHarmonyExit(true));
            MixpanelGate.Track(new Search());
            System.Threading.Thread.Sleep(200);

            Assert.Equal(new[] { "Search for dana@contoso.example" }, events);
        }

        private static object Gate(string field)
        {
            return typeof(MixpanelGate).GetField(field, Private).GetValue(null);
        }

        private static void Gate(string field, object value)
        {
            typeof(MixpanelGate).GetField(field, Private).SetValue(null, value);
        }
    }
}
