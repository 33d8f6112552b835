using Daltedor.Harmony.SpinMoudle;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J9 locations for Outlook: the sidebar hands the add-in a SharePoint location as a serialized favourite (here the
    // folder its window shows, GETCURRENTLOCATION, as the save dialog's attachments service asks for it); the add-in
    // reads it back field by field (MSGWrapper.GetFullUrl, GetTitle, GetShortBreadCrumbs ..., each a GETFAVORITEFIELD).
    public class LocationTests
    {
        public LocationTests()
        {
            EmbeddedEngine.Start();
        }

        [Fact]
        public void AFolderLocationIsReadBackFieldByField()
        {
            string location;
            try
            {
                BrowsedSite.Open("/Docs/Plans", true);
                location = MSGWrapper.GetCurrentLocation(true, EmbeddedEngine.Window());
            }
            finally
            {
                SitesTests.removeAllSites();
            }

            Assert.Equal(FakeSharePointSite.Instance.Site + "/Docs/Plans", MSGWrapper.GetFullUrl(location));
            Assert.Equal("Plans", MSGWrapper.GetTitle(location));
            Assert.Equal("Documents > Plans", MSGWrapper.GetShortBreadCrumbs(location));
            Assert.Equal("Folder", MSGWrapper.GetLocationType(location));
            Assert.True(MSGWrapper.GetLocationIsUploadEnabled(location));
        }
    }
}
