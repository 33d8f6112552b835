// Stand-in for org.eclipse.ui.application.WorkbenchWindowAdvisor (the Eclipse workbench): the application's say in a window's lifecycle: before and after it is created, opened and closed
using org.eclipse.swt.widgets;

namespace org.eclipse.ui.application
{
    public class WorkbenchWindowAdvisor : java.lang.Object
    {
        private readonly IWorkbenchWindowConfigurer windowConfigurer;

        public WorkbenchWindowAdvisor(IWorkbenchWindowConfigurer configurer) { windowConfigurer = configurer; }

        protected internal virtual IWorkbenchWindowConfigurer getWindowConfigurer() => windowConfigurer;

        public virtual void preWindowOpen() { }

        public virtual ActionBarAdvisor createActionBarAdvisor(IActionBarConfigurer configurer) => new ActionBarAdvisor(configurer);

        /// <summary>Makes the window's standard contents: the page area (and the progress region when shown).</summary>
        public virtual void createWindowContents(Shell shell) =>
            ((org.eclipse.ui.@internal.WorkbenchWindow)windowConfigurer.getWindow()).createDefaultContents(shell);

        public virtual void postWindowCreate() { }

        public virtual void postWindowOpen() { }

        public virtual bool preWindowShellClose() => true;

        public virtual void postWindowClose() { }

        public virtual void dispose() { }
    }
}
