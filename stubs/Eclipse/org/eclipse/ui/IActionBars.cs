// Stand-in for org.eclipse.ui.IActionBars (the Eclipse workbench): a part's menu, tool bar and global action handlers
using org.eclipse.jface.action;

namespace org.eclipse.ui
{
    public interface IActionBars
    {
        IAction getGlobalActionHandler(string actionId);
        IMenuManager getMenuManager();
        void setGlobalActionHandler(string actionId, IAction handler);
        void updateActionBars();
    }
}
