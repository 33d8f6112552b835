/*
 * StaticProperty object-path element whose TypeId and Name are written as attributes, with no
 * child content.
 */
using System.Xml.Serialization;

namespace com.daltedor.contentlibrary
{
    [XmlType("StaticProperty")]
    public class CSOMPathStaticProperty : CSOMObject
    {
        [XmlAttribute]
        public string TypeId { get; set; }

        [XmlAttribute]
        public string Name { get; set; }
    }
}
