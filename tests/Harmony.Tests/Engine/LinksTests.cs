using com.daltedor.configurations;
using Daltedor.Harmony.SpinMoudle;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J10 links in mail: before sending, the add-in asks the engine whether to share the links of the mail
    // (MSGWrapper.ShouldAutoShareLinks); only links into a site the sidebar knows are shared, and only while the
    // ad hoc sharing policy is on. The site is the sidebar's social server too, which by default makes every link
    // known; here the administrator has turned that off (AllowDefaultToSocialServer).
    public class LinksTests
    {
        public LinksTests()
        {
            EmbeddedEngine.Start();
        }

        [Fact]
        public void OnlyLinksIntoAConfiguredSiteAreSharedAndOnlyWhileSharingIsOn()
        {
            string sharing = EmailConfiguration2.AdHocShareAction.getSettingsValue();
            SitesTests.addSite();
            string siteLink = FakeSharePointSite.Instance.Site + "/Docs/a.docx";
            AdHocShareEnum.Auto.ToSettings();
            NavigationConfiguration.AllowDefaultToSocialServer.setOverride("false");
            try
            {
                Assert.False(MSGWrapper.ShouldAutoShareLinks(new[] { "http://elsewhere.test/a.docx" }));
                Assert.True(MSGWrapper.ShouldAutoShareLinks(new[] { "http://elsewhere.test/a.docx", siteLink }));

                AdHocShareEnum.No.ToSettings();
                Assert.False(MSGWrapper.ShouldAutoShareLinks(new[] { siteLink }));
            }
            finally
            {
                NavigationConfiguration.AllowDefaultToSocialServer.setOverride(null);
                EmailConfiguration2.AdHocShareAction.setValue(sharing ?? EmailConfiguration2.AdHocShareAction.getDefaultValue());
                SitesTests.removeAllSites();
            }
        }
    }
}
