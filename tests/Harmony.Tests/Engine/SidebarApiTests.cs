using System;
using System.Threading;
using com.daltedor.sharepoint.sidebar;
using Daltedor.Harmony.Config;
using Microsoft.Win32;
using Xunit;

namespace Harmony.Tests.Engine
{
    // The automation API (J32, SidebarAPI, handed to test runners as the sidebar context): a script that opened a
    // preview waits for the preview program's answers, which the program appends under "previewResponse<id>" in the
    // user's Prefs key (022 frmPreview.addResponse, through RegistryManager).
    public class SidebarApiTests : IDisposable
    {
        public void Dispose()
        {
            using (RegistryKey prefs = Registry.CurrentUser.OpenSubKey(Profile.PrefsPath, true))
                prefs.DeleteValue("previewResponse42", false);
        }

        [Fact]
        public void AScriptWaitsForTheAnswerItExpectsFromThePreviewAndThenClearsIt()
        {
            // The API the sidebar view hands its scripts.
            var sidebar = (SidebarAPI)EmbeddedEngine.View().getISidebarImpl();
            RegistryManager.SetPrefKeyValue("previewResponse42", "NotSupported");
            var preview = new Thread(() =>
            {
                Thread.Sleep(300);
                RegistryManager.SetPrefKeyValue("previewResponse42", "NotSupported,Loaded");
            });
            preview.Start();

            Assert.Equal("NotSupported,Loaded", sidebar.waitPreviewResponse("42", "Loaded", 10));
            preview.Join();

            sidebar.deletePreviewResponse("42");
            Assert.Equal("", sidebar.waitPreviewResponse("42", null, 0.1));
        }
    }
}
