/*
 * One typed array item in XML: Type is an attribute and Value is the element text; the empty
 * constructor serves XmlSerializer.
 */
using System;
using System.Xml.Serialization;

namespace com.daltedor.contentlibrary
{
    public class CSOMArrayElement
    {
        public CSOMArrayElement()
        { }

        public CSOMArrayElement(string type, string value)
        {
            Type = type;
            Value = value;
        }

        [XmlAttribute]
        public string Type { get; set; }

        [XmlText]
        public string Value { get; set; }
    }
}
