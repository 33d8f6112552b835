using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services.SiteData
{
    /// <summary>
    /// A list with its last change.
    /// </summary>
    [XmlType(Namespace = SiteData.Ns)]
    public class _sListWithTime
    {
    }
}
