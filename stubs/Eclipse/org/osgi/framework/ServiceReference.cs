// Stand-in for org.osgi.framework.ServiceReference (OSGi framework API): a handle on a registered service.
namespace org.osgi.framework
{
    public interface ServiceReference
    {
    }
}
