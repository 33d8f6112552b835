using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// Asks what the current user may do with the document's sharing.
    /// </summary>
    [XmlType(Namespace = DocumentSharing.Ns)]
    public class GetUserSharingAttributesOperationRequest
    {
        public SharingOperationBaseRequest BaseRequest { get; set; }

        public Document Document { get; set; }
    }
}
