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
                ""id"": ""01ABC"", ""name"": ""Budget.xlsx"", ""size"": 20480,
                ""webUrl"": ""https://contoso.sharepoint.com/sites/fin/_layouts/15/Doc.aspx?sourcedoc=x"",
                ""webDavUrl"": ""https://contoso.sharepoint.com/sites/fin/Shared%20Documents/Budget.xlsx"",
                ""createdBy"": { ""user"": { ""displayName"": ""Dana Cole"" } },
                ""lastModifiedBy"": { ""user"": { ""displayName"": ""Lee Park"" } },
                ""sharepointIds"": { ""siteUrl"": ""https://contoso.sharepoint.com/sites/fin"", ""listId"": ""7f2c"", ""listItemUniqueId"": ""9e1d"" },
                ""file"": { ""mimeType"": ""application/vnd.ms-excel"" }
            }"));
            var folder = new MSDriveItem(ExtJson.readJson(@"{
                ""id"": ""01DEF"", ""name"": ""Plans"",
                ""webUrl"": ""https://contoso.sharepoint.com/sites/fin/Shared%20Documents/Plans"",
                ""folder"": { ""childCount"": 3 }
            }"));

            Assert.Equal("Budget.xlsx", file.getName());
            Assert.Equal(20480, file.getSize());
            Assert.Equal("https://contoso.sharepoint.com/sites/fin/Shared%20Documents/Budget.xlsx", file.getUrl());
            Assert.Equal("Dana Cole", file.getCretaedBy());
            Assert.Equal("Lee Park", file.getModifiedBy());
            Assert.Equal("https://contoso.sharepoint.com/sites/fin", file.getSiteUrl());
            Assert.Equal("9e1d", file.getUniqueId());
            Assert.True(file.isFile());
            Assert.Equal("https://contoso.sharepoint.com/sites/fin/Shared%20Documents/Plans", folder.getUrl());
            Assert.False(folder.isFile());
        }
    }
}
