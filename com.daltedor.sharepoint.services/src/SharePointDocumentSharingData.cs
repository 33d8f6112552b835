using System.Collections.Generic;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// The principals a document is shared with, and whether the user may share or unshare it.
    /// </summary>
    public class SharePointDocumentSharingData : List<DocumentSharingPermission>
    {
        public SharePointDocumentSharingData()
        {
        }

        public SharePointDocumentSharingData(GetPermissionsOperationResponse response)
        {
            CanShare = response.CanShare;
            CanUnshare = response.CanUnshare;
            if (response.Permissions == null)
                return;
            foreach (var info in response.Permissions)
            {
                var recipient = info.Recipient ?? new IdentityInfo();
                Add(new DocumentSharingPermission(recipient.Identifier,
                                                  DocumentSharingPermission.GetIdType(recipient.IdentityType),
                                                  DocumentSharingPermission.GetAccess(info.Role),
                                                  recipient.IsExternal)
                    {
                        DisplayName = recipient.DisplayName
                    });
            }
        }

        public bool CanShare { get; set; }

        public bool CanUnshare { get; set; }

        /// <summary>
        /// Link to the item's permissions page, when the service gives one.
        /// </summary>
        public string PermissionsUrl { get; set; }
    }
}
