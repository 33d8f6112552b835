// Stand-in for org.eclipse.jface.action.CoolBarManager (JFace): keeps the tool bar contributions of a cool bar

namespace org.eclipse.jface.action
{
    public class CoolBarManager : ContributionManager, ICoolBarManager
    {
        public override void update(bool force)
        {
            foreach (IContributionItem item in getItems()) item.update();
            setDirty(false);
        }
    }
}
