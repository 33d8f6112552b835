using System;
using System.Linq;
using com.daltedor.configurations;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.view;
using com.daltedor.social;
using Daltedor.Harmony.SpinMoudle;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J10/J21 sharing: when a mail is sent, the add-in (LinkSharingService's auto-sharer, through MSGWrapper) asks the sidebar
    // window of its Outlook window to share the mail's links to SharePoint documents with its recipients. With the ad hoc
    // sharing policy on Auto the engine resolves the recipients by e-mail (people search) and shares each document, with
    // the policy's default access, with those who cannot open it yet, through the site's file share manager.
    // (Stop Sharing is not offered for SharePoint items: its sharing provider supports no stop-sharing, as it gives no
    // name, confirmation or menu text for it.)
    public class SharingTests : IDisposable
    {
        private readonly FakeSharePointSite _sp = FakeSharePointSite.Instance;
        private readonly string _sharing, _access;

        public SharingTests()
        {
            EmbeddedEngine.Start();
            _sharing = EmailConfiguration2.AdHocShareAction.getSettingsValue();
            _access = EmailConfiguration2.AdHocShareDefaultAccess.getSettingsValue();
            SitesTests.addSite();
        }

        public void Dispose()
        {
            // Cy's access goes again, through the site's file share manager.
            var doc = (DocumentItem)_sp.Item("/Docs/a.docx");
            IFileShareManager shares = SiteHelper.getFileShareManager(doc.getSite());
            IListEntry entry = shares.getFullEntry(doc.getContentNode(), false);
            foreach (ISharingAssignment share in shares.getSharedWith(entry).Where(s => s.Id == "corp\\cy"))
                shares.removeShare(entry, share);
            EmailConfiguration2.AdHocShareAction.setValue(_sharing ?? EmailConfiguration2.AdHocShareAction.getDefaultValue());
            EmailConfiguration2.AdHocShareDefaultAccess.setValue(_access ?? EmailConfiguration2.AdHocShareDefaultAccess.getDefaultValue());
            SitesTests.removeAllSites();
        }

        // Bob can read a.docx already; Cy gets the policy's edit access.
        [Fact]
        public void ALinkInASentMailIsSharedWithTheRecipientsWhoCannotOpenItYet()
        {
            AdHocShareEnum.Auto.ToSettings();
            AdHocShareDefaultAccess.Edit.ToSettings();

            Assert.True(MSGWrapper.AutoShareLinks(new[] { _sp.Site + "/Docs/a.docx" }, new[] { "Bob Ray", "Cy Dee" },
                new[] { "bob@corp.test", "cy@corp.test" }, EmbeddedEngine.Window()));
            SitesTests.settle();

            Assert.Equal(new[] { "corp\\bob:Read", "corp\\cy:Edit" },
                _sp.Kept("/Docs/a.docx").Elements("share").Select(s => (string)s.Attribute("with") + ":" + (string)s.Attribute("role")));
        }
    }
}
