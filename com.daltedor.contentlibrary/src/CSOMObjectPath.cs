using System.ComponentModel;
using System.Xml.Serialization;

namespace com.daltedor.contentlibrary
{
    /// <summary>
    /// Written as an ObjectPath action, or as the base of object paths and actions that point at
    /// another path: ObjectPathId names the path an action works on, ParentId the path this one
    /// hangs off. A 0 id is left out of the XML.
    /// </summary>
    [XmlType("ObjectPath")]
    public class CSOMObjectPath : CSOMObject
    {
        [XmlAttribute]
        [DefaultValue(0)]
        public int ObjectPathId { get; set; }

        [XmlAttribute]
        [DefaultValue(0)]
        public int ParentId { get; set; }
    }
}
