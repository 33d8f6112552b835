// Stand-in for org.eclipse.swt.accessibility.AccessibleListener.
namespace org.eclipse.swt.accessibility
{
    public interface AccessibleListener : org.eclipse.swt.@internal.SWTEventListener
    {
        void getName(AccessibleEvent e);
        void getHelp(AccessibleEvent e);
        void getKeyboardShortcut(AccessibleEvent e);
        void getDescription(AccessibleEvent e);
    }
}
