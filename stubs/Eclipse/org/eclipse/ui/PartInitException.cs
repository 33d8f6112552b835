// Stand-in for org.eclipse.ui.PartInitException (the Eclipse workbench): a part that could not be made or initialized
using org.eclipse.core.runtime;

namespace org.eclipse.ui
{
    public class PartInitException : WorkbenchException
    {
        public PartInitException(string message) : base(message) { }

        public PartInitException(string message, global::System.Exception nestedException) : base(message, nestedException) { }

        public PartInitException(IStatus status) : base(status) { }
    }
}
