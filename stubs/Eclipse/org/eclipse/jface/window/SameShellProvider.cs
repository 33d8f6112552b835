// Stand-in for org.eclipse.jface.window.SameShellProvider (JFace): an IShellProvider that always answers one shell (or the shell of a control)
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.window
{
    public class SameShellProvider : java.lang.Object, IShellProvider
    {
        private readonly Shell shell;
        private readonly Control target;

        public SameShellProvider(Shell sh) { shell = sh; }

        public SameShellProvider(Control targetControl) { target = targetControl; }

        public virtual Shell getShell() => target != null ? (target.isDisposed() ? null : target.getShell()) : shell;
    }
}
