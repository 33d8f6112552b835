// Stand-in for org.eclipse.osgi.internal.loader.BundleLoader (Equinox): the framework side of a bundle's class
// loading, handed to class loaders as their ClassLoaderDelegate.
using org.eclipse.osgi.framework.adaptor;

namespace org.eclipse.osgi.@internal.loader
{
    public sealed class BundleLoader : java.lang.Object, ClassLoaderDelegate
    {
        private readonly BundleData _data;

        public BundleLoader(BundleData data) { _data = data; }
    }
}
