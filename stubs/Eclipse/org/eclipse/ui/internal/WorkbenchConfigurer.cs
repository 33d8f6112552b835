// Stand-in for org.eclipse.ui.internal.WorkbenchConfigurer (the Eclipse workbench): the IWorkbenchConfigurer handed to the workbench advisor
using org.eclipse.ui.application;

namespace org.eclipse.ui.@internal
{
    public sealed class WorkbenchConfigurer : java.lang.Object, IWorkbenchConfigurer
    {
        private readonly Workbench workbench;
        private bool exitOnLastWindowClose = true;
        private bool saveAndRestore;

        internal WorkbenchConfigurer(Workbench workbench) { this.workbench = workbench; }

        public bool getExitOnLastWindowClose() => exitOnLastWindowClose;
        public void setExitOnLastWindowClose(bool enabled) { exitOnLastWindowClose = enabled; }
        public void setSaveAndRestore(bool enabled) { saveAndRestore = enabled; }
        public IWorkbench getWorkbench() => workbench;
    }
}
