// Stand-in for org.eclipse.jface.action.IMenuManager (JFace): a contribution manager for a menu

namespace org.eclipse.jface.action
{
    public interface IMenuManager : IContributionManager, IContributionItem
    {
        void addMenuListener(IMenuListener listener);
        void removeMenuListener(IMenuListener listener);
        IMenuManager findMenuUsingPath(string path);
        IContributionItem findUsingPath(string path);
        void setRemoveAllWhenShown(bool removeAll);
        void updateAll(bool force);
    }
}
