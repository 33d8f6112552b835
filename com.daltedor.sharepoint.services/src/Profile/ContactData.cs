using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services.Profile
{
    /// <summary>
    /// A colleague in a user profile.
    /// </summary>
    [XmlType(Namespace = UserProfileService.Ns)]
    public class ContactData
    {
        public string AccountName { get; set; }

        public Privacy Privacy { get; set; }

        public string Name { get; set; }

        public bool IsInWorkGroup { get; set; }

        public string Group { get; set; }

        public string Email { get; set; }

        public System.Guid UserProfileID { get; set; }
    }
}
