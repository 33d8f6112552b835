// Stand-in for org.eclipse.core.runtime.IAdaptable (Eclipse runtime): an object that can hand out adapters.
namespace org.eclipse.core.runtime
{
    public interface IAdaptable
    {
        object getAdapter(java.lang.Class adapter);
    }
}
