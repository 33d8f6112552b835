using System.Linq;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.view;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J21 sharing: what the stop-sharing operation does for each shared document, through the site's file share
    // manager: the item's own permissions are dropped so it inherits its library's again.
    public class SharingTests
    {
        private readonly FakeSharePointSite _sp = FakeSharePointSite.Instance;

        public SharingTests()
        {
            EmbeddedEngine.Start();
        }

        [Fact]
        public void StopSharing_ResetsTheItemsRoleInheritanceWithTheSitesFormDigest()
        {
            var doc = (DocumentItem)_sp.Item("/Docs/a.docx");
            Assert.NotEmpty(_sp.Kept("/Docs/a.docx").Elements("share"));
            _sp.Answer(r => null);

            SiteHelper.getFileShareManager(doc.getSite()).stopSharing(doc.getDocument());

            Assert.Empty(_sp.Kept("/Docs/a.docx").Elements("share"));
            FakeSharePointSite.Request reset = Assert.Single(_sp.Taken(), r => r.Path.EndsWith("/ResetRoleInheritance()"));
            Assert.StartsWith("0x", reset.Digest);
        }
    }
}
