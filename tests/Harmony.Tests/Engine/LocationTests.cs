using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.favorites;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J9 locations for Outlook: the sidebar hands the add-in a SharePoint location as a serialized favourite (the
    // location picker's and the mail upload's answer); the add-in reads it back field by field with
    // GETFAVORITEFIELD (MSGWrapper.GetFullUrl, GetTitle, GetShortBreadCrumbs ...), and asks
    // GETREPLACEMENTATTACHMENTSSETTINGS before replacing attachments with links.
    public class LocationTests
    {
        public LocationTests()
        {
            EmbeddedEngine.Start();
        }

        [Fact]
        public void AFolderLocationIsReadBackFieldByField()
        {
            string location = SiteHelper.toBase64(Favorite.create(BrowsedSite.Plans()));

            Assert.Equal(FakeSharePointSite.Instance.Site + "/Docs/Plans", EmbeddedEngine.Send("GETFAVORITEFIELD", location, "FullUrl"));
            Assert.Equal("Plans", EmbeddedEngine.Send("GETFAVORITEFIELD", location, "Title"));
            Assert.Equal("Documents > Plans", EmbeddedEngine.Send("GETFAVORITEFIELD", location, "ShortBreadCrumbs"));
            Assert.Equal("Folder", EmbeddedEngine.Send("GETFAVORITEFIELD", location, "LocationType"));
            Assert.Equal("true", EmbeddedEngine.Send("GETFAVORITEFIELD", location, "LocationIsUploadEnabled"));
        }

        // The replace-with-links policy only counts once mail locations are on (a sidebar window turns them on when
        // it starts); until then the add-in is told not to replace, whatever the policy says.
        [Fact]
        public void AttachmentsAreNotReplacedWhileMailLocationsAreOff()
        {
            EmbeddedEngine.Settings.setValue("PromptToReplaceAttachmentsWithLinks", "ATTACHMENTES_REPLACE_AUTO");

            Assert.Equal("ATTACHMENTES_DO_NOT_REPLACE", EmbeddedEngine.Send("GETREPLACEMENTATTACHMENTSSETTINGS"));
        }
    }
}
