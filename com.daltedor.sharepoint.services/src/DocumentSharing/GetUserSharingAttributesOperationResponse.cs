using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// What the current user may do with the document's sharing.
    /// </summary>
    [XmlType(Namespace = DocumentSharing.Ns)]
    public class GetUserSharingAttributesOperationResponse
    {
        public bool CanShare { get; set; }

        public bool CanUnshare { get; set; }
    }
}
