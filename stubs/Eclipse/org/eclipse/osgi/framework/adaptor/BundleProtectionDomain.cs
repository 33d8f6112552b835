// Stand-in for org.eclipse.osgi.framework.adaptor.BundleProtectionDomain (Equinox adaptor API): the protection
// domain of a bundle; only passed through.
namespace org.eclipse.osgi.framework.adaptor
{
    public class BundleProtectionDomain : java.security.ProtectionDomain
    {
    }
}
