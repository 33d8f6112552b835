// J1/J2: the sidebar engine started the way eclipse-clr.exe starts it (EclipseLoader.Program.Main -> Equinox launcher
// -> the bundles embedded in Harmony.dll -> the rcphost Application -> the workbench), in an AppDomain of its own since
// the framework adaptor allows one instance per process.
using System;
using System.IO;
using System.Threading;
using Xunit;

namespace Harmony.Tests.Engine
{
    public class StartStandaloneTests
    {
        [Fact]
        public void LoaderRunsTheApplicationWhoseWindowHoldsTheSidebarView()
        {
            string root = Path.Combine(Path.GetTempPath(), "sidebar-start-" + Guid.NewGuid().ToString("N"));
            AppDomain domain = Harmony.Tests.Eclipse.Isolated.Create("standalone");
            try
            {
                domain.SetData("root", root);
                domain.DoCallBack(StartAndStop);
                Assert.Equal("com.daltedor.sharepoint.sidebar.SideBarViewPart", domain.GetData("view"));
                Assert.True((bool)domain.GetData("built"));
                Assert.True((bool)domain.GetData("ended"));
            }
            finally
            {
                // The domain is left loaded, as Isolated.Run leaves its own: unloading waits for ever on a job thread the
                // stopped engine strands in a finally block (its view's update to a display no thread runs any more) or
                // on Mono's timer thread, where a process's end would simply take them.
                try { Directory.Delete(root, true); } catch (IOException) { }
            }
        }

        private static void StartAndStop()
        {
            string root = (string)AppDomain.CurrentDomain.GetData("root");
            Directory.CreateDirectory(Path.Combine(root, "configuration"));
            Directory.CreateDirectory(Path.Combine(root, "workspace"));
            var engine = new Thread(() => EclipseLoader.Program.Main(new[] { "-install", root,
                "-configuration", Path.Combine(root, "configuration"), "-data", Path.Combine(root, "workspace") }));
            engine.SetApartmentState(ApartmentState.STA);
            engine.IsBackground = true;
            engine.Start();

            com.daltedor.sharepoint.sidebar.SideBarViewPart view = null;
            for (int i = 0; i < 600 && view == null && engine.IsAlive; i++)
            {
                Thread.Sleep(100);
                org.eclipse.ui.IWorkbench workbench = org.eclipse.ui.@internal.Workbench.getInstance();
                if (workbench == null) continue;
                workbench.getDisplay().syncExec(new Probe(() =>
                {
                    foreach (org.eclipse.ui.IWorkbenchWindow window in workbench.getWorkbenchWindows())
                        foreach (org.eclipse.ui.IViewPart part in ((org.eclipse.ui.@internal.WorkbenchPage)window.getActivePage())?.getViews() ?? new org.eclipse.ui.IViewPart[0])
                            view = view ?? part as com.daltedor.sharepoint.sidebar.SideBarViewPart;
                }));
            }
            AppDomain.CurrentDomain.SetData("view", view?.getViewSite().getId());
            AppDomain.CurrentDomain.SetData("built", view?.getSharepointExplorer() != null);
            com.daltedor.common.ProcessUtils.shutdown();
            AppDomain.CurrentDomain.SetData("ended", engine.Join(30000));
        }

        private sealed class Probe : java.lang.Object, java.lang.Runnable
        {
            private readonly Action _action;
            internal Probe(Action action) { _action = action; }
            public void run() => _action();
        }
    }
}
