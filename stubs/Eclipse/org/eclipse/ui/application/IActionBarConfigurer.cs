// Stand-in for org.eclipse.ui.application.IActionBarConfigurer (the Eclipse workbench): the menu bar and cool bar an action bar advisor fills
using org.eclipse.jface.action;

namespace org.eclipse.ui.application
{
    public interface IActionBarConfigurer
    {
        ICoolBarManager getCoolBarManager();
        IMenuManager getMenuManager();
        IWorkbenchWindowConfigurer getWindowConfigurer();
        void registerGlobalAction(IAction action);
    }
}
