// Stand-in for org.eclipse.jface.action.IMenuCreator (JFace): makes the drop-down menu of a drop-down action
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.action
{
    public interface IMenuCreator
    {
        void dispose();
        Menu getMenu(Control parent);
        Menu getMenu(Menu parent);
    }
}
