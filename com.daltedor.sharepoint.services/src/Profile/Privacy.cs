using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services.Profile
{
    /// <summary>
    /// Who may see a profile entry.
    /// </summary>
    [XmlType(Namespace = UserProfileService.Ns)]
    public enum Privacy
    {
        Public,
        Contacts,
        Organization,
        Manager,
        Private,
        NotSet
    }
}
