// Stand-in for org.eclipse.ui.IActionDelegate (the Eclipse workbench): the code behind an action contributed in plugin.xml
using org.eclipse.jface.action;
using org.eclipse.jface.viewers;

namespace org.eclipse.ui
{
    public interface IActionDelegate
    {
        void run(IAction action);
        void selectionChanged(IAction action, ISelection selection);
    }
}
