using System;
using System.Collections.Concurrent;
using System.Linq;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.adapters;
using com.daltedor.sharepoint.sidebar.events;
using com.daltedor.sharepoint.sidebar.externaltabs.views;
using com.daltedor.sharepoint.social.profile.sidebar.activities;
using com.daltedor.sharepoint.social.profile.sidebar.activities.events;
using Xunit;

namespace Harmony.Tests.Engine
{
    // The people tab's Updates feed (J25/J26): in the sidebar of Outlook's main window the user opens the people tab's
    // Updates view and refreshes it; the feed the people tab installed when the sidebar started (its activity manager,
    // the site being the social server) reads the site's activity feed and hands the view the activities.
    public class SocialActivitiesTests : IDisposable
    {
        private static readonly FakeSharePointSite Sp = FakeSharePointSite.Instance;
        private readonly ActivityManager _feed;
        private readonly Heard _heard = new Heard();
        private com.daltedor.sharepoint.sidebar.tabs.ISidebarTab _shownTab;

        public SocialActivitiesTests()
        {
            EmbeddedEngine.Start();
            BrowsedSite.Open("/Docs", true);
            SitesTests.settle();
            _feed = (ActivityManager)IServiceRegistry.instance.getGlobalService(ikvm.@internal.ClassLiteral<ActivityManager>.Value, true);
            _feed.addListener(_heard);
            SidebarPart.OnUiThread(() => _shownTab = EmbeddedEngine.View().getSelectedTab());
        }

        public void Dispose()
        {
            _feed.removeListener(_heard);
            if (_shownTab != null) SidebarPart.OnUiThread(() => EmbeddedEngine.View().selectTab(_shownTab));
            SitesTests.removeAllSites();
        }

        private sealed class Heard : java.lang.Object, IEventListener
        {
            internal readonly BlockingCollection<ActivityEvent> Events = new BlockingCollection<ActivityEvent>();
            public void handleEvent(Event e) => Events.Add((ActivityEvent)e);
        }

        // The user's refresh of the Updates view (the navigation panel's button, at the library the user opened first) and
        // the feed's answer to it, which reloads the view's list.
        private IUserActivity[] refreshUpdates()
        {
            SidebarPart.OnUiThread(() =>
            {
                PeopleTabTests.ShowView("Updates", out IView updates);
                PeopleTabTests.Refresh();
            });
            while (true)
            {
                Assert.True(_heard.Events.TryTake(out ActivityEvent e, 30000));
                if ("true".Equals(e.getActivityData().getFeedGetParams().props.getProperty("com.daltedor.sharepoint.social.UserRefresh")))
                {
                    Assert.Same(ActivityEventType.RELOAD, e.getType());
                    return (IUserActivity[])e.getActivityData().getActivities().toArray(new IUserActivity[0]);
                }
            }
        }

        private static int annAddedCy(IUserActivity[] activities) =>
            activities.Count(a => a.getUserInfo().getDisplayName() == "Ann Lee" && a.ToString().Contains("Cy Dee"));

        // Ann adds Cy as a colleague elsewhere (another client of the site): the feed shows that activity once more.
        [Fact]
        public void TheUpdatesViewShowsTheSitesActivities()
        {
            int before = annAddedCy(refreshUpdates());
            UserProfileManager elsewhere = ContentSiteConnection.createSite("SharePoint", Sp.Site, new SimpleSiteCredentials("ann", "pw", "corp"), null, null).getUserProfileManager();
            UserProperties cy = elsewhere.addColleague("corp\\cy", "Team", 0, true);
            try
            {
                Assert.Equal(before + 1, annAddedCy(refreshUpdates()));
            }
            finally
            {
                elsewhere.removeColleague(cy);
            }
        }
    }
}
