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

        private static string digest(FakeSharePointSite.Request r) =>
            r.Action == "GetUpdatedFormDigestInformation"
                ? FakeSharePointSite.Soap("GetUpdatedFormDigestInformation", "<GetUpdatedFormDigestInformationResult><DigestValue>0xD1</DigestValue><TimeoutSeconds>1800</TimeoutSeconds></GetUpdatedFormDigestInformationResult>")
                : null;

        // The social site's follow manager as UserProfilesCache joins it, with a listener like the card's.
        private static FollowManager follows(Heard heard)
        {
            Sp.Answer(r => null);
            ContentSite site = ContentSiteConnection.createSite("SharePoint", Sp.Site, new SimpleSiteCredentials("ann", "pw", "corp"), null, null);
            var manager = new FollowManager(site.getFollowManager());
            manager.addListener(heard);
            return manager;
        }

        [Fact]
        public void FollowingAPersonAsksTheSiteAndTellsTheCard()
        {
            var heard = new Heard();
            FollowManager manager = follows(heard);
            Sp.Answer(r => digest(r) ?? (r.Path.EndsWith("/_api/social.following/follow") ? "{\"d\":{\"Follow\":0}}" : null));

            manager.follow(Constants.PROFILES_LIST_ID, "corp\\bob");

            FakeSharePointSite.Request post = Array.Find(Sp.Taken(), r => r.Path == "/sites/a/_api/social.following/follow");
            Assert.Equal("POST", post.Method);
            Assert.Contains("\"ActorType\":0,\"AccountName\":\"corp\\\\bob\"", post.Body);
            FollowEvent e = Assert.Single(heard.Events);
            Assert.Same(FollowEventType.ResourceFollowed, e.getType());
            Assert.Equal("corp\\bob", ((FollowData)e.getData()).getResourceId());
        }

        [Fact]
        public void AFollowTheSiteRefusesTellsNoOne()
        {
            var heard = new Heard();
            FollowManager manager = follows(heard);
            Sp.Answer(r => digest(r));

            Assert.ThrowsAny<Exception>(() => manager.follow(Constants.FILES_LIST_ID, Sp.Site + "/Docs/a.docx"));

            Assert.Contains(Sp.Taken(), r => r.Path.EndsWith("/social.following/follow") && r.Body.Contains("\"ActorType\":1,\"ContentUri\":"));
            Assert.Empty(heard.Events);
        }
    }
}
