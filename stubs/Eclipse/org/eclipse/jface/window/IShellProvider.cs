// Stand-in for org.eclipse.jface.window.IShellProvider (JFace): hands out the shell to parent new windows on
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.window
{
    public interface IShellProvider
    {
        Shell getShell();
    }
}
