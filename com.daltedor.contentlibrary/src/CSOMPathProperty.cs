using System.Xml.Serialization;

namespace com.daltedor.contentlibrary
{
    /// <summary>
    /// Written as a Property object path: the property Name of the path ParentId.
    /// </summary>
    [XmlType("Property")]
    public class CSOMPathProperty : CSOMPath
    {
    }
}
