// Stand-in for org.eclipse.jface.action.IMenuListener2 (JFace): also told that a menu is about to hide

namespace org.eclipse.jface.action
{
    public interface IMenuListener2 : IMenuListener
    {
        void menuAboutToHide(IMenuManager manager);
    }
}
