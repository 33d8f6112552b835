/*
 * Typed Object element with Type as an attribute and Value as text, used by
 * CSOMPathParameterProperty.Objects.
 */
using System;
using System.Xml.Serialization;

namespace com.daltedor.contentlibrary
{
    [XmlType("Object")]
    public class CSOMPropertyObject
    {
        [XmlAttribute]
        public string Type { get; set; }

        [XmlText]
        public string Value { get; set; }
    }
}
