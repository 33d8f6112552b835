// Stand-in for org.eclipse.core.internal.registry.ExtensionRegistry (Eclipse registry): the extension points and
// extensions read from each bundle's plugin.xml. Extension point ids are qualified with the declaring bundle's
// symbolic name; an extension's "point" is taken as given when it holds a dot, else qualified the same way.
// Attribute values "%key" are translated through the bundle's localization (plugin.properties).
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using org.eclipse.core.runtime;
using org.osgi.framework;

namespace org.eclipse.core.@internal.registry
{
    public sealed class ExtensionRegistry : java.lang.Object, IExtensionRegistry
    {
        private readonly Dictionary<string, ExtensionPoint> _points = new Dictionary<string, ExtensionPoint>();
        private readonly List<Extension> _extensions = new List<Extension>();

        public ExtensionRegistry(Bundle[] bundles)
        {
            foreach (Bundle bundle in bundles) read(bundle);
            foreach (Extension extension in _extensions)
                if (_points.TryGetValue(extension.getExtensionPointUniqueIdentifier(), out ExtensionPoint point)) point.add(extension);
        }

        private void read(Bundle bundle)
        {
            java.net.URL url = bundle.getEntry("plugin.xml");
            if (url == null) return;
            var doc = new XmlDocument();
            java.io.InputStream input = url.openStream();
            try
            {
                var bytes = new java.io.ByteArrayOutputStream();
                var buffer = new byte[8192];
                int n;
                while ((n = input.read(buffer)) > 0) bytes.write(buffer, 0, n);
                using (var stream = new System.IO.MemoryStream(bytes.toByteArray())) doc.Load(stream);
            }
            finally { input.close(); }

            string ns = bundle.getSymbolicName();
            foreach (XmlElement element in doc.DocumentElement.ChildNodes.OfType<XmlElement>())
            {
                if (element.Name == "extension-point")
                {
                    string id = qualify(ns, element.GetAttribute("id"));
                    _points[id] = new ExtensionPoint(id, ns);
                }
                else if (element.Name == "extension")
                {
                    string point = element.GetAttribute("point");
                    var extension = new Extension(ns, nullIfEmpty(element.GetAttribute("id")), translate(bundle, element.GetAttribute("name")),
                        point.IndexOf('.') >= 0 ? point : qualify(ns, point));
                    extension.setElements(element.ChildNodes.OfType<XmlElement>().Select(e => readElement(bundle, e, extension)).ToArray());
                    _extensions.Add(extension);
                }
            }
        }

        private static string qualify(string ns, string id) => id.StartsWith(ns + ".") ? id : ns + "." + id;
        private static string nullIfEmpty(string s) => string.IsNullOrEmpty(s) ? null : s;
        private static string translate(Bundle bundle, string value) => value == null || !value.StartsWith("%") ? value : Platform.getResourceString(bundle, value);

        private ConfigurationElementHandle readElement(Bundle bundle, XmlElement element, object parent)
        {
            var properties = new List<string>();
            foreach (XmlAttribute attribute in element.Attributes)
            {
                properties.Add(attribute.Name);
                properties.Add(translate(bundle, attribute.Value));
            }
            string text = string.Concat(element.ChildNodes.OfType<XmlNode>().Where(c => c is XmlText || c is XmlCDataSection).Select(c => c.Value)).Trim();
            if (text.Length > 0) properties.Add(translate(bundle, text));
            var handle = new ConfigurationElementHandle(new ConfigurationElement(bundle, element.Name, properties.ToArray(), parent));
            handle.getConfigurationElement().setChildren(element.ChildNodes.OfType<XmlElement>().Select(c => readElement(bundle, c, handle)).ToArray());
            return handle;
        }

        public IExtensionPoint getExtensionPoint(string extensionPointId) =>
            _points.TryGetValue(extensionPointId, out ExtensionPoint point) ? point : null;

        public IExtension getExtension(string extensionId) => _extensions.FirstOrDefault(e => e.getUniqueIdentifier() == extensionId);

        public IConfigurationElement[] getConfigurationElementsFor(string extensionPointId) =>
            getExtensionPoint(extensionPointId)?.getConfigurationElements() ?? new IConfigurationElement[0];
    }
}
