// Stand-in for org.eclipse.jface.window.SameShellProvider (JFace): an IShellProvider that always answers one shell
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.window
{
    public class SameShellProvider : java.lang.Object, IShellProvider
    {
        private readonly Shell shell;

        public SameShellProvider(Shell sh) { shell = sh; }

        public virtual Shell getShell() => shell;
    }
}
