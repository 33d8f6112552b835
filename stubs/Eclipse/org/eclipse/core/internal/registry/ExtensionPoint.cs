// Stand-in for org.eclipse.core.internal.registry.ExtensionPoint (Eclipse registry): a declared extension point
// and the extensions contributed to it.
using System.Collections.Generic;
using System.Linq;
using org.eclipse.core.runtime;

namespace org.eclipse.core.@internal.registry
{
    public sealed class ExtensionPoint : java.lang.Object, IExtensionPoint
    {
        private readonly string _uniqueId;
        private readonly string _namespace;
        private readonly List<Extension> _extensions = new List<Extension>();

        internal ExtensionPoint(string uniqueId, string ns)
        {
            _uniqueId = uniqueId;
            _namespace = ns;
        }

        internal void add(Extension extension) => _extensions.Add(extension);

        public IConfigurationElement[] getConfigurationElements() => _extensions.SelectMany(e => e.getConfigurationElements()).ToArray();
        public IExtension[] getExtensions() => _extensions.ToArray<IExtension>();
        public override string toString() => _uniqueId;
    }
}
