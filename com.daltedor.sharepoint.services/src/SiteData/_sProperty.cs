using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services.SiteData
{
    /// <summary>
    /// A field of a list.
    /// </summary>
    [XmlType(Namespace = SiteData.Ns)]
    public class _sProperty
    {
    }
}
