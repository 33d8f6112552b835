// Stand-in for org.eclipse.osgi.framework.adaptor.ClassLoaderDelegate (Equinox adaptor API): the framework side
// a bundle class loader delegates to.
namespace org.eclipse.osgi.framework.adaptor
{
    public interface ClassLoaderDelegate
    {
    }
}
