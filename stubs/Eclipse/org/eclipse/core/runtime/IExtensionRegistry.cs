// Stand-in for org.eclipse.core.runtime.IExtensionRegistry (Eclipse runtime): the extension points and
// extensions of all installed bundles.
namespace org.eclipse.core.runtime
{
    public interface IExtensionRegistry
    {
        IConfigurationElement[] getConfigurationElementsFor(string extensionPointId);
        IExtension getExtension(string extensionId);
        IExtensionPoint getExtensionPoint(string extensionPointId);
    }
}
