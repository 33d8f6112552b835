// Stand-in for org.eclipse.core.runtime.IExtension (Eclipse runtime): one contribution to an extension point.
namespace org.eclipse.core.runtime
{
    public interface IExtension
    {
        IConfigurationElement[] getConfigurationElements();
        string getUniqueIdentifier();
    }
}
