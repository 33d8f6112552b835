using System;
using System.Linq;
using System.Threading;
using Harmony.Tests.Engine;
using Xunit;

namespace Harmony.Tests.Services
{
    /// <summary>
    /// SharePoint's throttling as the content library's connection meets it: the user opens a folder in the sidebar of
    /// Outlook's main window while the server refuses the first web-service call with 429 Too Many Requests; the call is
    /// made once more after the wait, and the folder opens.
    /// </summary>
    public class SharePointConnectionTests : IDisposable
    {
        public SharePointConnectionTests() => EmbeddedEngine.Start();

        public void Dispose()
        {
            FakeSharePointSite.Instance.Answer(r => null);
            SitesTests.removeAllSites();
        }

        [Fact]
        public void AThrottledCallIsMadeOnceMoreAfterTheWait()
        {
            SitesTests.addSite();
            SitesTests.goHome();
            FakeSharePointSite.Request refused = null;
            FakeSharePointSite.Instance.AnswerWith(r => r.Action != null && Interlocked.CompareExchange(ref refused, r, null) == null
                ? new SharePoint.Server.Reply("Too many requests", 429) : null);

            Assert.Equal(FakeSharePointSite.Instance.Site + "/Docs/Plans", BrowsedSite.Open("/Docs/Plans", true)?.getFullUrl());
            Assert.Contains(FakeSharePointSite.Instance.Taken(), r => r != refused && r.Action == refused.Action && r.Body == refused.Body);
        }
    }
}
