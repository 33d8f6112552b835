// Stand-in for org.eclipse.core.runtime.IExtensionPoint (Eclipse runtime): a declared extension point.
namespace org.eclipse.core.runtime
{
    public interface IExtensionPoint
    {
        IConfigurationElement[] getConfigurationElements();
        IExtension[] getExtensions();
    }
}
