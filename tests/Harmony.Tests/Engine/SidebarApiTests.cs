using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.view;
using Harmony.Tests.Programs;
using Xunit;

namespace Harmony.Tests.Engine
{
    // The automation API (J32, SidebarAPI, handed to test runners as the sidebar context): a script opens a preview of a
    // document, waits for the answer of the preview program (started beside the engine), which appends its answers under
    // "previewResponse<id>" in the user's Prefs key (022 frmPreview.addResponse), closes the preview and clears them.
    public class SidebarApiTests
    {
        [Fact]
        public void AScriptWaitsForTheAnswerOfThePreviewItOpenedAndThenClearsIt() => StandaloneSidebar.Run(() =>
        {
            using (new KeptKey(Profile.PrefsPath, "previewWindowHandle", "previewWindowIsModal", "previewPopupOwnerWindowHandle",
                "previewProcessMemory", "KeepPreviewWindowOpen"))
            {
                StandaloneSidebar.AtSite();
                var sidebar = (SidebarAPI)StandaloneSidebar.View.getISidebarImpl();
                sidebar.navigateTo(sidebar.getViewItemByName("Shared Documents"));
                sidebar.navigateTo(sidebar.getViewItemByName("General"));
                var image = (DocumentItem)sidebar.getViewItemByName("logo.png");

                string id = sidebar.showPreview(image);
                string answer = sidebar.waitPreviewResponse(id, null, 30);
                sidebar.closePreview();
                StandaloneSidebar.Until(() => !sidebar.isPreviewOpen());
                sidebar.deletePreviewResponse(id);

                Assert.StartsWith("previewtype_image" + image.getAccessUrl(), answer);
                Assert.Equal("", sidebar.waitPreviewResponse(id, null, 0.1));
            }
        });
    }
}
