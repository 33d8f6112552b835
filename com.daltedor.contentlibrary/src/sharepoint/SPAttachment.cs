/*
 * Holds the URL of one attachment together with the ID of the item that owns it; both are fixed at
 * construction and read through getters.
 */
namespace com.daltedor.contentlibrary.sharepoint
{
    class SPAttachment:Attachment
    {
        private string _attachmentUrl;
        private string _ownerID;
        public SPAttachment(string ownerID, string attachmentUrl)
        { 
            _attachmentUrl=attachmentUrl;
            _ownerID=ownerID;
        }

        public string getAttachentUrl()
        {
            return _attachmentUrl;
        }

        public string getOwnerID()
        {
            return _ownerID;
        }  
    }
}
