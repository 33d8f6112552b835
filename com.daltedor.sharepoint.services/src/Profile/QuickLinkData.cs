using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services.Profile
{
    /// <summary>
    /// A link in a user profile.
    /// </summary>
    [XmlType(Namespace = UserProfileService.Ns)]
    public class QuickLinkData
    {
        public string Name { get; set; }

        public string Group { get; set; }

        public Privacy Privacy { get; set; }

        public string Url { get; set; }

        public int ID { get; set; }
    }
}
