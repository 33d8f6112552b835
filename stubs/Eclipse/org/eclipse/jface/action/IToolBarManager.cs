// Stand-in for org.eclipse.jface.action.IToolBarManager (JFace): a contribution manager for a tool bar

namespace org.eclipse.jface.action
{
    public interface IToolBarManager : IContributionManager
    {
    }
}
