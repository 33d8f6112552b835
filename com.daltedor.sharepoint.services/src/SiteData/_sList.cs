using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services.SiteData
{
    /// <summary>
    /// A list of the site.
    /// </summary>
    [XmlType(Namespace = SiteData.Ns)]
    public class _sList
    {
    }
}
