// Stand-in for org.eclipse.swt.accessibility.AccessibleControlListener.
namespace org.eclipse.swt.accessibility
{
    public interface AccessibleControlListener : org.eclipse.swt.@internal.SWTEventListener
    {
    }
}
