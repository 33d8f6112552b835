// Stand-in for org.eclipse.jface.action.IMenuListener (JFace): told that a menu is about to show

namespace org.eclipse.jface.action
{
    public interface IMenuListener
    {
        void menuAboutToShow(IMenuManager manager);
    }
}
