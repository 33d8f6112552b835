// Stand-in for org.osgi.framework.ServiceRegistration (OSGi framework API): the registrar's handle on a service.
namespace org.osgi.framework
{
    public interface ServiceRegistration
    {
    }
}
