// Stand-in for org.eclipse.swt.browser.LocationListener.
namespace org.eclipse.swt.browser
{
    public interface LocationListener : org.eclipse.swt.@internal.SWTEventListener
    {
        void changing(LocationEvent @event);
        void changed(LocationEvent @event);
    }
}
