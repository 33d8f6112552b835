using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// Who the document is shared with, and whether the user may change that.
    /// </summary>
    [XmlType(Namespace = DocumentSharing.Ns)]
    public class GetPermissionsOperationResponse
    {
        public RecipientRoleInfo[] Permissions { get; set; }

        public bool CanShare { get; set; }

        public bool CanUnshare { get; set; }
    }
}
