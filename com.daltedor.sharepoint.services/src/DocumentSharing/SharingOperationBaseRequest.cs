using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// Fields every DocumentSharing request carries: the calling application and its UI market.
    /// </summary>
    [XmlType(Namespace = DocumentSharing.Ns)]
    public class SharingOperationBaseRequest
    {
        public string ClientAppId { get; set; }

        public string Market { get; set; }
    }
}
