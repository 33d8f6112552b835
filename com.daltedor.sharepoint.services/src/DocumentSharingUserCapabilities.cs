namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// What the current user may do with a document's sharing.
    /// </summary>
    public class DocumentSharingUserCapabilities
    {
        public DocumentSharingUserCapabilities(GetUserSharingAttributesOperationResponse response)
        {
            CanShare = response.CanShare;
            CanUnshare = response.CanUnshare;
        }

        public bool CanShare { get; private set; }

        public bool CanUnshare { get; private set; }
    }
}
