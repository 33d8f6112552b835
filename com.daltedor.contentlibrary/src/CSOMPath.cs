/*
 * Named object-path node whose XmlInclude list registers related path types with XmlSerializer.
 */
using System.Xml.Serialization;

namespace com.daltedor.contentlibrary
{
    [XmlInclude(typeof(CSOMPathIdentity))]
    [XmlInclude(typeof(CSOMPathProperty))]
    [XmlInclude(typeof(CSOMMethod))]
    [XmlInclude(typeof(CSOMActionSetProperty))]
    public class CSOMPath : CSOMObjectPath
    {
        [XmlAttribute]
        public string Name { get; set; }
    }
}
