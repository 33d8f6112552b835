using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services.Profile
{
    /// <summary>
    /// A group or site the user is a member of.
    /// </summary>
    [XmlType(Namespace = UserProfileService.Ns)]
    public class MembershipData
    {
        public string DisplayName { get; set; }

        public string Url { get; set; }
    }
}
