// Stand-in for org.eclipse.core.internal.registry.Extension (Eclipse registry): one <extension> of a plugin.xml.
using org.eclipse.core.runtime;

namespace org.eclipse.core.@internal.registry
{
    public sealed class Extension : java.lang.Object, IExtension
    {
        private readonly string _namespace;
        private readonly string _simpleId;
        private readonly string _label;
        private readonly string _pointId;
        private IConfigurationElement[] _elements = new IConfigurationElement[0];

        internal Extension(string ns, string simpleId, string label, string pointId)
        {
            _namespace = ns;
            _simpleId = simpleId;
            _label = label;
            _pointId = pointId;
        }

        internal void setElements(IConfigurationElement[] elements) { _elements = elements; }

        public IConfigurationElement[] getConfigurationElements() => (IConfigurationElement[])_elements.Clone();
        public string getExtensionPointUniqueIdentifier() => _pointId;
        public string getUniqueIdentifier() => _simpleId == null ? null : _namespace + "." + _simpleId;
        public override string toString() => _pointId + " from " + _namespace;
    }
}
