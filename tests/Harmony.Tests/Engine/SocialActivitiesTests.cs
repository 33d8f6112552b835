using System.Collections.Concurrent;
using com.daltedor.sharepoint.sidebar.events;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.social.profile.sidebar.activities;
using com.daltedor.sharepoint.social.profile.sidebar.activities.events;
using com.daltedor.sharepoint.social.profile.sidebar.activities.sources;
using Obvaro.SDK;
using Obvaro.SDK.Social.Internal;
using Xunit;

namespace Harmony.Tests.Engine
{
    // The people tab's activity feed (J25/J26): the ActivityManager asks its sources and hands the views one event per
    // query, typed as an update (merged into the list), or as an error when no source could answer.
    public class SocialActivitiesTests
    {
        // The engine's parts run in the started engine (its extension registry and settings).
        public SocialActivitiesTests()
        {
            EmbeddedEngine.Start();
        }

        private class Source : java.lang.Object, IActivitySource
        {
            private readonly string _key;
            private readonly IUserActivity[] _items;

            internal Source(string key, params IUserActivity[] items)
            {
                _key = key;
                _items = items;
            }

            public string getSourceKey() => _key;
            public void ensureInitailized() { }
            public ActivitySourceResult getActivities(FeedGetParams fgp) => _items == null ? throw new System.InvalidOperationException("server down") : new ActivitySourceResult(_items);
            public bool isUpdated(RefreshType rt) => false;
            public java.util.List getSupportedActivityTypes() => null;
            public Boolean3 isActivityTypeInFilter(IFeedItemView ifiv, IWrappedMap iwm) => Boolean3.None;
            public bool hasNextPageInFeed(FeedGetParams fgp) => false;
            public object getMaxNextPageDescriptor(object obj1, object obj2) => null;
        }

        private class Manager : ActivityManager
        {
            internal readonly BlockingCollection<ActivityEvent> Events = new BlockingCollection<ActivityEvent>();

            internal Manager(params IActivitySource[] sources)
            {
                foreach (IActivitySource source in sources)
                {
                    addSource(source);
                }
                addListener(new Listener(this));
            }

            internal ActivityEvent fetch()
            {
                fetchActivities(new FeedGetParams(new RefreshType.NewUpdates()));
                Assert.True(Events.TryTake(out ActivityEvent e, 10000));
                return e;
            }

            private class Listener : java.lang.Object, IEventListener
            {
                private readonly Manager _manager;
                internal Listener(Manager manager) { _manager = manager; }
                public void handleEvent(Event e) => _manager.Events.Add((ActivityEvent)e);
            }
        }

        private static IUserActivity activity(long id, string sourceKey)
        {
            UserSelectionInfo user = new UserSelectionInfo("ann@corp.com", null, "CORP\\ann", "Ann", null);
            return new UserActivity(id, sourceKey, user, "DocumentUpdates", new IActivityParam[0], new java.util.Date(), "updated", null);
        }

        [Fact]
        public void TheSourcesItemsReachTheViewsAsOneUpdate()
        {
            Manager manager = new Manager(new Source("Feed", activity(1, "Feed")), new Source("Documents", activity(2, "Documents")));

            ActivityEvent e = manager.fetch();

            Assert.Same(ActivityEventType.UPDATE, e.getType());
            Assert.Equal(2, e.getActivityData().getActivities().size());
            Assert.True(e.getActivityData().getSourceKeys().contains("Documents"));
        }

        [Fact]
        public void NoSourceAnsweringEndsTheQueryWithAnErrorAndItemsOfUnknownSourcesAreDropped()
        {
            Assert.Same(ActivityEventType.ERROR, new Manager(new Source("Feed", null)).fetch().getType());

            ActivityEvent e = new Manager(new Source("Feed", activity(1, "Feed"), activity(2, "Removed"))).fetch();
            Assert.Equal(1, e.getActivityData().getActivities().size());
        }
    }
}
