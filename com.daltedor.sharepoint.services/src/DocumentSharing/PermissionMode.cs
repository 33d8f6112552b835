using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// How SetPermissions applies the recipients: added to or replacing what they have.
    /// </summary>
    [XmlType(Namespace = DocumentSharing.Ns)]
    public enum PermissionMode
    {
        Update,
        Revoke
    }
}
