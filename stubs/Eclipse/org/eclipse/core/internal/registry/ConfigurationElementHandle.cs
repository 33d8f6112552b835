// Stand-in for org.eclipse.core.internal.registry.ConfigurationElementHandle (Eclipse registry): the
// IConfigurationElement handed out for a ConfigurationElement. createExecutableExtension loads the class named by
// the attribute ("class" or "class:data", or a child element of that name with a class attribute and <parameter
// name= value=> children) through the contributing bundle, starting that bundle if needed, and passes the
// initialization data to an IExecutableExtension.
using System.Linq;
using org.eclipse.core.runtime;

namespace org.eclipse.core.@internal.registry
{
    public class ConfigurationElementHandle : java.lang.Object, IConfigurationElement
    {
        private readonly ConfigurationElement _element;

        internal ConfigurationElementHandle(ConfigurationElement element) { _element = element; }

        protected internal virtual ConfigurationElement getConfigurationElement() => _element;

        public string getAttribute(string name) => _element.getAttribute(name);
        public IConfigurationElement[] getChildren(string name) => _element.getChildren().Where(c => c.getName() == name).ToArray<IConfigurationElement>();
        public string getName() => _element.getName();
        public string getNamespaceIdentifier() => _element.getContributor().getSymbolicName();

        public object createExecutableExtension(string propertyName)
        {
            string className = getAttribute(propertyName);
            object data = null;
            if (className == null)
            {
                IConfigurationElement child = getChildren(propertyName).FirstOrDefault();
                className = child?.getAttribute("class");
                if (child != null)
                {
                    var parameters = new java.util.Hashtable();
                    foreach (IConfigurationElement parameter in child.getChildren("parameter"))
                        parameters.put(parameter.getAttribute("name"), parameter.getAttribute("value"));
                    if (parameters.size() > 0) data = parameters;
                }
            }
            if (className == null) throw failure("No class attribute \"" + propertyName + "\"", null);
            int colon = className.IndexOf(':');
            if (colon >= 0)
            {
                data = className.Substring(colon + 1).Trim();
                className = className.Substring(0, colon);
            }
            className = className.Trim();

            org.osgi.framework.Bundle contributor = _element.getContributor();
            object result;
            try
            {
                if (contributor.getState() != org.osgi.framework.Bundle.ACTIVE && org.eclipse.osgi.framework.@internal.core.Framework.getCurrent() != null)
                    contributor.start(org.osgi.framework.Bundle.START_TRANSIENT);
                result = contributor.loadClass(className).newInstance();
            }
            catch (global::System.Exception e)
            {
                throw failure("Plug-in \"" + contributor.getSymbolicName() + "\" was unable to instantiate class \"" + className + "\".", e);
            }
            if (result is IExecutableExtension executable) executable.setInitializationData(this, propertyName, data);
            return result;
        }

        private CoreException failure(string message, global::System.Exception cause) =>
            new CoreException(new Status(IStatus.ERROR, "org.eclipse.equinox.registry", 1, message, cause));

        public override bool equals(object obj) => obj is ConfigurationElementHandle h && h._element == _element;
        public override int hashCode() => _element.hashCode();
    }
}
