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
        private const string Ups = "http://microsoft.com/webservices/SharePointPortalServer/UserProfileService";
        private static readonly FakeSharePointSite Sp = FakeSharePointSite.Instance;

        private static string ups(string method, string result) =>
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" " +
            "xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><soap:Body><" + method + "Response xmlns=\"" + Ups + "\"><" + method + "Result>" + result + "</" + method + "Result></" + method +
            "Response></soap:Body></soap:Envelope>";

        private static string property(string name, string value) =>
            "<PropertyData><IsValueChanged>false</IsValueChanged><Name>" + name + "</Name><Values><ValueData><Value xsi:type=\"xsd:string\">" + value + "</Value></ValueData></Values></PropertyData>";

        private static string colleague(int id, string account, string name) =>
            "<ContactData><AccountName>" + account + "</AccountName><Privacy>Public</Privacy><Name>" + name + "</Name><IsInWorkGroup>true</IsInWorkGroup><Group>Team</Group>" +
            "<Email>" + name.Split(' ')[0].ToLower() + "@corp.test</Email><UserProfileID>00000000-0000-0000-0000-00000000000" + id + "</UserProfileID></ContactData>";

        private sealed class Heard : java.lang.Object, IEventListener
        {
            internal readonly List<object> Types = new List<object>();
            public void handleEvent(Event e) => Types.Add(e.getType());
        }

        // The social site's people services, answering for ann with the given colleagues.
        private static ColleaguesManager colleaguesOfAnn(Func<string> colleagues)
        {
            EmbeddedEngine.Start();
            Sp.Answer(r =>
                r.Action == Ups + "/GetUserProfileByName" ? ups("GetUserProfileByName", property("AccountName", "corp\\ann") + property("SPAccountName", "corp\\ann")) :
                r.Action == Ups + "/GetUserColleagues" ? ups("GetUserColleagues", colleagues()) : null);
            ContentSite site = ContentSiteConnection.createSite("SharePoint", Sp.Site, new SimpleSiteCredentials("ann", "pw", "corp"), null, null);
            return new UserProfilesCache(site).getColleaguesManager();
        }

        [Fact]
        public void TheColleaguesViewListsTheUsersColleagues()
        {
            ColleaguesManager manager = colleaguesOfAnn(() => colleague(1, "corp\\bob", "Bob Ray"));

            UserProperties bob = Assert.Single(manager.getColleagues(false));

            Assert.Equal("corp\\bob", PredefinedUserProperties.getAccountName(bob));
            Assert.Equal("Bob Ray", PredefinedUserProperties.getDisplayName(bob));
            Assert.Equal("bob@corp.test", PredefinedUserProperties.getEMail(bob));
            Assert.True(manager.isColleague("CORP\\BOB"));
        }

        [Fact]
        public void ARefreshTellsTheViewOnlyWhenTheListChanged()
        {
            string list = colleague(1, "corp\\bob", "Bob Ray");
            ColleaguesManager manager = colleaguesOfAnn(() => list);
            manager.getColleagues(false);
            var heard = new Heard();
            manager.addListener(heard);

            manager.getColleagues(true);
            Assert.Empty(heard.Types);

            list += colleague(2, "corp\\cy", "Cy Dee");
            Assert.Equal(2, manager.getColleagues(true).Length);
            Assert.Single(heard.Types);
        }
    }
}
