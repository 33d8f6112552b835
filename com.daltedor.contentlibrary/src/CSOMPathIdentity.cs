using System.Xml.Serialization;

namespace com.daltedor.contentlibrary
{
    /// <summary>
    /// Written as an Identity object path; Name is the object's server identity string.
    /// </summary>
    [XmlType("Identity")]
    public class CSOMPathIdentity : CSOMPath
    {
    }
}
