// Stand-in for org.eclipse.core.runtime.IAdapterManager (Eclipse runtime): the registry of adapter factories.
namespace org.eclipse.core.runtime
{
    public interface IAdapterManager
    {
        object getAdapter(object adaptable, java.lang.Class adapterType);
    }
}
