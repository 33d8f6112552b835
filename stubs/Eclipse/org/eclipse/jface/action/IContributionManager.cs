// Stand-in for org.eclipse.jface.action.IContributionManager (JFace): an ordered list of contribution items, grouped by markers

namespace org.eclipse.jface.action
{
    public interface IContributionManager
    {
        void add(IAction action);
        void add(IContributionItem item);
        void appendToGroup(string groupName, IAction action);
        void appendToGroup(string groupName, IContributionItem item);
        IContributionItem find(string id);
        IContributionItem[] getItems();
        bool isEmpty();
        void markDirty();
        IContributionItem remove(string id);
        IContributionItem remove(IContributionItem item);
        void removeAll();
        void update(bool force);
    }
}
