// J2: the standalone sidebar (eclipse-clr.exe's start, as StandaloneSidebar starts it) quit the way its user quits it:
// Exit in the system tray icon's menu. In an AppDomain of its own, since the framework adaptor allows one instance per
// process and StandaloneSidebar's window stays up for the other tests. A second start of the program while that window
// runs shows it instead.
using System;
using System.IO;
using System.Threading;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using Xunit;

namespace Harmony.Tests.Engine
{
    public class StartStandaloneTests
    {
        [Fact]
        public void ExitInTheTrayMenuEndsTheProgram()
        {
            string root = Path.Combine(Path.GetTempPath(), "sidebar-start-" + Guid.NewGuid().ToString("N"));
            AppDomain domain = Harmony.Tests.Eclipse.Isolated.Create("standalone");
            try
            {
                domain.SetData("root", root);
                domain.DoCallBack(StartAndExit);
                Assert.True((bool)domain.GetData("exited"));
                Assert.True((bool)domain.GetData("ended"));
            }
            finally
            {
                // The domain is left loaded, as Isolated.Run leaves its own: unloading waits for ever on a job thread the
                // stopped engine strands in a finally block (its view's update to a display no thread runs any more) or
                // on Mono's timer thread, where a process's end would simply take them. That job still writes the engine's log
                // in its folder, which goes when the process ends.
                AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { Directory.Delete(root, true); } catch (IOException) { } };
            }
        }

        private static void StartAndExit()
        {
            string root = (string)AppDomain.CurrentDomain.GetData("root");
            Directory.CreateDirectory(Path.Combine(root, "configuration"));
            Directory.CreateDirectory(Path.Combine(root, "workspace"));
            var engine = new Thread(() => EclipseLoader.Program.Main(new[] { "-install", root,
                "-configuration", Path.Combine(root, "configuration"), "-data", Path.Combine(root, "workspace"), "-user", root }));
            engine.SetApartmentState(ApartmentState.STA);
            engine.IsBackground = true;
            engine.Start();

            // Once the window shows the sidebar: a right-click on the tray icon (the menu it shows), then Exit.
            bool exited = false;
            for (int i = 0; i < 600 && !exited && engine.IsAlive; i++)
            {
                Thread.Sleep(100);
                org.eclipse.ui.IWorkbench workbench = org.eclipse.ui.@internal.Workbench.getInstance();
                workbench?.getDisplay().syncExec(new StandaloneSidebar.Runner(() =>
                {
                    if (!(workbench.getActiveWorkbenchWindow()?.getActivePage()?.getActivePart() is com.daltedor.sharepoint.sidebar.SideBarViewPart)) return;
                    Display display = workbench.getDisplay();
                    var shown = new Shown();
                    display.addFilter(SWT.Show, shown);
                    display.getSystemTray().getItem(0).notifyListeners(SWT.MenuDetect, new Event());
                    display.removeFilter(SWT.Show, shown);
                    StandaloneSidebar.Choose(shown.Menu, com.daltedor.sharepoint.sidebar.rcphost.RcpHostMessages.SystemTrayExit);
                    exited = true;
                }));
            }
            AppDomain.CurrentDomain.SetData("exited", exited);
            AppDomain.CurrentDomain.SetData("ended", engine.Join(30000));
        }

        // The user minimized the sidebar window (StandaloneSidebar; it goes to the tray, hidden) and starts the program again
        // (eclipse-clr.exe, another process on the same desktop): the second start finds the window, has it shown, and
        // ends without opening one of its own.
        [Fact]
        public void ASecondStartShowsTheRunningWindowAndEnds() => StandaloneSidebar.Run(() =>
        {
            Shell shell = null;
            org.eclipse.swt.graphics.Rectangle bounds = null;
            StandaloneSidebar.OnUi(() =>
            {
                shell = StandaloneSidebar.View.getSite().getShell();
                bounds = shell.getBounds();
                shell.setMinimized(true);
                Assert.False(shell.isVisible());
            });
            string root = Path.Combine(Path.GetTempPath(), "second-start-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "configuration"));
            var second = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("mono", string.Join(" ", "\"" +
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "eclipse-clr.exe") + "\"", "-install", AppDomain.CurrentDomain.BaseDirectory, "-configuration", Path.Combine(root, "configuration"),
                "-data", Path.Combine(root, "workspace"), "-user", root)) { UseShellExecute = false });
            try
            {
                Assert.True(second.WaitForExit(60000), "the second start runs on");
                Assert.Equal(0, second.ExitCode);
                StandaloneSidebar.Until(() =>
                {
                    bool shown = false;
                    StandaloneSidebar.OnUi(() => shown = shell.isVisible());
                    return shown;
                });
            }
            finally
            {
                if (!second.HasExited) second.Kill();
                StandaloneSidebar.OnUi(() =>
                {
                    shell.setMinimized(false);
                    shell.setVisible(true);
                    shell.setBounds(bounds);
                });
                Directory.Delete(root, true);
            }
        });

        private sealed class Shown : java.lang.Object, Listener
        {
            internal Menu Menu;
            public void handleEvent(Event e) => Menu = e.widget as Menu ?? Menu;
        }
    }
}
