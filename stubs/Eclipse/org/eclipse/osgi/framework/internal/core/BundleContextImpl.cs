// Stand-in for org.eclipse.osgi.framework.internal.core.BundleContextImpl (Equinox): a bundle's context, valid
// while the bundle is started.
using org.osgi.framework;

namespace org.eclipse.osgi.framework.@internal.core
{
    public class BundleContextImpl : java.lang.Object, BundleContext
    {
        private readonly AbstractBundle _bundle;

        internal BundleContextImpl(AbstractBundle bundle) { _bundle = bundle; }

        private Framework framework => _bundle.getFramework();

        public Bundle getBundle() => _bundle;
        public Bundle[] getBundles() => framework.getBundles();
        public object getService(ServiceReference reference) => framework.getService(reference);
        public ServiceReference getServiceReference(string clazz) => framework.getServiceReference(clazz);
        public ServiceRegistration registerService(string clazz, object service, java.util.Dictionary properties) =>
            framework.registerService(_bundle, clazz, service, properties);
        public bool ungetService(ServiceReference reference) => reference is org.eclipse.osgi.@internal.serviceregistry.ServiceRegistrationImpl r && r.isRegistered();
    }
}
