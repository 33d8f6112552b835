// Stand-in for org.eclipse.ui.WorkbenchException (the Eclipse workbench): a workbench operation that failed
using org.eclipse.core.runtime;

namespace org.eclipse.ui
{
    public class WorkbenchException : CoreException
    {
        public WorkbenchException(string message) : base(new Status(IStatus.ERROR, PlatformUI.PLUGIN_ID, 0, message, null)) { }

        public WorkbenchException(string message, global::System.Exception nestedException)
            : base(new Status(IStatus.ERROR, PlatformUI.PLUGIN_ID, 0, message, nestedException)) { }

        public WorkbenchException(IStatus status) : base(status) { }
    }
}
