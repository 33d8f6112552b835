using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// The kind of identifier an IdentityInfo carries.
    /// </summary>
    [XmlType(Namespace = DocumentSharing.Ns)]
    public enum SharingIdentityType
    {
        FormsRole,
        SamlProvider,
        Manager,
        AzureAd,
        ActiveDirectoryId,
        SystemAccountId
    }
}
