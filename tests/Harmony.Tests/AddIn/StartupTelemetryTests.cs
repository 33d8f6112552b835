using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using com.daltedor.usagelogs;
using Daltedor.Harmony;
using Mixpanel;
using Xunit;

namespace Harmony.Tests.AddIn
{
    /// <summary>
    /// A10 start-up telemetry: at the add-in's start (see Outlook) Init's handlers opened the analytics gate for the
    /// user's address, analytics being on; what it then posts (event names and the identity) is seen by a local
    /// server the analytics client's address setting points at; after exit it keeps events back. The user has a
    /// licence (see EmbeddedEngine), so the chat service got no trial contact (no network).
    /// </summary>
    public class StartupTelemetryTests
    {
        [Fact]
        public void AtStartUp_TheGateOpenedForTheUsersAddress_HandsEventsOnUnderIt_AndKeepsThemBackAfterExit()
        {
            Outlook.Start();
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/";
            port.Stop();
            string address = MixpanelClient.ServerUrl;
            var events = new List<string>();
            using (var server = new HttpListener())
            {
                server.Prefixes.Add(url);
                server.Start();
                MixpanelClient.ServerUrl = url;
                try
                {
                    server.BeginGetContext(Received, Tuple.Create(server, events));
                    MixpanelGate.Track(new Search());
                    for (int i = 0; i < 100 && !Searches(events).Any(); i++)
                        System.Threading.Thread.Sleep(50);
                    Outlook.AddIn.FireEvent(new OnHarmonyExit(true));
                    MixpanelGate.Track(new Search());
                    System.Threading.Thread.Sleep(200);
                }
                finally
                {
                    MixpanelClient.ServerUrl = address;
                }
            }

            Assert.Contains("\"distinct_id\":\"dana@contoso.example\"", Assert.Single(Searches(events)));
        }

        private static List<string> Searches(List<string> events)
        {
            lock (events) return events.FindAll(e => e.Contains("\"event\":\"Search\""));
        }

        /// <summary>Each post the analytics client makes: its message, decoded from the "data=" form body.</summary>
        private static void Received(IAsyncResult result)
        {
            var (server, events) = (Tuple<HttpListener, List<string>>)result.AsyncState;
            HttpListenerContext context;
            try { context = server.EndGetContext(result); } catch (Exception) { return; }
            server.BeginGetContext(Received, result.AsyncState);
            using (var body = new System.IO.StreamReader(context.Request.InputStream))
            {
                string form = body.ReadToEnd();
                lock (events) events.Add(Encoding.UTF8.GetString(Convert.FromBase64String(form.Substring("data=".Length))));
            }
            byte[] reply = Encoding.ASCII.GetBytes("1");
            context.Response.OutputStream.Write(reply, 0, reply.Length);
            context.Response.Close();
        }
    }
}
