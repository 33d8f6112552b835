using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.sharepoint;
using Xunit;

namespace Harmony.Tests.ContentLibrary
{
    /// <summary>
    /// Which site factory an address is given to, and the "id;#text" values of a list reply that
    /// lack a part (the split of a whole one shows in the version history and the person card).
    /// </summary>
    public class SharePointSiteTests
    {
        [Fact]
        public void ServerType_WebAddressesGoToSharePointAndLocalFoldersToTheOfflineSite()
        {
            Assert.Equal(ContentSiteConnection.SharePoint, ContentSiteConnection.getServerTypeFromUrl("https://contoso.sharepoint.com/sites/team", null));
            Assert.Equal(ContentSiteConnection.SharePointOffline, ContentSiteConnection.getServerTypeFromUrl("file:///tmp/offline", null));
            // An address no factory accepts falls back to SharePoint.
            Assert.Equal(ContentSiteConnection.SharePoint, ContentSiteConnection.getServerTypeFromUrl("not an address", null));
        }

        [Fact]
        public void CombinedListValues_WithoutTextAreEmpty_WithoutIdNameNoUser()
        {
            Assert.Equal(string.Empty, DocumentListReader.GetSPCombinedValue("12;#"));
            Assert.Equal("plain", DocumentListReader.GetSPCombinedValue("plain"));
            Assert.Equal(-1, DocumentListReader.GetSPCombinedId("plain"));
        }
    }
}
