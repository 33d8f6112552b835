// Stand-in for org.eclipse.osgi.service.resolver.State (Equinox resolver API): the resolver's view of the
// installed bundles.
namespace org.eclipse.osgi.service.resolver
{
    public interface State
    {
        BundleDescription getBundle(long id);
    }
}
