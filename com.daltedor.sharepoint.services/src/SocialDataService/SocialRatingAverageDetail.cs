using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// The average rating of a URL.
    /// </summary>
    [XmlType(Namespace = SocialDataService.Ns)]
    public class SocialRatingAverageDetail
    {
    }
}
