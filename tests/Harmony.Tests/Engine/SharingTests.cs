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
            _sp.Answer(r => null);
            var doc = (DocumentItem)_sp.Item("/Docs/a.docx");
            _sp.Answer(r => r.Path.EndsWith("/ResetRoleInheritance()") ? "{\"d\":{\"ResetRoleInheritance\":null}}" : null);

            SiteHelper.getFileShareManager(doc.getSite()).stopSharing(doc.getDocument());

            FakeSharePointSite.Request reset = Assert.Single(_sp.Taken(), r => r.Path.EndsWith("/ResetRoleInheritance()"));
            Assert.Equal("/sites/a/_api/Web/Lists/GetById(Id='{11111111-1111-1111-1111-111111111111}')/GetItemById(Id='1')/ResetRoleInheritance()", System.Uri.UnescapeDataString(reset.Path));
            Assert.Equal("0xD1,01 Jan 2020 00:00:00 -0000", reset.Digest);
        }
    }
}
