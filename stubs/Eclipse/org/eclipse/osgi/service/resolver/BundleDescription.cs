// Stand-in for org.eclipse.osgi.service.resolver.BundleDescription (Equinox resolver API): one bundle of the State.
namespace org.eclipse.osgi.service.resolver
{
    public interface BundleDescription
    {
        long getBundleId();
        BundleDescription[] getFragments();
    }
}
