// Stand-in for org.eclipse.osgi.baseadaptor.hooks.ClassLoadingHook (Equinox base adaptor): may make a bundle's
// class loader; null leaves it to the next hook or the adaptor.
using org.eclipse.osgi.baseadaptor.loader;
using org.eclipse.osgi.framework.adaptor;

namespace org.eclipse.osgi.baseadaptor.hooks
{
    public interface ClassLoadingHook
    {
        BaseClassLoader createClassLoader(java.lang.ClassLoader parent, ClassLoaderDelegate @delegate, BundleProtectionDomain domain, BaseData data, string[] bundleclasspath);
        void initializedClassLoader(BaseClassLoader baseClassLoader, BaseData data);
    }
}
