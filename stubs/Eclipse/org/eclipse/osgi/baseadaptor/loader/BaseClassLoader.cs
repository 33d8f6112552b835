// Stand-in for org.eclipse.osgi.baseadaptor.loader.BaseClassLoader (Equinox base adaptor): a bundle class loader
// made by a ClassLoadingHook or the adaptor.
namespace org.eclipse.osgi.baseadaptor.loader
{
    public interface BaseClassLoader : org.eclipse.osgi.framework.adaptor.BundleClassLoader
    {
    }
}
