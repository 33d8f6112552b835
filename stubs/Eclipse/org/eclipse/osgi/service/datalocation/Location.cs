// Stand-in for org.eclipse.osgi.service.datalocation.Location (Equinox): a data area (install, configuration,
// user, instance) given by a file: URL.
namespace org.eclipse.osgi.service.datalocation
{
    public interface Location
    {
        java.net.URL getURL();
    }
}
