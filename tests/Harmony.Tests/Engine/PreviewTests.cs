using System;
using System.IO;
using System.Threading;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar;
using Daltedor.Native;
using Harmony.Tests.Programs;
using org.eclipse.swt.widgets;
using Xunit;

namespace Harmony.Tests.Engine
{
    // A program beside the engine (daltedor.library.path) that writes the arguments it was started with to a file.
    internal sealed class RecordingProgram : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "program-" + Guid.NewGuid().ToString("N"));
        private readonly string _args;
        private readonly string _oldLibraryPath = java.lang.System.getProperty("daltedor.library.path");

        internal RecordingProgram(string name)
        {
            Directory.CreateDirectory(_dir);
            string program = Path.Combine(_dir, name);
            _args = program + ".args";
            File.WriteAllText(program, "#!/bin/sh\nfor a in \"$@\"; do printf '%s\\n' \"$a\"; done > \"$0.tmp\" && mv \"$0.tmp\" \"$0.args\"\n");
            System.Diagnostics.Process.Start("chmod", "+x \"" + program + "\"").WaitForExit();
            java.lang.System.setProperty("daltedor.library.path", _dir);
        }

        // The program's command line (without its own path), once it has run.
        internal string[] Arguments()
        {
            for (int i = 0; i < 300 && !File.Exists(_args); i++)
                Thread.Sleep(50);
            string text = File.ReadAllText(_args);
            return text.Substring(0, text.Length - 1).Split('\n');
        }

        public void Dispose()
        {
            if (_oldLibraryPath == null)
                java.lang.System.getProperties().remove("daltedor.library.path");
            else
                java.lang.System.setProperty("daltedor.library.path", _oldLibraryPath);
            Directory.Delete(_dir, true);
        }
    }

    // Work on the sidebar engine's UI thread.
    internal static class SidebarPart
    {
        internal static void OnUiThread(Action action) => JUIUtil.syncExec(new StandaloneSidebar.Runner(action));
    }

    // J24 document preview: Show Preview chosen in the context menu of a document in the sidebar window starts the preview
    // program beside the engine (harmon.ie.Preview.exe, its Main as a process of its own) on the item; the sidebar finds its
    // window, which shows the item; Show Preview on another document while it is open hands the window that item (a window
    // message through PreviewWindowHandler), which it shows; the sidebar closes it.
    public class PreviewTests
    {
        public PreviewTests()
        {
            EmbeddedEngine.Start();
        }

        [Fact]
        public void ShowPreviewFromTheContextMenuOfADocumentOpensThePreviewWindowOnIt() => StandaloneSidebar.Run(() =>
        {
            // The preview keeps its window's handle, its owner and the keep-open choice in the preferences. The program runs
            // in this process (the stand-in of Runtime.exec, java.lang.Process), whose memory it reports: the administrator's
            // limit on it (PreviewProcessMaxMemMB) is raised, else the sidebar would start it again for the next item.
            using (new KeptKey(@"Software\Daltedor\Prefs", "previewWindowHandle", "previewWindowIsModal", "previewPopupOwnerWindowHandle",
                "previewProcessMemory", "KeepPreviewWindowOpen"))
            using (new KeptKey(Microsoft.Win32.Registry.LocalMachine, Profile.PrefsPath + @"\PreviewProcessMaxMemMB", ""))
            try
            {
                Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + Profile.PrefsPath + @"\PreviewProcessMaxMemMB", "", "100000");
                StandaloneSidebar.InLibrary();
                StandaloneSidebar.OnUi(() =>
                {
                    TreeItem row = StandaloneSidebar.Select("a.docx");
                    StandaloneSidebar.ChooseFromMenu(row.getBounds(1).x + 2, row.getBounds(1).y + 2, SideBarMessages.ShowPreview);
                });
                Func<string, Func<bool>> shows = name => () => PreviewWindowHandler.findPreviewWindow().value != 0
                    && Win32.FindWindowEx(new IntPtr(PreviewWindowHandler.findPreviewWindow().value), IntPtr.Zero, null, name) != IntPtr.Zero;
                Wait.Until(shows("a.docx"));
                long window = PreviewWindowHandler.findPreviewWindow().value;

                StandaloneSidebar.OnUi(() =>
                {
                    TreeItem row = StandaloneSidebar.Select("budget.xlsx");
                    StandaloneSidebar.ChooseFromMenu(row.getBounds(1).x + 2, row.getBounds(1).y + 2, SideBarMessages.ShowPreview);
                });
                Wait.Until(shows("budget.xlsx"));
                Assert.Equal(window, PreviewWindowHandler.findPreviewWindow().value);
            }
            finally
            {
                // Closed as the sidebar closes it (its window's message loop ends).
                PreviewWindowHandler.syncClose();
            }
        });
    }
}
