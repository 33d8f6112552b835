using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services.SiteData
{
    /// <summary>
    /// A file or folder URL with its last change.
    /// </summary>
    [XmlType(Namespace = SiteData.Ns)]
    public class _sFPUrl
    {
    }
}
