// Stand-in for org.eclipse.core.runtime.IConfigurationElement (Eclipse runtime): one XML element of an extension.
namespace org.eclipse.core.runtime
{
    public interface IConfigurationElement
    {
        object createExecutableExtension(string propertyName);
        string getAttribute(string name);
        IConfigurationElement[] getChildren(string name);
        string getName();
        string getNamespaceIdentifier();
    }
}
