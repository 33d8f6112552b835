// Stand-in for org.eclipse.osgi.internal.serviceregistry.ServiceRegistrationImpl (Equinox service registry): a
// registered service; it is its own ServiceReference.
using org.osgi.framework;

namespace org.eclipse.osgi.@internal.serviceregistry
{
    public sealed class ServiceRegistrationImpl : java.lang.Object, ServiceRegistration, ServiceReference
    {
        private readonly org.eclipse.osgi.framework.@internal.core.Framework _framework;
        private readonly Bundle _bundle;
        private readonly string _clazz;
        private readonly object _service;
        private readonly java.util.Dictionary _properties;
        private volatile bool _registered = true;

        public ServiceRegistrationImpl(org.eclipse.osgi.framework.@internal.core.Framework framework, Bundle bundle, string clazz, object service, java.util.Dictionary properties)
        {
            _framework = framework;
            _bundle = bundle;
            _clazz = clazz;
            _service = service;
            _properties = properties;
        }

        public string getClazz() => _clazz;
        public object getService() => _registered ? _service : null;
        public bool isRegistered() => _registered;

        public Bundle getBundle() => _registered ? _bundle : null;

        public void unregister()
        {
            if (!_registered) throw new java.lang.IllegalStateException("The service has been unregistered");
            _registered = false;
            _framework.removeRegistration(this);
        }
    }
}
