using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// Gives or takes roles on the document.
    /// </summary>
    [XmlType(Namespace = DocumentSharing.Ns)]
    public class SetPermissionsOperationRequest
    {
        public SharingOperationBaseRequest BaseRequest { get; set; }

        public string CustomMessageText { get; set; }

        public Document Document { get; set; }

        public PermissionMode PermissionMode { get; set; }

        public RecipientRoleInfo[] Recipients { get; set; }

        public bool SendFeedNotification { get; set; }

        public bool SendServerManagedNotification { get; set; }

        public bool SendTokenizedLinkInNotifications { get; set; }
    }
}
