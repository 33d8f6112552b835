/*
 * XML SetProperty element: an object-path entry that names a property and carries the new value as
 * a single typed Parameter child.
 */
using System;
using System.Xml.Serialization;

namespace com.daltedor.contentlibrary
{
    [XmlType("SetProperty")]
    public class CSOMActionSetProperty : CSOMObjectPath
    {
        public CSOMActionSetProperty()
        {
            Parameter = new CSOMParameter();
        }

        public CSOMActionSetProperty(string name, string type, object value)
        {
            Name = name;
            Parameter = new CSOMParameter();
            Parameter.Type = type;
            // Precondition: value must be non-null, since it is converted with ToString.
            Parameter.Value = value.ToString();

        }

        [XmlAttribute]
        public string Name { get; set; }

        [XmlElement]
        public CSOMParameter Parameter { get; set; }
    }
}
