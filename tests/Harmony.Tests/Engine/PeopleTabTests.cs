using System;
using System.Collections.Generic;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.events;
using com.daltedor.sharepoint.sidebar.social.cache;
using Xunit;

namespace Harmony.Tests.Engine
{
    // The people tab's Colleagues view (J25) lists what the social server cache's ColleaguesManager reads from the
    // social site's user profile service for the signed-in user.
    public class PeopleTabTests
    {
        private static readonly FakeSharePointSite Sp = FakeSharePointSite.Instance;

        private sealed class Heard : java.lang.Object, IEventListener
        {
            internal readonly List<object> Types = new List<object>();
            public void handleEvent(Event e) => Types.Add(e.getType());
        }

        // The social site's colleagues of the signed-in user (Ann), as the people tab's cache reads them.
        private static ColleaguesManager colleaguesOfAnn()
        {
            EmbeddedEngine.Start();
            ContentSite site = ContentSiteConnection.createSite("SharePoint", Sp.Site, new SimpleSiteCredentials("ann", "pw", "corp"), null, null);
            return new UserProfilesCache(site).getColleaguesManager();
        }

        [Fact]
        public void TheColleaguesViewListsTheUsersColleagues()
        {
            ColleaguesManager manager = colleaguesOfAnn();

            UserProperties bob = Assert.Single(manager.getColleagues(false), c => PredefinedUserProperties.getAccountName(c) == "corp\\bob");

            Assert.Equal("Bob Ray", PredefinedUserProperties.getDisplayName(bob));
            Assert.Equal("bob@corp.test", PredefinedUserProperties.getEMail(bob));
            Assert.True(manager.isColleague("CORP\\BOB"));
        }

        // Cy added as a colleague elsewhere (another session's business card) reaches this view with its next refresh.
        [Fact]
        public void ARefreshTellsTheViewOnlyWhenTheListChanged()
        {
            ColleaguesManager manager = colleaguesOfAnn();
            int count = manager.getColleagues(false).Length;
            var heard = new Heard();
            manager.addListener(heard);

            manager.getColleagues(true);
            Assert.Empty(heard.Types);

            UserProfileManager elsewhere = ContentSiteConnection.createSite("SharePoint", Sp.Site, new SimpleSiteCredentials("ann", "pw", "corp"), null, null).getUserProfileManager();
            UserProperties cy = elsewhere.addColleague("corp\\cy", "Team", 0, true);
            try
            {
                Assert.Equal(count + 1, manager.getColleagues(true).Length);
                Assert.Single(heard.Types);
            }
            finally
            {
                elsewhere.removeColleague(cy);
            }
        }
    }
}
