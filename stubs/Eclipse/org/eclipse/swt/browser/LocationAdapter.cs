// Stand-in for org.eclipse.swt.browser.LocationAdapter (empty LocationListener).
namespace org.eclipse.swt.browser
{
    public abstract class LocationAdapter : java.lang.Object, LocationListener
    {
        public virtual void changing(LocationEvent @event) { }
        public virtual void changed(LocationEvent @event) { }
    }
}
