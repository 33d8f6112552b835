// Stand-in for org.eclipse.osgi.internal.resolver.StateImpl (Equinox resolver): the installed bundles as bundle
// descriptions; fragments are not supported, so none has any.
using org.eclipse.osgi.service.resolver;

namespace org.eclipse.osgi.@internal.resolver
{
    public sealed class StateImpl : java.lang.Object, State
    {
        private readonly org.eclipse.osgi.framework.@internal.core.Framework _framework;

        public StateImpl(org.eclipse.osgi.framework.@internal.core.Framework framework) { _framework = framework; }

        public BundleDescription getBundle(long id)
        {
            org.osgi.framework.Bundle bundle = _framework?.getBundle(id);
            return bundle == null ? null : new BundleDescriptionImpl(bundle);
        }
    }
}
