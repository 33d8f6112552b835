// Stand-in for the Mixpanel analytics service: it takes the messages the client posts to its track and engage
// endpoints ("data=" form bodies, base64 JSON), keeps each decoded, and answers "1" (taken).
using System;
using System.Text;

namespace Mixpanel
{
    public sealed class MixpanelServer : Analytics.LocalService
    {
        public MixpanelServer() : base("/", "1") { }

        protected override string Read(string body) =>
            Encoding.UTF8.GetString(Convert.FromBase64String(Uri.UnescapeDataString(body.Substring("data=".Length))));
    }
}
