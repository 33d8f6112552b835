using System;
using System.Collections.Generic;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.events;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.sidebar.social.cache;
using Xunit;

namespace Harmony.Tests.Engine
{
    // The people tab's Colleagues view (J25) lists what the running engine's social server cache (the sidebar's site is
    // its social server) reads through its ColleaguesManager from the site's user profile service for the signed-in user.
    public class PeopleTabTests : IDisposable
    {
        private static readonly FakeSharePointSite Sp = FakeSharePointSite.Instance;
        private readonly ColleaguesManager _colleagues;

        public PeopleTabTests()
        {
            EmbeddedEngine.Start();
            ExtensionsHelper.getConfigurationProvider().addSiteConfiguration(Sp.Config());
            SitesTests.settle();
            _colleagues = UserProfileHelper.getSocialServerCache().getColleaguesManager();
        }

        public void Dispose() => SitesTests.removeAllSites();

        private sealed class Heard : java.lang.Object, IEventListener
        {
            internal readonly List<object> Types = new List<object>();
            public void handleEvent(Event e) => Types.Add(e.getType());
        }

        [Fact]
        public void TheColleaguesViewListsTheUsersColleagues()
        {
            UserProperties bob = Assert.Single(_colleagues.getColleagues(false), c => PredefinedUserProperties.getAccountName(c) == "corp\\bob");

            Assert.Equal("Bob Ray", PredefinedUserProperties.getDisplayName(bob));
            Assert.Equal("bob@corp.test", PredefinedUserProperties.getEMail(bob));
            Assert.True(_colleagues.isColleague("CORP\\BOB"));
        }

        // Cy added as a colleague elsewhere (another client of the site) reaches this view with its next refresh.
        [Fact]
        public void ARefreshTellsTheViewOnlyWhenTheListChanged()
        {
            int count = _colleagues.getColleagues(true).Length;
            var heard = new Heard();
            _colleagues.addListener(heard);
            try
            {
                _colleagues.getColleagues(true);
                Assert.Empty(heard.Types);

                UserProfileManager elsewhere = ContentSiteConnection.createSite("SharePoint", Sp.Site, new SimpleSiteCredentials("ann", "pw", "corp"), null, null).getUserProfileManager();
                UserProperties cy = elsewhere.addColleague("corp\\cy", "Team", 0, true);
                try
                {
                    Assert.Equal(count + 1, _colleagues.getColleagues(true).Length);
                    Assert.Single(heard.Types);
                }
                finally
                {
                    elsewhere.removeColleague(cy);
                }
            }
            finally
            {
                _colleagues.removeListener(heard);
            }
        }
    }
}
