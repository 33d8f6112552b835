using System.Linq;
using com.daltedor.usagelogs;
using Mixpanel;
using Xunit;

namespace Harmony.Tests.AddIn
{
    /// <summary>
    /// A10 start-up telemetry: at the add-in's start (see Outlook) Init's handlers opened the analytics gate for the
    /// user's address, analytics being on; what it then posts (event names, the identity and the user's trial state)
    /// reaches the analytics service's stand-in, which the client's address setting points at. The user has installed no
    /// licence (see EmbeddedEngine), so the events say trial. (The gate's shutdown at the add-in's exit is not fired here:
    /// it would stay shut for the rest of the process.)
    /// </summary>
    public class StartupTelemetryTests
    {
        [Fact]
        public void AtStartUp_TheGateOpenedForTheUsersAddress_HandsEventsOnUnderIt()
        {
            Outlook.Start();
            string address = MixpanelClient.ServerUrl;
            string[] searches;
            using (var server = new MixpanelServer())
            {
                MixpanelClient.ServerUrl = server.Url;
                try
                {
                    MixpanelGate.Track(new Search());
                    for (int i = 0; i < 100 && !Searches(server).Any(); i++)
                        System.Threading.Thread.Sleep(50);
                    searches = Searches(server);
                }
                finally
                {
                    MixpanelClient.ServerUrl = address;
                }
            }

            string search = Assert.Single(searches);
            Assert.Contains("\"distinct_id\":\"dana@contoso.example\"", search);
            Assert.Contains("\"$Trial\":true", search);
        }

        private static string[] Searches(MixpanelServer server) => server.Received.Where(e => e.Contains("\"event\":\"Search\"")).ToArray();
    }
}
