/*
 * Serializable XML shape for a named property query, with Name and SelectAll attributes and a
 * nested Query element.
 */
using System.Xml.Serialization;

namespace com.daltedor.contentlibrary
{
  public class CSOMActionQueryProperty
    {
        public CSOMActionQueryProperty()
        {
            Query = new CSOMActionQuery();
        }

        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public bool SelectAll { get; set; }

        /// <summary>
        /// Private, so XmlSerializer skips it; QueryElement exposes it as the Query element.
        /// </summary>
        private CSOMActionQuery Query { get; set; }

        [XmlElement("Query")]
        public CSOMActionQuery QueryElement
        {
            get { return Query; }
            set { Query = value; }
        }
    }
}
