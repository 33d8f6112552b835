using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.sharepoint;
using Xunit;

namespace Harmony.Tests.ContentLibrary
{
    /// <summary>
    /// Which site factory an address is given to, and how the "id;#text" values of a list reply
    /// are split.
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
        public void CombinedListValues_SplitIntoIdAndText()
        {
            Assert.Equal("Ann Lee", DocumentListReader.GetSPCombinedValue("12;#Ann Lee"));
            Assert.Equal(12, DocumentListReader.GetSPCombinedId("12;#Ann Lee"));
            Assert.Equal(string.Empty, DocumentListReader.GetSPCombinedValue("12;#"));
            Assert.Equal("plain", DocumentListReader.GetSPCombinedValue("plain"));
            Assert.Equal(-1, DocumentListReader.GetSPCombinedId("plain"));
        }
    }
}
