using System.Collections.Generic;
using System.Reflection;
using com.daltedor.usagelogs;
using Daltedor.Harmony;
using Mixpanel;
using Xunit;
using static Harmony.Tests.AddIn.HarmonySaveAttachmentsTests;

namespace Harmony.Tests.AddIn
{
    /// <summary>
    /// A10 start-up telemetry: at the add-in's start (see Outlook) Init's handlers opened the analytics gate for the
    /// user's address, analytics being on; what it then hands on (event names and the identity) is seen by a recording
    /// client put in place of the analytics stand-in; after exit it keeps events back. The user has a licence (see
    /// EmbeddedEngine), so the chat service got no trial contact (no network).
    /// </summary>
    public class StartupTelemetryTests : System.IDisposable
    {
        private const BindingFlags Private = BindingFlags.Static | BindingFlags.NonPublic;

        public void Dispose()
        {
            MixpanelGate.Shutdown();
            Gate("_theClient", null);
        }

        [Fact]
        public void AtStartUp_TheGateOpenedForTheUsersAddress_HandsEventsOnUnderIt_AndKeepsThemBackAfterExit()
        {
            Outlook.Start();
            Assert.NotNull(Gate("_theClient"));

            var events = new List<string>();
            Gate("_theClient", Fake<IMixpanelClient>(("Track", a => { lock (events) events.Add(a[0] + " for " + a[1]); return null; })));
            MixpanelGate.Track(new Search());
            for (int i = 0; i < 100 && events.Count == 0; i++)
                System.Threading.Thread.Sleep(20);
            Outlook.AddIn.FireEvent(new OnHarmonyExit(true));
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
