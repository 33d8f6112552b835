/*
 * StaticMethod object-path element whose Name and TypeId are written as attributes, with no child
 * content.
 */
using System.Xml.Serialization;

namespace com.daltedor.contentlibrary
{
    [XmlType("StaticMethod")]
    public class CSOMPathStaticMethod : CSOMObject
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string TypeId { get; set; }
    }
}
