using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J11 Outlook drop folders: once the first sidebar starts, the Outlook rules manager answers the add-in's
    // CONNECTRULESTOFOLDER with the favourite of the SharePoint folder a rules folder drops into (MSGWrapper
    // .ConnectRulesToFolder), HASFAVORITEFORURL tells whether a folder address is followed and DISCONNECTRULESFOLDER
    // forgets the favourite.
    public class DropFoldersTests
    {
        public DropFoldersTests()
        {
            EmbeddedEngine.Start();
        }

        [Fact]
        public void ARulesFolderGetsTheFavoriteOfItsSharePointFolder()
        {
            ExtensionsHelper.getConfigurationProvider().addSiteConfiguration(FakeSharePointSite.Instance.Config());
            // What a sidebar window does when it starts (the initializers run once, for the first one).
            ExtensionsHelper.getSidebarInitializers().onSidebarStart(null);
            string folder = FakeSharePointSite.Instance.Site + "/Docs/Plans";

            string favorite = EmbeddedEngine.Send("CONNECTRULESTOFOLDER", folder, "0");

            Assert.Equal(folder, SiteHelper.fromBase64(favorite).getFullUrl());
            Assert.Equal("true", EmbeddedEngine.Send("HASFAVORITEFORURL", folder));
            Assert.Equal("false", EmbeddedEngine.Send("HASFAVORITEFORURL", FakeSharePointSite.Instance.Site + "/Docs/Other"));

            // Disconnecting forgets the favourite handed to Outlook but keeps following the folder.
            EmbeddedEngine.Send("DISCONNECTRULESFOLDER", folder);
            Assert.Equal("false", EmbeddedEngine.Send("HASFAVORITEFORURL", folder, "1"));
            Assert.Equal("true", EmbeddedEngine.Send("HASFAVORITEFORURL", folder));
        }
    }
}
