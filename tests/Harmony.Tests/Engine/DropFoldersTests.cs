using Daltedor.Harmony.SpinMoudle;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J11 Outlook drop folders: once the first sidebar window has started (the add-in's start opens one), the Outlook
    // rules manager answers the add-in's FolderTracker (MSGWrapper.ConnectRulesToFolder) with the favourite of the
    // SharePoint folder a rules folder drops into, and HasFavoriteForUrl tells whether a folder address is followed.
    public class DropFoldersTests
    {
        public DropFoldersTests()
        {
            EmbeddedEngine.Window();
        }

        [Fact]
        public void ARulesFolderGetsTheFavoriteOfItsSharePointFolder()
        {
            SitesTests.addSite();
            string folder = FakeSharePointSite.Instance.Site + "/Docs/Plans";
            try
            {
                string favorite = MSGWrapper.ConnectRulesToFolder(folder, false);

                Assert.Equal(folder, MSGWrapper.GetFullUrl(favorite));
                Assert.True(MSGWrapper.HasFavoriteForUrl(folder));
                Assert.False(MSGWrapper.HasFavoriteForUrl(FakeSharePointSite.Instance.Site + "/Docs/Other"));
            }
            finally
            {
                SitesTests.removeAllSites();
            }
        }
    }
}
