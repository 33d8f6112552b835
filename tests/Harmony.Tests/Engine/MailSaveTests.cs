using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.mail;
using com.daltedor.sharepoint.view;
using Xunit;

namespace Harmony.Tests.Engine
{
    public class MailSaveTests
    {
        public MailSaveTests()
        {
            EmbeddedEngine.Start();
        }

        [Fact]
        public void Probe()
        {
            ViewItem plans = BrowsedSite.Plans();
            ExtensionsHelper.getConfigurationProvider().addSiteConfiguration(FakeSharePointSite.Instance.Config());
            FakeSharePointSite.Instance.Answer(BrowsedSite.Reply);
            var a = MailHelper.getAttachmentsDestination(SiteHelper.toBase64(Favorite.create(plans)) + ",Replace", false, null);
            System.Console.WriteLine("A " + a + " " + a?.getFullUrl() + " " + a?.GetType().Name);
            var b = MailHelper.getAttachmentsDestination(FakeSharePointSite.Instance.Site + "/Docs/Plans", true, null);
            System.Console.WriteLine("B " + b + " " + b?.getFullUrl() + " " + b?.GetType().Name);
        }
    }
}
