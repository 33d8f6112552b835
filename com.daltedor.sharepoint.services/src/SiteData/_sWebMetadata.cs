using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services.SiteData
{
    /// <summary>
    /// Metadata of the site.
    /// </summary>
    [XmlType(Namespace = SiteData.Ns)]
    public class _sWebMetadata
    {
    }
}
