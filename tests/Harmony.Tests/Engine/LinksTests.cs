using System.Linq;
using com.daltedor.configurations;
using com.daltedor.sharepoint.sidebar;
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

        // Copy Link with Document ID, chosen in the Copy submenu of agenda.txt's context menu in the sidebar (its library,
        // Shared Documents, keeps document ids): the clipboard holds the HTML link to the document's id address (its
        // _dlc_DocIdUrl, as links prefer document ids here) named by its id (_dlc_DocId).
        [Fact]
        public void CopyLinkWithDocumentIdCopiesTheDocumentsIdLink()
        {
            string prefer = UploadConfiguration.PreferDocumentIDs.getSettingsValue();
            var preferKey = new Programs.KeptKey(Profile.PrefsPath + @"\PreferDocumentIDs", "");
            var clipboard = EmbeddedEngine.View().getClipboard();
            System.Action clipboardBack = KeptClipboard();
            try
            {
                UploadConfiguration.PreferDocumentIDs.setValue(true);
                BrowsedSite.Open("/Shared Documents/General", true);
                EmbeddedEngine.ChooseCopy(EmbeddedEngine.ListedRow("agenda.txt"), SideBarMessages.CopyLinkWithDocumentID);
                Assert.StartsWith("<A href=\"http://sharepoint.corp.test/sites/a/_layouts/15/DocIdRedir.aspx?ID=TEAMA-5-3\">TEAMA-5-3</A>",
                    (string)clipboard.getContents(org.eclipse.swt.dnd.HTMLTransfer.getInstance()));
            }
            finally
            {
                UploadConfiguration.PreferDocumentIDs.setValue(prefer); // (its cached value)
                preferKey.Dispose();
                clipboardBack();
                SitesTests.removeAllSites();
            }
        }

        // The sidebar's clipboard, its HTML and text as they are now: the action puts them back (emptied if it held neither).
        internal static System.Action KeptClipboard()
        {
            var clipboard = EmbeddedEngine.View().getClipboard();
            var transfers = new org.eclipse.swt.dnd.Transfer[] { org.eclipse.swt.dnd.HTMLTransfer.getInstance(), org.eclipse.swt.dnd.TextTransfer.getInstance() };
            object[] kept = transfers.Select(t => clipboard.getContents(t)).ToArray();
            return () =>
            {
                if (kept.All(k => k == null)) clipboard.clearContents();
                else clipboard.setContents(kept.Where(k => k != null).ToArray(), transfers.Where((t, i) => kept[i] != null).ToArray());
            };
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
