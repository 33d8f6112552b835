using System.Linq;
using com.daltedor.configurations;
using Daltedor.Harmony.SpinMoudle;
using Outlook = Harmony.Tests.AddIn.Outlook;
using MailItem = Microsoft.Office.Interop.Outlook.MailItem;
using OlItemType = Microsoft.Office.Interop.Outlook.OlItemType;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J10 links in mail: when a mail is sent from its window, the add-in (LinkSharingService) asks the engine whether to
    // share the links of the mail (MSGWrapper.ShouldAutoShareLinks); only links into a site the sidebar knows are shared,
    // and only while the ad hoc sharing policy is on. In Prompt mode a mail whose links would be shared waits for the
    // sender's choice, so a mail sent at once had none to share. The site is the sidebar's
    // social server too, which by default makes every link known; here the administrator has turned that off
    // (AllowDefaultToSocialServer, under HKLM).
    public class LinksTests
    {
        public LinksTests()
        {
            EmbeddedEngine.Start();
        }

        // To Cy, who cannot open a.docx yet.
        [Fact]
        public void OnlyLinksIntoAConfiguredSiteAreSharedAndOnlyWhileSharingIsOn()
        {
            string sharing = EmailConfiguration2.AdHocShareAction.getSettingsValue();
            var social = new Programs.KeptKey(Microsoft.Win32.Registry.LocalMachine, Profile.PrefsPath + @"\AllowDefaultToSocialServer", "");
            SitesTests.addSite();
            AdHocShareEnum.Prompt.ToSettings();
            Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + Profile.PrefsPath + @"\AllowDefaultToSocialServer", "", "false");
            try
            {
                Assert.True(sentAtOnce("http://elsewhere.test/a.docx"));

                AdHocShareEnum.No.ToSettings();
                Assert.True(sentAtOnce(FakeSharePointSite.Instance.Site + "/Docs/a.docx"));
                SitesTests.settle();
                Assert.Equal(new[] { "corp\\bob" },
                    FakeSharePointSite.Instance.Kept("/Docs/a.docx").Elements("share").Select(s => (string)s.Attribute("with")));
            }
            finally
            {
                social.Dispose();
                EmailConfiguration2.AdHocShareAction.setValue(sharing);
                SharingTests.removeCysShare();
                SitesTests.removeAllSites();
            }
        }

        // A mail to Cy with the link, sent from its window: whether Send sent it at once (not held while its links are
        // shared). The sent mail is deleted again.
        private static bool sentAtOnce(string link)
        {
            var mail = (MailItem)Outlook.Application.CreateItem(OlItemType.olMailItem);
            mail.To = "cy@corp.test";
            mail.HTMLBody = "<p>See <a href=\"" + link + "\">a.docx</a></p>";
            Outlook.Run(() => mail.Display());
            bool sent = Outlook.Run(() =>
            {
                mail.Send();
                return mail.Sent;
            });
            for (int i = 0; i < 300 && !mail.Sent; i++) System.Threading.Thread.Sleep(100);
            Outlook.Run(() =>
            {
                mail.Delete(); // to Deleted Items, and out of it
                mail.Delete();
            });
            return sent;
        }
    }
}
