using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace com.daltedor.contentlibrary
{
    /// <summary>
    /// Writes CSOM request and schema objects as XML text with no declaration and no xsi/xsd
    /// namespace declarations, as the ProcessQuery endpoint and SchemaXml expect.
    /// </summary>
    public static class CSOMSerializer
    {
        public static string ToXml<T>(T obj)
        {
            return ToXml(obj, typeof(T));
        }

        public static string ToXml(object obj)
        {
            return ToXml(obj, obj.GetType());
        }

        private static string ToXml(object obj, System.Type type)
        {
            XmlSerializer serializer = new XmlSerializer(type);
            // The root's namespace (none for schema elements) is the default one, so no prefix
            // or xsi/xsd declaration is written.
            XmlRootAttribute root = (XmlRootAttribute)System.Attribute.GetCustomAttribute(type, typeof(XmlRootAttribute));
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add(string.Empty, root != null && root.Namespace != null ? root.Namespace : string.Empty);
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            settings.Encoding = new UTF8Encoding(false);
            StringBuilder sb = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(new StringWriter(sb), settings))
            {
                serializer.Serialize(writer, obj, ns);
            }
            return sb.ToString();
        }
    }
}
