using System.Xml.Serialization;

namespace com.daltedor.contentlibrary
{
    /// <summary>
    /// Written as a Query action on the path ObjectPathId, with the inner Query naming the
    /// properties to return.
    /// </summary>
    [XmlType("Query")]
    public class CSOMObjectIdentityActionQuery : CSOMObjectPath
    {
        public CSOMObjectIdentityActionQuery()
        {
            Query = new CSOMActionQuery();
        }

        [XmlElement("Query")]
        public CSOMActionQuery Query { get; set; }

        /// <summary>
        /// For a collection: the properties returned for each item. Left out when null.
        /// </summary>
        [XmlElement("ChildItemQuery")]
        public CSOMActionQuery ChildItemQuery { get; set; }
    }
}
