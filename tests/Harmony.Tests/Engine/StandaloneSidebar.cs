using System;
using System.IO;
using System.Linq;
using System.Threading;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.view;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using Xunit;

namespace Harmony.Tests.Engine
{
    // The sidebar window as its user has it: the engine started as eclipse-clr.exe starts it (standalone, so the
    // workbench opens the window with the sidebar view), in an application domain of its own (one framework a domain;
    // the embedded engine holds this one), the view browsed to the fake site. The tests run their bodies in that
    // domain (Run) and work the view's widgets on its UI thread, as SWT hands on the user's clicks.
    internal static class StandaloneSidebar
    {
        private static AppDomain _domain;

        internal static void Run(CrossAppDomainDelegate body)
        {
            lock (typeof(StandaloneSidebar))
            {
                if (_domain == null)
                {
                    // The embedded engine of this process reads the provisioned settings too (an enterprise profile): it
                    // is up, with them read, before the window's start provisions its own (Start).
                    EmbeddedEngine.Start();
                    _domain = Harmony.Tests.Eclipse.Isolated.Create("sidebar window");
                    _domain.DoCallBack(Start);
                    // The sites the window read from the user's settings at its start go too (PutBack).
                    _domain.DoCallBack(PutBack);
                }
            }
            try
            {
                _domain.DoCallBack(new Harmony.Tests.Eclipse.Isolated.Guarded(body).Call);
            }
            finally
            {
                _domain.DoCallBack(PutBack);
            }
        }

        // In the window's domain, once the test's jobs have ended (waited for 30 s at most): a properties form the test
        // left open (it covers the whole view, its toolbar and crumbs too, so no later test could take the view home or
        // add a site) closed, the window taken home, and the sites it lists (the one AtSite added, and any the test's
        // jobs added) removed again, so the next test (the first one too: see Run) starts at the home with none. Home
        // comes first: a site removed while the window shows it has the window's configuration listener refresh the
        // location on the provider's job, outside the sidebar's operations, and a Home pressed meanwhile can interleave
        // with that refresh (the toolbar then hidden and the crumbs of no location: no way home for the next test).
        private static void PutBack()
        {
            if (View == null) return;
            JobsEnded();
            PropertiesTests.closeForms();
            if (org.eclipse.core.runtime.jobs.Job.getJobManager().find(null).Length == 0)
                SitesTests.goHome(View);
            OnUi(() =>
            {
                foreach (ISiteConfiguration site in ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(1).toArray().Cast<ISiteConfiguration>().ToArray())
                    ExtensionsHelper.getConfigurationProvider().removeSiteConfiguration(site);
            });
        }

        // In the window's domain: the sidebar view.
        internal static SideBarViewPart View;

        private static void Start()
        {
            string root = Path.Combine(Path.GetTempPath(), "sidebar-window-" + Guid.NewGuid().ToString("N"));
            // K2 integration and the social tab on, as an installation with them has them from the start: provisioned
            // (HKLM Software\Daltedor\Prefs, which the program reads beside the user's settings). The window then makes
            // its K2 tab and its people tab, where a person's card opens, and keeps both settings for its life; the
            // machine's values go back once it is up.
            var provisioned = new[] { "K2Integration", "EnableSocialTab" }.Select(name =>
            {
                var kept = new Harmony.Tests.Programs.KeptKey(Microsoft.Win32.Registry.LocalMachine, Profile.PrefsPath + "\\" + name, "");
                using (var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(Profile.PrefsPath + "\\" + name)) key.SetValue("", "true");
                return kept;
            }).ToList();
            // The OneDrive client is installed (its odopen handler, which the window reads once): it goes back when the
            // process ends.
            var oneDrive = new Harmony.Tests.Programs.KeptKey(Microsoft.Win32.Registry.ClassesRoot, @"odopen\shell\open\command", "");
            AppDomain.CurrentDomain.ProcessExit += (s, e) => oneDrive.Dispose();
            using (var key = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(@"odopen\shell\open\command"))
                key.SetValue("", "\"C:\\Program Files\\Microsoft OneDrive\\OneDrive.exe\" /url:\"%1\"");
            // The configuration area is a new user's, a folder not there yet: the start makes it.
            Directory.CreateDirectory(Path.Combine(root, "workspace"));
            // The domain is left loaded (see Isolated), so it is never unloaded: the process's end is told to every
            // domain, this one too.
            AppDomain.CurrentDomain.ProcessExit += (s, e) =>
            {
                try { Directory.Delete(root, true); } catch (IOException) { }
            };
            // The library path is the folder with the programs beside the engine, as the add-in's start gives it.
            var engine = new Thread(() => EclipseLoader.Program.Main(new[] { "-install", root, "-configuration", Path.Combine(root, "configuration"),
                "-data", Path.Combine(root, "workspace"), "-user", root, "-daltedor.library.path", AppDomain.CurrentDomain.BaseDirectory })) { IsBackground = true };
            engine.SetApartmentState(ApartmentState.STA);
            engine.Start();
            try
            {
                Until(() =>
                {
                    var workbench = org.eclipse.ui.@internal.Workbench.getInstance();
                    workbench?.getDisplay().syncExec(new Runner(() => View = workbench.getActiveWorkbenchWindow()?.getActivePage()?.getActivePart() as SideBarViewPart));
                    return View != null && View.getSharepointExplorer() != null;
                });
            }
            finally
            {
                provisioned.ForEach(kept => kept.Dispose());
            }
        }

        // The view showing the site's home (its libraries), opened as the user opens it: the toolbar's Home, then a
        // double-click on the site's row under the Sites row, expanded. A window with no site gets it first as its user
        // adds it (SitesTests.addSiteInTheWindow), removed again once the test has run (PutBack).
        internal static void AtSite()
        {
            // What an earlier test started in the window ends first (its jobs, then what they hand the UI thread): a
            // refresh after a delete would take the view back to the folder it was at.
            Until(() => org.eclipse.core.runtime.jobs.Job.getJobManager().find(null).Length == 0);
            OnUi(() => { });
            FakeSharePointSite.Instance.Answer(r => null);
            if (ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(1).isEmpty())
                SitesTests.addSiteInTheWindow();
            SitesTests.goHome(View);
            Func<TreeItem> site = () =>
            {
                TreeItem sites = Tree().getItems().FirstOrDefault(i => i.getData() is AllSharePointSitesViewItem);
                if (sites != null && !sites.getExpanded())
                {
                    Tree().notifyListeners(SWT.Expand, new Event { item = sites });
                    sites.setExpanded(true);
                }
                return sites?.getItems().FirstOrDefault(i => (i.getData() as SiteConfigViewItem)?.getConfiguration().getSiteUrl() == FakeSharePointSite.Instance.Site);
            };
            bool shown = false;
            Until(() =>
            {
                OnUi(() => shown = site() != null);
                return shown && org.eclipse.core.runtime.jobs.Job.getJobManager().find(null).Length == 0;
            });
            OnUi(() =>
            {
                TreeItem row = site();
                Tree().setSelection(row);
                Tree().notifyListeners(SWT.Selection, new Event { item = row });
                DoubleClick(row);
            });
            Until(() => Rows().OrderBy(n => n).SequenceEqual(new[] { "Documents", "Shared Documents" }));
        }

        // The view showing the site's library Documents (the library keeps what earlier tests added), opened from the
        // site with a double-click.
        internal static void InLibrary()
        {
            AtSite();
            OnUi(() => DoubleClick(Select("Documents")));
            Until(() => !new[] { "..", "Plans", "a.docx", "budget.xlsx" }.Except(Rows()).Any());
        }

        // The window's jobs ended, waited for 30 s at most and without failing (for put-backs, which go on either way).
        internal static void JobsEnded()
        {
            for (int i = 0; i < 300 && org.eclipse.core.runtime.jobs.Job.getJobManager().find(null).Length > 0; i++) Thread.Sleep(100);
        }

        internal static void Until(Func<bool> done)
        {
            for (int i = 0; i < 300 && !done(); i++) Thread.Sleep(100);
            Assert.True(done(), "The sidebar window did not get there in time; it shows " + string.Join(", ", Rows()) + "; its jobs: " +
                string.Join(", ", org.eclipse.core.runtime.jobs.Job.getJobManager().find(null).Select(j => j.GetType().Name)) + "; its sites: " +
                string.Join(", ", ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(33).toArray().Cast<ISiteConfiguration>().Select(c => c.getSiteUrl())) +
                "; " + State());
        }

        private static string State()
        {
            string state = null;
            OnUi(() => state = "its location: " + View.getNavigationContent().getCurrentLocation()?.getName() + "; its toolbar shown: " +
                View.getSidebarToolbar().getCoolBar().getToolBar().isVisible() + "; its tab: " + View.getSelectedTab()?.GetType().Name);
            return state;
        }

        internal static void OnUi(Action action)
        {
            Exception failure = null;
            View.getSite().getShell().getDisplay().syncExec(new Runner(() => { try { action(); } catch (Exception e) { failure = e; } }));
            if (failure != null) throw new Exception("Failed on the UI thread", failure);
        }

        internal static Tree Tree() => View.getSharepointExplorer().getTree();

        // The names of the rows the documents table shows.
        internal static string[] Rows()
        {
            string[] rows = null;
            OnUi(() => rows = Tree().getItems().Select(i => (i.getData() as BaseViewItem)?.getName()).ToArray());
            return rows;
        }

        // On the UI thread: the row of the item.
        internal static TreeItem Row(string name) => Tree().getItems().First(i => (i.getData() as BaseViewItem)?.getName() == name);

        // On the UI thread: the row of the item, selected as a click selects it.
        internal static TreeItem Select(string name)
        {
            TreeItem row = Row(name);
            Tree().setSelection(row);
            Tree().notifyListeners(SWT.Selection, new Event { item = row });
            return row;
        }

        // On the UI thread: a double-click on the row, as SWT reports one.
        internal static void DoubleClick(TreeItem row)
        {
            int x = row.getBounds().x + 2, y = row.getBounds().y + 2, time = Environment.TickCount;
            foreach (int type in new[] { SWT.MouseDown, SWT.MouseUp, SWT.MouseDown, SWT.MouseDoubleClick, SWT.MouseUp })
                row.getParent().notifyListeners(type, new Event { button = 1, x = x, y = y, time = time++ });
        }

        // On the UI thread: files dragged from another program (a file list, CF_HDROP) onto the row and dropped there, as
        // the system hands the drag to the table's drop target.
        internal static void DropFiles(TreeItem row, params string[] files)
        {
            var target = (org.eclipse.swt.dnd.DropTarget)Tree().getData(org.eclipse.swt.dnd.DND.DROP_TARGET_KEY);
            org.eclipse.swt.dnd.TransferData[] dragged = org.eclipse.swt.dnd.FileTransfer.getInstance().getSupportedTypes();
            org.eclipse.swt.dnd.FileTransfer.getInstance().javaToNative(files, dragged[0]);
            org.eclipse.swt.graphics.Point at = Tree().toDisplay(row.getBounds(1).x + 2, row.getBounds(1).y + 2);
            int effects = org.eclipse.swt.dnd.DND.DROP_COPY | org.eclipse.swt.dnd.DND.DROP_MOVE;
            target.DragEnter(dragged, 0, at.x, at.y, effects);
            Assert.NotEqual(org.eclipse.swt.dnd.DND.DROP_NONE, target.Drop(dragged, 0, at.x, at.y, effects));
        }

        // On the UI thread: a right-click at the point of the table (the menu it shows), then a click on the item.
        internal static void ChooseFromMenu(int x, int y, string text)
        {
            org.eclipse.swt.graphics.Point at = Tree().toDisplay(x, y);
            var detect = new Event { x = at.x, y = at.y };
            Tree().notifyListeners(SWT.MenuDetect, detect);
            Choose(Tree().getMenu(), text);
        }

        // On the UI thread: the menu shown and its item clicked.
        internal static void Choose(Menu menu, string text)
        {
            menu.setVisible(true);
            if ((menu.getStyle() & SWT.DROP_DOWN) != 0) menu.notifyListeners(SWT.Show, new Event());
            MenuItem item = menu.getItems().First(i => i.getText().Replace("&", "") == text);
            Assert.True(item.isEnabled(), text);
            item.notifyListeners(SWT.Selection, new Event());
            if (!menu.isDisposed()) menu.setVisible(false); // (a change of the columns rebuilds the header's menu)
        }

        // On the UI thread: the first control of the type in the composite (that matches).
        internal static T Find<T>(Composite parent, Func<T, bool> match = null) where T : Control
        {
            foreach (Control child in parent.getChildren())
            {
                T found = child is T t && (match == null || match(t)) ? t : child is Composite composite ? Find(composite, match) : null;
                if (found != null) return found;
            }
            return null;
        }

        internal sealed class Runner : java.lang.Object, java.lang.Runnable
        {
            private readonly Action _action;
            internal Runner(Action action) { _action = action; }
            public void run() => _action();
        }
    }
}
