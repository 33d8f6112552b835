using System;
using System.Reflection;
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
        public SidebarApiTests()
        {
            EmbeddedEngine.Start();
            Registry.CurrentUser.CreateSubKey(@"Software\Daltedor\Prefs").Dispose();
        }

        public void Dispose()
        {
            using (RegistryKey prefs = Registry.CurrentUser.OpenSubKey(@"Software\Daltedor\Prefs", true))
                prefs.DeleteValue("previewResponse42", false);
        }

        // The API of a sidebar view (made only by SideBarViewPart; the preview calls do not use the view).
        private static SidebarAPI api() =>
            (SidebarAPI)System.Activator.CreateInstance(typeof(SidebarAPI), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { null }, null);

        [Fact]
        public void AScriptWaitsForTheAnswerItExpectsFromThePreviewAndThenClearsIt()
        {
            SidebarAPI sidebar = api();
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
