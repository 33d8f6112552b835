using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// Analytics data sent with a rating.
    /// </summary>
    [XmlType(Namespace = SocialDataService.Ns)]
    public class FeedbackData
    {
    }
}
