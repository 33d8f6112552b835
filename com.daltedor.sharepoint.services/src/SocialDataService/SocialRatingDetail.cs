using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// A user's rating of a URL.
    /// </summary>
    [XmlType(Namespace = SocialDataService.Ns)]
    public class SocialRatingDetail
    {
        public int Rating { get; set; }
    }
}
