using com.daltedor.social;
using com.daltedor.utils;
using Xunit;

namespace Harmony.Tests.ContentLibrary
{
    /// <summary>
    /// Reading a Graph driveItem reply into the recent-documents entry the sidebar lists.
    /// </summary>
    public class GraphDriveItemTests
    {
        [Fact]
        public void DriveItem_ReadsNestedFieldsPrefersTheWebDavAddressAndIsAFileOnlyWithAFileFacet()
        {
            var file = new MSDriveItem(ExtJson.readJson(@"{
                ""webUrl"": ""https://contoso.sharepoint.com/sites/fin/_layouts/15/Doc.aspx?sourcedoc=x"",
                ""webDavUrl"": ""https://contoso.sharepoint.com/sites/fin/Shared%20Documents/Budget.xlsx"",
                ""sharepointIds"": { ""siteUrl"": ""https://contoso.sharepoint.com/sites/fin"" },
                ""file"": { ""mimeType"": ""application/vnd.ms-excel"" }
            }"));
            var folder = new MSDriveItem(ExtJson.readJson(@"{
                ""webUrl"": ""https://contoso.sharepoint.com/sites/fin/Shared%20Documents/Plans"",
                ""folder"": { ""childCount"": 3 }
            }"));

            Assert.Equal("https://contoso.sharepoint.com/sites/fin/Shared%20Documents/Budget.xlsx", file.getUrl());
            Assert.Equal("https://contoso.sharepoint.com/sites/fin", file.getSiteUrl());
            Assert.True(file.isFile());
            Assert.Equal("https://contoso.sharepoint.com/sites/fin/Shared%20Documents/Plans", folder.getUrl());
            Assert.False(folder.isFile());
        }
    }
}
