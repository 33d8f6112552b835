// Stand-in for org.eclipse.ui.application.WorkbenchAdvisor (the Eclipse workbench): the application's say in the workbench's lifecycle: start-up, windows and shut-down
using org.eclipse.swt.widgets;

namespace org.eclipse.ui.application
{
    public abstract class WorkbenchAdvisor : java.lang.Object
    {
        private IWorkbenchConfigurer workbenchConfigurer;

        protected WorkbenchAdvisor() { }

        /// <summary>Called by the workbench before initialize.</summary>
        internal void internalBasicInitialize(IWorkbenchConfigurer configurer)
        {
            if (workbenchConfigurer != null) throw new java.lang.IllegalStateException();
            workbenchConfigurer = configurer;
        }

        public virtual void initialize(IWorkbenchConfigurer configurer) { }

        protected internal virtual IWorkbenchConfigurer getWorkbenchConfigurer() => workbenchConfigurer;

        public virtual void preStartup() { }

        public virtual void postStartup() { }

        public virtual bool preShutdown() => true;

        public virtual void postShutdown() { }

        public abstract WorkbenchWindowAdvisor createWorkbenchWindowAdvisor(IWorkbenchWindowConfigurer configurer);

        public abstract string getInitialWindowPerspectiveId();

        public virtual org.eclipse.core.runtime.IAdaptable getDefaultPageInput() => null;

        /// <summary>Opens the first window on the initial perspective; false would end the workbench.</summary>
        public virtual bool openWindows()
        {
            getWorkbenchConfigurer().getWorkbench().openWorkbenchWindow(getInitialWindowPerspectiveId(), getDefaultPageInput());
            return true;
        }

        public virtual void eventLoopException(global::System.Exception exception) =>
            java.util.logging.Logger.getLogger(PlatformUI.PLUGIN_ID).log(java.util.logging.Level.SEVERE, "Unhandled event loop exception", exception);

        public virtual void eventLoopIdle(Display display) => display.sleep();
    }
}
