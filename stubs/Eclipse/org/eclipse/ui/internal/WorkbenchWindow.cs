// Stand-in for org.eclipse.ui.internal.WorkbenchWindow (the Eclipse workbench): a workbench window: its shell, menu bar, page and the advisors that shape them
using org.eclipse.swt;
using System.Collections.Generic;
using org.eclipse.jface.action;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using org.eclipse.ui.application;

namespace org.eclipse.ui.@internal
{
    public class WorkbenchWindow : java.lang.Object, IWorkbenchWindow
    {
        private readonly Workbench workbench;
        private readonly int number;
        private readonly WorkbenchWindowConfigurer windowConfigurer;
        private readonly MenuManager menuManager = new MenuManager("MenuBar", "org.eclipse.ui.main.menu");
        private readonly CoolBarManager coolBarManager = new CoolBarManager();
        private readonly Dictionary<string, IAction> globalActions = new Dictionary<string, IAction>();
        private readonly List<WorkbenchPage> pages = new List<WorkbenchPage>();
        private readonly WindowSelectionService selectionService;
        private readonly org.eclipse.core.runtime.ListenerList perspectiveListeners = new org.eclipse.core.runtime.ListenerList();
        private WorkbenchWindowAdvisor windowAdvisor;
        private ActionBarAdvisor actionBarAdvisor;
        private Shell shell;
        private Composite pageComposite;
        private ProgressRegion progressRegion;
        private WorkbenchPage activePage;
        private bool closing;

        internal WorkbenchWindow(Workbench workbench, int number)
        {
            this.workbench = workbench;
            this.number = number;
            windowConfigurer = new WorkbenchWindowConfigurer(this);
            selectionService = new WindowSelectionService();
        }

        internal Workbench getWorkbenchImpl() => workbench;

        public IWorkbench getWorkbench() => workbench;

        public Shell getShell() => shell;

        internal MenuManager getMenuManager() => menuManager;

        internal ICoolBarManager getCoolBarManager() => coolBarManager;

        internal void registerGlobalAction(IAction action)
        {
            if (action.getId() != null) globalActions[action.getId()] = action;
        }

        /// <summary>The window advisor's pre-open step, the shell, the action bars, the contents and the page.</summary>
        internal void create(string perspectiveId, org.eclipse.core.runtime.IAdaptable input)
        {
            windowAdvisor = workbench.getAdvisor().createWorkbenchWindowAdvisor(windowConfigurer);
            windowAdvisor.preWindowOpen();
            shell = new Shell(workbench.getDisplay(), windowConfigurer.shellStyle);
            shell.setData(this);
            if (windowConfigurer.title != null) shell.setText(windowConfigurer.title);
            if (org.eclipse.jface.window.Window.getDefaultImage() != null) shell.setImages(org.eclipse.jface.window.Window.getDefaultImages());
            shell.addShellListener(new ShellEvents(this));
            actionBarAdvisor = windowAdvisor.createActionBarAdvisor(windowConfigurer.getActionBarConfigurer());
            actionBarAdvisor.fillActionBars(ActionBarAdvisor.FILL_MENU_BAR | ActionBarAdvisor.FILL_COOL_BAR | ActionBarAdvisor.FILL_STATUS_LINE);
            if (windowConfigurer.showMenuBar) shell.setMenuBar(menuManager.createMenuBar(shell));
            windowAdvisor.createWindowContents(shell);
            if (pageComposite == null) createDefaultContents(shell);
            windowAdvisor.postWindowCreate();
            var page = new WorkbenchPage(this, perspectiveId, input, pageComposite);
            pages.Add(page);
            activePage = page;
            page.createViews();
            Point size = windowConfigurer.initialSize;
            if (size != null) shell.setSize(size);
            shell.layout();
        }

        /// <summary>The standard contents: the page area filling the window, and the progress region when asked for.</summary>
        internal void createDefaultContents(Shell shell)
        {
            shell.setLayout(new GridLayout(1, false) { marginWidth = 0, marginHeight = 0, verticalSpacing = 0 });
            pageComposite = new Composite(shell, SWT.NONE);
            pageComposite.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
            pageComposite.setLayout(new FillLayout());
            if (windowConfigurer.showProgressIndicator) progressRegion = new ProgressRegion(shell);
        }

        internal void open()
        {
            shell.open();
            windowAdvisor.postWindowOpen();
            activePage?.activateFirstPart();
            activePage?.firePerspectiveActivated();
        }

        public ProgressRegion getProgressRegion() => progressRegion;

        public void showHeapStatus(bool selection) { }

        public void setFastViewBarVisible(bool visible) { }

        public IWorkbenchPage getActivePage() => activePage;

        public void addPerspectiveListener(IPerspectiveListener listener) => perspectiveListeners.add(listener);

        internal object[] getPerspectiveListeners() => perspectiveListeners.getListeners();

        /// <summary>Runs the work (forked: on another thread while events are dispatched) with the window busy.</summary>
        public void run(bool fork, bool cancelable, org.eclipse.jface.operation.IRunnableWithProgress runnable) =>
            org.eclipse.jface.operation.ModalContext.run(runnable, fork, new org.eclipse.core.runtime.NullProgressMonitor(), shell.getDisplay());

        public IWorkbenchPage[] getPages() => pages.ToArray();

        public void setActivePage(IWorkbenchPage page)
        {
            if (!(page is WorkbenchPage p) || !pages.Contains(p) || p == activePage) return;
            activePage = p;
            p.firePerspectiveActivated();
        }

        public ISelectionService getSelectionService() => selectionService;

        public object getService(java.lang.Class api) => workbench.getService(api);

        private sealed class ShellEvents : ShellAdapter
        {
            private readonly WorkbenchWindow owner;
            internal ShellEvents(WorkbenchWindow owner) { this.owner = owner; }

            /// <summary>The window advisor may keep the shell open (for example, only hide it).</summary>
            public override void shellClosed(ShellEvent e)
            {
                e.doit = false;
                if (owner.windowAdvisor.preWindowShellClose()) owner.close();
            }

            public override void shellActivated(ShellEvent e) => owner.workbench.setActiveWindow(owner);
        }

        public bool close()
        {
            if (closing) return true;
            hardClose();
            return true;
        }

        /// <summary>Closes the pages (disposing their parts), tells the window advisor and disposes the shell.</summary>
        internal void hardClose()
        {
            if (closing) return;
            closing = true;
            foreach (WorkbenchPage p in pages) p.dispose();
            pages.Clear();
            activePage = null;
            try { windowAdvisor?.postWindowClose(); }
            finally
            {
                actionBarAdvisor?.dispose();
                windowAdvisor?.dispose();
                menuManager.dispose();
                if (shell != null && !shell.isDisposed()) shell.dispose();
                workbench.windowClosed(this);
            }
        }

        internal void selectionChanged(IWorkbenchPart part, org.eclipse.jface.viewers.ISelection selection) => selectionService.fire(part, selection);

        /// <summary>The region of the window that shows the progress of background jobs.</summary>
        public sealed class ProgressRegion : java.lang.Object
        {
            private readonly Composite region;

            internal ProgressRegion(Composite parent)
            {
                region = new Composite(parent, SWT.NONE);
                region.setLayoutData(new GridData(SWT.FILL, SWT.CENTER, true, false));
            }

            public Control getControl() => region;
        }

        /// <summary>Passes the selection of the window's parts to its post-selection listeners.</summary>
        private sealed class WindowSelectionService : java.lang.Object, ISelectionService
        {
            private readonly org.eclipse.core.runtime.ListenerList postListeners = new org.eclipse.core.runtime.ListenerList();
            public void addPostSelectionListener(ISelectionListener listener) => postListeners.add(listener);
            public void removePostSelectionListener(ISelectionListener listener) => postListeners.remove(listener);

            internal void fire(IWorkbenchPart part, org.eclipse.jface.viewers.ISelection selection)
            {
                foreach (ISelectionListener l in postListeners.getListeners()) l.selectionChanged(part, selection);
            }
        }
    }
}
