// Stand-in for org.eclipse.core.internal.registry.ConfigurationElement (Eclipse registry): the data of one XML
// element. Its attributes and text are kept in one array: name, value, name, value, ... and, when the element has
// text, the text last.
namespace org.eclipse.core.@internal.registry
{
    public class ConfigurationElement : java.lang.Object
    {
        private readonly org.osgi.framework.Bundle _contributor;
        private readonly string _name;
        private readonly string[] _propertiesAndValue;
        private readonly object _parent;
        private ConfigurationElementHandle[] _children = new ConfigurationElementHandle[0];

        internal ConfigurationElement(org.osgi.framework.Bundle contributor, string name, string[] propertiesAndValue, object parent)
        {
            _contributor = contributor;
            _name = name;
            _propertiesAndValue = propertiesAndValue;
            _parent = parent;
        }

        internal org.osgi.framework.Bundle getContributor() => _contributor;
        internal string getName() => _name;
        internal ConfigurationElementHandle[] getChildren() => _children;
        internal void setChildren(ConfigurationElementHandle[] children) { _children = children; }
        private string[] getPropertiesAndValue() => _propertiesAndValue;

        internal string getAttribute(string name)
        {
            for (int i = 0; i + 1 < _propertiesAndValue.Length; i += 2)
                if (_propertiesAndValue[i] == name) return _propertiesAndValue[i + 1];
            return null;
        }
    }
}
