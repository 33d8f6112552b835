using System;
using System.IO;
using System.Linq;
using System.Threading;
using com.daltedor.common;
using Daltedor.Harmony.Config;
using Daltedor.Native;
using Obvaro.Preview;
using Xunit;

namespace Harmony.Tests.Programs
{
    // The document preview as the sidebar runs it (DocumentPreview): harmon.ie.Preview.exe from the add-in's folder on the
    // item's arguments (no login page: "nologin", else the preview would open that page, not the item), then, while its
    // window is up, the next item's arguments and the close command as window messages through PreviewWindowHandler. The
    // program runs in an application domain of its own, as its own process.
    public class PreviewTests
    {
        [Fact]
        public void ThePreviewOpensItsWindowTakesTheNextItemFromTheSidebarAndClosesOnItsCommand()
        {
            Harmony.Tests.Eclipse.Isolated.Run("preview", Run);
        }

        private static string[] Item(string url, string id) => new[] { url, "previewtype_word", "doc.docx", "0", PreviewArgs.argsDelimiter,
            "vmw$%12^^", "cookieDelm$$23$$", "https://portal.test/vmw$%12^^FedAuthcookieDelm$$23$$77u", "user", "pwd", "false", "https://portal.test", "nologin", "nologin", "id:" + id, "0" };

        private static void Run()
        {
            // The preview keeps its window's handle, its answers and the keep-open choice in the preferences.
            using (new KeptKey(@"Software\Daltedor\Prefs", "previewWindowHandle", "previewWindowIsModal", "previewPopupOwnerWindowHandle",
                "previewProcessMemory", "previewResponset1", "previewResponset2", "KeepPreviewWindowOpen"))
            {
                string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "harmon.ie.Preview.exe");
                var program = new Thread(() => AppDomain.CurrentDomain.ExecuteAssembly(exe, Item("https://portal.test/a.docx", "t1")));
                program.SetApartmentState(ApartmentState.STA);
                program.Start();

                Wait.Until(() => RegistryManager.GetPrefKeyValue("previewResponset1", "").StartsWith("https://portal.test/a.docx"));
                var window = new IntPtr(long.Parse(RegistryManager.GetPrefKeyValue("previewWindowHandle", "0")));
                Assert.True(Win32.IsWindow(window));

                PreviewWindowHandler.sendMessageToNetApp(new ExtLONG(window.ToInt64()), new object[] { exe }.Concat(Item("https://portal.test/b.docx", "t2")).ToArray());
                Wait.Until(() => RegistryManager.GetPrefKeyValue("previewResponset2", "") == "https://portal.test/b.docx");

                PreviewWindowHandler.sendMessageToNetApp(new ExtLONG(window.ToInt64()), "harmon.ie.Preview.close");
                Assert.True(program.Join(30000));
            }
        }
    }
}
