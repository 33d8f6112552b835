// Stand-in for org.eclipse.osgi.internal.resolver.BundleDescriptionImpl (Equinox resolver): one bundle of the State.
using org.eclipse.osgi.service.resolver;

namespace org.eclipse.osgi.@internal.resolver
{
    public sealed class BundleDescriptionImpl : java.lang.Object, BundleDescription
    {
        private readonly org.osgi.framework.Bundle _bundle;

        public BundleDescriptionImpl(org.osgi.framework.Bundle bundle) { _bundle = bundle; }

        public long getBundleId() => _bundle.getBundleId();
        public BundleDescription[] getFragments() => new BundleDescription[0];
    }
}
