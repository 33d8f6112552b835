using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using com.daltedor.contentlibrary;
using com.daltedor.obvaro.data;
using com.daltedor.sharepoint.sidebar.adapters;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.externaltabs.views;
using com.daltedor.sharepoint.social.profile.sidebar.activities;
using com.daltedor.sharepoint.social.profile.sidebar.activities.events;
using com.daltedor.sharepoint.sidebar.events;
using com.daltedor.sharepoint.sidebar.providers.mail;
using com.daltedor.sharepoint.sidebar.providers.updates;
using com.daltedor.sharepoint.sidebar.social;
using ikvm.@internal;
using Xunit;
using Outlook = Harmony.Tests.AddIn.Outlook;
using MailItem = Microsoft.Office.Interop.Outlook.MailItem;
using OlItemType = Microsoft.Office.Interop.Outlook.OlItemType;

namespace Harmony.Tests.Engine
{
    // The services the engine installs when it starts (the recent contacts kept from sent mails, the activity feeds), each
    // reached the way its callers fetch it. (The kept term sets: PropertiesTests' managed metadata test.)
    public class SidebarStoresTests
    {
        public SidebarStoresTests()
        {
            EmbeddedEngine.Start();
        }

        private sealed class Heard : java.lang.Object, IEventListener
        {
            internal readonly BlockingCollection<Event> Events = new BlockingCollection<Event>();
            public void handleEvent(Event e) => Events.Add(e);
        }

        // A mail the user sends from Outlook: the add-in's mail bridge (on Outlook's ItemSend) resolves its recipient and
        // hands the contact to the engine, which keeps it; when the user then finds Cy with the people tab's search (its
        // view selected by the program, see BizcardTests), the search adds what the mails tell of the people found
        // (MailProvider's search query), and Cy's card has the mail sent to Cy as Cy's last activity. (The people tab's Recent view, whose query lists such contacts, is never
        // shown: this branding gives SocialTabContentsEnabled no value.)
        [Fact]
        public void TheRecipientOfAMailSentFromOutlookIsFoundAsSentToInThePeopleSearch()
        {
            SitesTests.addSite();
            com.daltedor.sharepoint.sidebar.tabs.ISidebarTab shownTab = null;
            IView shownView = null;
            SidebarPart.OnUiThread(() => shownTab = EmbeddedEngine.View().getSelectedTab());
            var mail = (MailItem)Outlook.Application.CreateItem(OlItemType.olMailItem);
            try
            {
                mail.To = "cy@corp.test";
                mail.Subject = "Prices";
                Outlook.Run(() => mail.Send());

                // (searched again until the contact has reached the engine)
                bool sentTo = false;
                for (int i = 0; i < 20 && !sentTo; i++)
                {
                    var search = BizcardTests.SearchCy(out IView was);
                    shownView = shownView ?? was;
                    for (int j = 0; j < 30 && !sentTo; j++, System.Threading.Thread.Sleep(100))
                        SidebarPart.OnUiThread(() => sentTo = PeopleTabTests.Cards(search.getControl()).Any(c => !c.isDisposed() && c.getUserInfo().getDisplayName() == "Cy Dee"
                            && c.getUserInfo().getProfile2()?.getLastActivity()?.getActivityType() == ActivityType.To));
                }
                Assert.True(sentTo);
            }
            finally
            {
                Outlook.Run(() => { mail.Delete(); mail.Delete(); });
                if (shownView != null) SidebarPart.OnUiThread(() => ((ViewsTab)EmbeddedEngine.View().getPeopleTab()).setSelectedView(shownView));
                if (shownTab != null) SidebarPart.OnUiThread(() => EmbeddedEngine.View().selectTab(shownTab));
                SitesTests.removeAllSites();
            }
        }

        // Bob's colleague addition in the site's activity feed, as the server words it.
        private static string bobAdded(DateTime added, string account, string name) =>
            "<entry><id>" + added.Ticks + "</id><updated>" + added.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'") + "</updated><ActivityType>ColleagueAddition</ActivityType>" +
            "<author><name>Bob Ray</name><AccountName>corp\\bob</AccountName><email>bob@corp.test</email></author><Link><Title>" + name + "</Title><Uri>" +
            FakeSharePointSite.Instance.Site + "/Person.aspx?accountname=" + account + "</Uri></Link></entry>";

        // The user at the site's library Documents (the site added: the people tab's social server) and the feed's events
        // heard from then on.
        private static Heard listenToTheFeed(FakeSharePointSite sp, out ActivityManager feed)
        {
            BrowsedSite.Open("/Docs", true);
            SitesTests.settle();
            feed = (ActivityManager)IServiceRegistry.instance.getGlobalService(ClassLiteral<ActivityManager>.Value, true);
            var heard = new Heard();
            feed.addListener(heard);
            return heard;
        }

        // The user's refresh of the people tab's Updates view (the navigation panel's button), and the activities the feed then hands the view.
        // Pressed once, as the user would: with the button enabled (a disabled one takes no press) and the view done loading.
        private static IUserActivity[] refreshUpdates(BlockingCollection<Event> heard)
        {
            IView updates = null;
            SidebarPart.OnUiThread(() => PeopleTabTests.ShowPeople(EmbeddedEngine.View(), out updates)); // (the window's tab, in its Updates mode)
            Assert.Equal("Updates", updates?.getId());
            bool ready = false;
            for (int i = 0; i < 600 && !ready; i++, System.Threading.Thread.Sleep(100))
                SidebarPart.OnUiThread(() => ready = updates.isActive() && !updates.isBusy() && PeopleTabTests.Refresh(EmbeddedEngine.View()));
            Assert.True(ready, "The Updates view's refresh could not be pressed.");
            while (true)
            {
                Assert.True(heard.TryTake(out Event taken, 120000), "The Updates view's refresh brought no activities.");
                var e = (ActivityEvent)taken;
                if ("true".Equals(e.getActivityData().getFeedGetParams().props.getProperty(UserProfileHelper.UserRefreshKey)))
                {
                    Assert.Same(ActivityEventType.RELOAD, e.getType());
                    return (IUserActivity[])e.getActivityData().getActivities().toArray(new IUserActivity[0]);
                }
            }
        }

        // The people tab's Updates feed (J25/J26): the user's refresh of the Updates view shows the site's activity feed,
        // and keeps its activities (NewsFeedActivitySource), so they still show while the server's feed fails, but the
        // next refresh drops those older than the persistence period (30 days).
        [Fact]
        public void TheUpdatesFeedKeepsItsActivitiesForThePersistencePeriod()
        {
            var sp = FakeSharePointSite.Instance;
            Heard heard = listenToTheFeed(sp, out ActivityManager feed);
            com.daltedor.sharepoint.sidebar.tabs.ISidebarTab shown = null;
            SidebarPart.OnUiThread(() => shown = EmbeddedEngine.View().getSelectedTab());
            Func<IUserActivity[], string, int> byBob = (all, name) => all.Count(a => a.getUserInfo().getDisplayName() == "Bob Ray" && a.ToString().Contains(name));
            try
            {
                // (built once: the server's entries keep their ids from one request to the next)
                string activities = "<feed xmlns=\"http://www.w3.org/2005/Atom\"><title>Activities</title>" +
                    bobAdded(DateTime.UtcNow.AddDays(-1), "corp\\ann", "Ann Lee") + bobAdded(DateTime.UtcNow.AddDays(-40), "corp\\cy", "Cy Dee") + "</feed>";
                sp.Answer(r => r.Path.Contains("/activityfeed.aspx") ? activities : null);
                Assert.Equal(1, byBob(refreshUpdates(heard.Events), "Cy Dee"));
                sp.Answer(r => r.Path.Contains("/activityfeed.aspx") ? "Service Unavailable" : null);

                IUserActivity[] kept = refreshUpdates(heard.Events);
                Assert.Equal(1, byBob(kept, "Ann Lee"));
                Assert.Equal(0, byBob(kept, "Cy Dee"));
            }
            finally
            {
                sp.Answer(r => null);
                feed.removeListener(heard);
                if (shown != null) SidebarPart.OnUiThread(() => EmbeddedEngine.View().selectTab(shown));
                SitesTests.removeAllSites();
            }
        }

        // A library the user follows (added to the favourites as the sidebar suggests it, in the Add to Favorites dialog,
        // Follow checked): the Updates view's refresh reads the library's changes since the last refresh and keeps them as
        // the documents' activities (WSDocumentsActivitySource), which the feed hands the view: the documents created or
        // edited there, by whom.
        [Fact]
        public void TheUpdatesViewListsTheChangesOfAFollowedLibrary()
        {
            var sp = FakeSharePointSite.Instance;
            Heard heard = listenToTheFeed(sp, out ActivityManager feed);
            var favorites = ExtensionsHelper.getConfigurationProvider().getFavoriteList();
            IFavorite library = null;
            com.daltedor.sharepoint.sidebar.tabs.ISidebarTab shown = null;
            SidebarPart.OnUiThread(() => shown = EmbeddedEngine.View().getSelectedTab());
            try
            {
                library = AddToFavorites.FromTheSuggestion("/Docs");
                SitesTests.settle();
                IUserActivity[] all = refreshUpdates(heard.Events);

                Assert.Contains(all, a => a.getUserInfo().getDisplayName() == "Bob Ray" && a.ToString().Contains("budget.xlsx"));
            }
            finally
            {
                // (on the sidebar's thread once its jobs are done, as the sidebar removes one: the engine writes the
                // favourite's keys there meanwhile)
                SitesTests.settle();
                if (library != null) SidebarPart.OnUiThread(() => favorites.removeFavorite(library));
                feed.removeListener(heard);
                if (shown != null) SidebarPart.OnUiThread(() => EmbeddedEngine.View().selectTab(shown));
                SitesTests.removeAllSites();
            }
        }
    }
}
