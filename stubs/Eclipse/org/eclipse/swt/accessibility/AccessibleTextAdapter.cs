// Stand-in for org.eclipse.swt.accessibility.AccessibleTextAdapter (empty AccessibleTextListener).
namespace org.eclipse.swt.accessibility
{
    public abstract class AccessibleTextAdapter : java.lang.Object, AccessibleTextListener
    {
    }
}
