using System;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.extensions;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J17 site list: the add-in edits the engine's configured sites through a site-list session (the sites page of its
    // options): it opens a session on a copy of the list, reads and removes entries, and commits the copy, which the
    // configuration provider saves.
    public class SitesTests
    {
        private static readonly string Sep = IMessage.SeparatorStr;
        private readonly FakeSharePointSite _sp = FakeSharePointSite.Instance;

        public SitesTests()
        {
            EmbeddedEngine.Start();
        }

        private static string[] openSession()
        {
            return EmbeddedEngine.Send("CREATESITESSESSION").Split(Sep[0]);
        }

        // Empties the configured list through a session, the way the add-in's "Remove" and "OK" do.
        private static void removeAllSites()
        {
            string[] session = openSession();
            for (int i = int.Parse(session[1]) - 1; i >= 0; i--)
                EmbeddedEngine.Send("REMOVESITE", session[0], i.ToString());
            EmbeddedEngine.Post("UPDATESITESLIST", session[0]);
            EmbeddedEngine.Send("ENDSITESSESSION", session[0]);
        }

        private ISiteConfiguration site(string name, string path) =>
            SiteConfiguration.createSyncedSiteConfiguration(name, _sp.Root + path, false, ISiteConfiguration.ePreviewStatus.Unknown, false, null, false, true);

        [Fact]
        public void SiteRemovedInASession_IsGoneFromTheSavedListOnceTheSessionIsCommitted()
        {
            removeAllSites();
            IConfigurationProvider provider = ExtensionsHelper.getConfigurationProvider();
            Assert.True(provider.addSiteConfiguration(site("Team A", "sites/a")));

            string[] session = openSession();
            Assert.Equal("1", session[1]);
            Assert.Equal("Team A" + Sep + _sp.Root + "sites/a" + Sep + "false" + Sep + "false", EmbeddedEngine.Send("GETSITE", session[0], "0"));
            EmbeddedEngine.Send("REMOVESITE", session[0], "0");
            Assert.Equal(1, provider.getSiteConfigurations(1).size());
            Assert.Equal("", EmbeddedEngine.Post("UPDATESITESLIST", session[0]));
            EmbeddedEngine.Send("ENDSITESSESSION", session[0]);

            Assert.Equal(0, provider.getSiteConfigurations(1).size());
            Assert.Equal(0, new ConfigurationProvider().getSiteConfigurations(1).size());
            Assert.Equal("0", openSession()[1]);
        }

        // Outside the widget editions the sidebar holds one visible site: a second one is refused.
        [Fact]
        public void SecondSite_IsRefused()
        {
            removeAllSites();
            IConfigurationProvider provider = ExtensionsHelper.getConfigurationProvider();
            Assert.True(provider.addSiteConfiguration(site("Team A", "sites/a")));

            Assert.False(provider.addSiteConfiguration(site("Team B", "sites/b")));

            Assert.Equal("1", openSession()[1]);
            removeAllSites();
        }
    }
}
