// Stand-in for org.osgi.framework.BundleContext (OSGi framework API): a bundle's view of the framework.
namespace org.osgi.framework
{
    public interface BundleContext
    {
        Bundle getBundle();
        Bundle[] getBundles();
        object getService(ServiceReference reference);
        ServiceReference getServiceReference(string clazz);
        ServiceRegistration registerService(string clazz, object service, java.util.Dictionary properties);
        bool ungetService(ServiceReference reference);
    }
}
