using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// Asks what sharing the server allows for the document.
    /// </summary>
    [XmlType(Namespace = DocumentSharing.Ns)]
    public class GetHostSharingCapabilitiesOperationRequest
    {
        public SharingOperationBaseRequest BaseRequest { get; set; }

        public Document Document { get; set; }
    }
}
