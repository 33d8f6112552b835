// Stand-in for org.eclipse.jface.action.IContributionItem (JFace): an entry a contribution manager puts into a menu or tool bar
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.action
{
    public interface IContributionItem
    {
        void dispose();
        void fill(Menu parent, int index);
        void fill(ToolBar parent, int index);
        string getId();
        bool isDirty();
        bool isEnabled();
        bool isGroupMarker();
        bool isSeparator();
        bool isVisible();
        void setParent(IContributionManager parent);
        void setVisible(bool visible);
        void update();
    }
}
