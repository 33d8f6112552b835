// Stand-in for org.eclipse.swt.accessibility.AccessibleTextListener.
namespace org.eclipse.swt.accessibility
{
    public interface AccessibleTextListener : org.eclipse.swt.@internal.SWTEventListener
    {
    }
}
