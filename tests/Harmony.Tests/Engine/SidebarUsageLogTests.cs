using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Harmony.Tests.Engine
{
    // The usage log (J30): with usage logs provisioned, the engine's start sets up its usage log, and a user's action
    // (adding a site) is written as a CSV row under the header, in the workspace's usage-log folder.
    public class SidebarUsageLogTests : IDisposable
    {
        public SidebarUsageLogTests()
        {
            EmbeddedEngine.Start();
            SitesTests.removeAllSites();
        }

        public void Dispose() => SitesTests.removeAllSites();

        private const string Header = "Date,Operation,Windows User,SharePoint User,Location,Document or SrchTerm";

        [Fact]
        public void AddingASiteIsWrittenAsACsvRowUnderTheHeader()
        {
            SitesTests.addSite();

            string text = File.ReadAllText(Directory.GetFiles(Path.Combine(EmbeddedEngine.Root, "workspace", "Daltedor Usage Logs"), "UsageLog_*.0.csv").Single());
            Assert.Equal(0, text.LastIndexOf(Header));
            Assert.Matches(DateTime.Now.ToString("yyyy-MM-dd") + ",Add new site,[^,\n]+,[^,\n]+," + FakeSharePointSite.Instance.Site + "$", text);
        }
    }
}
