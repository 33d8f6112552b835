// Stand-in for org.eclipse.core.runtime.IAdapterFactory (Eclipse runtime): makes adapters for registered types.
namespace org.eclipse.core.runtime
{
    public interface IAdapterFactory
    {
        object getAdapter(object adaptableObject, java.lang.Class adapterType);
        java.lang.Class[] getAdapterList();
    }
}
