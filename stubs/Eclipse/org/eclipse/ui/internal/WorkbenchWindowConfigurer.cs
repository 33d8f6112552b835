// Stand-in for org.eclipse.ui.internal.WorkbenchWindowConfigurer (the Eclipse workbench): the IWorkbenchWindowConfigurer (and its action bar configurer) of a window
using org.eclipse.swt;
using org.eclipse.jface.action;
using org.eclipse.swt.graphics;
using org.eclipse.ui.application;

namespace org.eclipse.ui.@internal
{
    public sealed class WorkbenchWindowConfigurer : java.lang.Object, IWorkbenchWindowConfigurer
    {
        private readonly WorkbenchWindow window;
        private readonly ActionBarConfigurer actionBarConfigurer;
        internal int shellStyle = SWT.SHELL_TRIM;
        internal string title;
        internal Point initialSize;
        internal bool showCoolBar = true, showMenuBar = true, showStatusLine = true, showProgressIndicator;

        internal WorkbenchWindowConfigurer(WorkbenchWindow window)
        {
            this.window = window;
            actionBarConfigurer = new ActionBarConfigurer(this);
        }

        public IActionBarConfigurer getActionBarConfigurer() => actionBarConfigurer;
        public void setInitialSize(Point initialSize) { this.initialSize = initialSize; }
        public void setShellStyle(int shellStyle) { this.shellStyle = shellStyle; }

        public void setTitle(string title)
        {
            this.title = title;
            org.eclipse.swt.widgets.Shell shell = window.getShell();
            if (shell != null && !shell.isDisposed()) shell.setText(title ?? "");
        }

        public IWorkbenchWindow getWindow() => window;
        public IWorkbenchConfigurer getWorkbenchConfigurer() => window.getWorkbenchImpl().getConfigurer();
        public void setShowCoolBar(bool show) { showCoolBar = show; }
        public void setShowProgressIndicator(bool show) { showProgressIndicator = show; }
        public void setShowStatusLine(bool show) { showStatusLine = show; }

        private sealed class ActionBarConfigurer : java.lang.Object, IActionBarConfigurer
        {
            private readonly WorkbenchWindowConfigurer owner;
            internal ActionBarConfigurer(WorkbenchWindowConfigurer owner) { this.owner = owner; }
            public ICoolBarManager getCoolBarManager() => owner.window.getCoolBarManager();
            public IMenuManager getMenuManager() => owner.window.getMenuManager();
            public IWorkbenchWindowConfigurer getWindowConfigurer() => owner;
            public void registerGlobalAction(IAction action) => owner.window.registerGlobalAction(action);
        }
    }
}
