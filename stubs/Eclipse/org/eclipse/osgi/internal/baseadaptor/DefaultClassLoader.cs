// Stand-in for org.eclipse.osgi.internal.baseadaptor.DefaultClassLoader (Equinox base adaptor): the bundle class
// loader used when no hook makes one. Classes are found by Java name among the loaded assemblies; resources are
// the bundle's entries.
using org.eclipse.osgi.baseadaptor;
using org.eclipse.osgi.framework.adaptor;

namespace org.eclipse.osgi.@internal.baseadaptor
{
    public class DefaultClassLoader : java.lang.ClassLoader, org.eclipse.osgi.baseadaptor.loader.BaseClassLoader
    {
        private readonly BaseData _data;

        public DefaultClassLoader(java.lang.ClassLoader parent, BaseData data) : base(parent)
        {
            _data = data;
        }

        protected override java.lang.Class findClass(string name) => java.lang.Class.forName(name);
        protected override java.net.URL findResource(string name) => _data.getEntry(name);

        public void attachFragment(BundleData bundledata, java.security.ProtectionDomain domain, string[] classpath) { }
        public void close() { }
        public void initialize() { }
    }
}
