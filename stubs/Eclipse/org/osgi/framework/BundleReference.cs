// Stand-in for org.osgi.framework.BundleReference (OSGi framework API): an object tied to a bundle, e.g. its class loader.
namespace org.osgi.framework
{
    public interface BundleReference
    {
        Bundle getBundle();
    }
}
