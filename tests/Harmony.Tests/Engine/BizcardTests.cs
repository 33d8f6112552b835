using System;
using System.Collections.Generic;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.events;
using com.daltedor.sharepoint.sidebar.events.bizcard.follow;
using com.daltedor.sharepoint.sidebar.social.cache;
using com.daltedor.social;
using Xunit;

namespace Harmony.Tests.Engine
{
    // Business card actions (J26): Follow on a person's card goes through the social server cache's FollowManager to the
    // site's social.following service, and the card and feeds hear of it by a FollowEvent.
    public class BizcardTests
    {
        // The engine's parts run in the started engine (its extension registry and settings).
        public BizcardTests()
        {
            EmbeddedEngine.Start();
        }

        private sealed class Heard : java.lang.Object, IEventListener
        {
            internal readonly List<FollowEvent> Events = new List<FollowEvent>();
            public void handleEvent(Event e) => Events.Add((FollowEvent)e);
        }

        private static readonly FakeSharePointSite Sp = FakeSharePointSite.Instance;

        // The social site's follow manager as UserProfilesCache joins it, with a listener like the card's.
        private static FollowManager follows(Heard heard, out ContentSite site)
        {
            site = ContentSiteConnection.createSite("SharePoint", Sp.Site, new SimpleSiteCredentials("ann", "pw", "corp"), null, null);
            var manager = new FollowManager(site.getFollowManager());
            manager.addListener(heard);
            return manager;
        }

        [Fact]
        public void FollowingAPersonAsksTheSiteAndTellsTheCard()
        {
            var heard = new Heard();
            FollowManager manager = follows(heard, out ContentSite site);

            manager.follow(Constants.PROFILES_LIST_ID, "corp\\bob");

            Assert.True(site.getFollowManager().isFollowed(Constants.PROFILES_LIST_ID, "corp\\bob"));
            FollowEvent e = Assert.Single(heard.Events);
            Assert.Same(FollowEventType.ResourceFollowed, e.getType());
            Assert.Equal("corp\\bob", ((FollowData)e.getData()).getResourceId());
        }

        [Fact]
        public void AFollowTheSiteRefusesTellsNoOne()
        {
            var heard = new Heard();
            FollowManager manager = follows(heard, out ContentSite site);

            Assert.ThrowsAny<Exception>(() => manager.follow(Constants.FILES_LIST_ID, Sp.Site + "/Docs/gone.docx"));

            Assert.Empty(site.getFollowManager().getFollowedResources(Constants.FILES_LIST_ID, true));
            Assert.Empty(heard.Events);
        }
    }
}
