using System.Xml.Serialization;

namespace com.daltedor.contentlibrary
{
    /// <summary>
    /// Written as an ObjectIdentityQuery action, asking for the identity of the path ObjectPathId.
    /// </summary>
    [XmlType("ObjectIdentityQuery")]
    public class CSOMObjectIdentityQuery : CSOMObjectPath
    {
    }
}
