using System;
using System.Collections.Generic;
using com.daltedor.sharepoint.sidebar.events;
using com.daltedor.sharepoint.sidebar.events.bizcard.follow;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.sidebar.social.cache;
using com.daltedor.social;
using Xunit;

namespace Harmony.Tests.Engine
{
    // Business card actions (J26): Follow on a person's card goes through the running engine's social server cache (the
    // sidebar's site is its social server) and its FollowManager to the site's social.following service, and the card
    // and feeds hear of it by a FollowEvent.
    public class BizcardTests : IDisposable
    {
        private static readonly FakeSharePointSite Sp = FakeSharePointSite.Instance;
        private readonly Heard _heard = new Heard();
        private readonly FollowManager _follows;

        public BizcardTests()
        {
            EmbeddedEngine.Start();
            ExtensionsHelper.getConfigurationProvider().addSiteConfiguration(Sp.Config());
            SitesTests.settle();
            _follows = UserProfileHelper.getSocialServerCache().getFollowManager();
            _follows.addListener(_heard);
        }

        public void Dispose()
        {
            _follows.removeListener(_heard);
            if (_follows.isFollowed(Constants.PROFILES_LIST_ID, "corp\\bob")) _follows.unfollow(Constants.PROFILES_LIST_ID, "corp\\bob");
            SitesTests.removeAllSites();
        }

        private sealed class Heard : java.lang.Object, IEventListener
        {
            internal readonly List<FollowEvent> Events = new List<FollowEvent>();
            public void handleEvent(Event e) => Events.Add((FollowEvent)e);
        }

        [Fact]
        public void FollowingAPersonAsksTheSiteAndTellsTheCard()
        {
            _follows.follow(Constants.PROFILES_LIST_ID, "corp\\bob");

            Assert.True(_follows.isFollowed(Constants.PROFILES_LIST_ID, "corp\\bob"));
            FollowEvent e = Assert.Single(_heard.Events);
            Assert.Same(FollowEventType.ResourceFollowed, e.getType());
            Assert.Equal("corp\\bob", ((FollowData)e.getData()).getResourceId());
        }

        [Fact]
        public void AFollowTheSiteRefusesTellsNoOne()
        {
            Assert.ThrowsAny<Exception>(() => _follows.follow(Constants.FILES_LIST_ID, Sp.Site + "/Docs/gone.docx"));

            Assert.Empty(_heard.Events);
        }
    }
}
