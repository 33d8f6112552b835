// Stand-in for org.eclipse.jface.action.ICoolBarManager (JFace): a contribution manager for a cool bar (rows of tool bars)

namespace org.eclipse.jface.action
{
    public interface ICoolBarManager : IContributionManager
    {
    }
}
