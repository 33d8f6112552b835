using System.Linq;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.services.microsoftgraph;
using com.daltedor.social;
using com.daltedor.utils;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J12 Teams: posting a mail's card to a channel of one of the user's teams, as PostCardToChannel does, through
    // the Microsoft 365 site's groups manager and the Microsoft Graph calls it makes. The tenant (its site, its Graph
    // service and its sign-in service) is FakeSharePointSite by the name localhost, set before the engine starts the way
    // an administrator points the program at another cloud (Office365GraphInfo ClientId/GraphAPIUrl/LoginUrl, see
    // EmbeddedEngine); the user signs in with a name and password as MicrosoftGraphServicesHelper does for a site
    // configured with them.
    public class TeamsTests
    {
        private readonly FakeSharePointSite _sp = FakeSharePointSite.Instance;

        public TeamsTests()
        {
            EmbeddedEngine.Start();
        }

        [Fact]
        public void AMailsCardPostedToAChannelOfTheUsersTeamGoesToThatChannelWithTheUsersToken()
        {
            string tenant = _sp.LocalhostRoot;
            string site = tenant + "/sites/a";
            _sp.Answer(r => null);
            Assert.True(MicrosoftGraphAuthentication.refreshAuthenticationWithCredentials(site, "ann@corp.test", "pw", true));

            // The tenant's site as the sidebar opens a site of its configuration.
            ISiteConfiguration config = SiteConfiguration.createSyncedSiteConfiguration("Sales", site, false, ISiteConfiguration.ePreviewStatus.Default, false, null, false, true);
            var groups = (IOffice365GroupsManager)SiteHelper.createViewItemFromUrl(config, site).getSite().getManager("IOffice365GroupsManager");
            IOffice365Group team = Assert.Single(groups.getGroups(false));
            IOffice365TeamChannel channel = Assert.Single(team.getTeamChannels(false, true));
            // A channel member mentioned as the channel's mentions list makes it (a user, principal type 1).
            var mentioned = new ISharingAssignment[] { new SharingAssignment("U7", 3, 1, 1, "Ann Lee", null) };
            var mail = new EmailDetails("Q3 plan", "", "Bob Ray", "", "See the plan", false, mentioned, null);
            bool posted = channel.sendAdaptiveCard("<at id=\"0\">Ann Lee</at> please read", mail, new string[0][]);

            Assert.True(posted);
            Assert.Equal("Sales", team.getDisplayName());
            FakeSharePointSite.Request post = Assert.Single(_sp.Taken(), r => r.Path.EndsWith("/messages"));
            Assert.Equal("/beta/teams/T1/channels/C1/messages", post.Path);
            // The server took the post as from the user the sign-in service granted the token to.
            Assert.StartsWith("Bearer ", post.Authorization);
            Assert.Equal("ann@corp.test", (string)_sp.Data().Element("team").Element("channel").Elements("message").Last().Attribute("from"));
            var body = ExtJson.readJson(post.Body);
            Assert.Equal("<at id=\"0\">Ann Lee</at> please read<br/><attachment id=\"74d20c7f34aa4a7fb74e2b30004247c5\"></attachment>",
                ExtJson.getString(body, "body.content"));
            var card = (System.Collections.Generic.IDictionary<string, object>)ExtJson.getArray(body, "attachments")[0];
            Assert.Equal("application/vnd.microsoft.card.adaptive", ExtJson.getString(card, "contentType"));
            Assert.Contains("\"text\":\"Q3 plan\"", ExtJson.getString(card, "content"));
            Assert.Contains("\"text\":\"Sent by Bob Ray, at \"", ExtJson.getString(card, "content"));
            Assert.Contains("mentions: [{\"id\":0,\"mentionText\":\"Ann Lee\",\"mentioned\":{\"user\":{\"id\":\"U7\"", post.Body);
        }
    }
}
