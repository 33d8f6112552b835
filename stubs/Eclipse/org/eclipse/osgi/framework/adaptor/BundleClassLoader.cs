// Stand-in for org.eclipse.osgi.framework.adaptor.BundleClassLoader (Equinox adaptor API): the class loader of a bundle.
namespace org.eclipse.osgi.framework.adaptor
{
    public interface BundleClassLoader
    {
        void attachFragment(BundleData bundledata, java.security.ProtectionDomain domain, string[] classpath);
        void close();
        java.net.URL getResource(string name);
        void initialize();
        java.lang.Class loadClass(string name);
    }
}
