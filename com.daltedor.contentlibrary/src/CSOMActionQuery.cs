using System.Collections.Generic;
using System.Xml.Serialization;

namespace com.daltedor.contentlibrary
{
    /// <summary>
    /// The inner Query of a query action: SelectAllProperties and the Property list. The Properties
    /// element is always written, empty when nothing is listed.
    /// </summary>
    public class CSOMActionQuery
    {
        private readonly List<CSOMActionQueryProperty> _properties = new List<CSOMActionQueryProperty>();

        [XmlAttribute]
        public bool SelectAllProperties { get; set; }

        [XmlArray("Properties")]
        [XmlArrayItem("Property")]
        public CSOMActionQueryProperty[] Properties
        {
            get { return _properties.ToArray(); }
            set
            {
                _properties.Clear();
                _properties.AddRange(value);
            }
        }
    }
}
