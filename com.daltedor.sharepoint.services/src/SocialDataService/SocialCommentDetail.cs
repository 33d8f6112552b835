using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// A social comment on a URL.
    /// </summary>
    [XmlType(Namespace = SocialDataService.Ns)]
    public class SocialCommentDetail
    {
    }
}
