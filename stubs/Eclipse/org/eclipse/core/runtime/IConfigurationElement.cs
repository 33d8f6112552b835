// Stand-in for org.eclipse.core.runtime.IConfigurationElement (Eclipse runtime): one XML element of an extension.
namespace org.eclipse.core.runtime
{
    public interface IConfigurationElement
    {
        object createExecutableExtension(string propertyName);
        string getAttribute(string name);
        string[] getAttributeNames();
        IConfigurationElement[] getChildren();
        IConfigurationElement[] getChildren(string name);
        IExtension getDeclaringExtension();
        string getName();
        string getNamespaceIdentifier();
        object getParent();
        string getValue();
        bool isValid();
    }
}
