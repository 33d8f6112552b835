// Stand-in for org.eclipse.swt.internal.SWTEventListener (marker interface of SWT's typed listeners).
namespace org.eclipse.swt.@internal
{
    public interface SWTEventListener : java.util.EventListener
    {
    }
}
