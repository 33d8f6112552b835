using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// What sharing the server allows.
    /// </summary>
    [XmlType(Namespace = DocumentSharing.Ns)]
    public class GetHostSharingCapabilitiesOperationResponse
    {
        public HostSharingCapabilities HostSharingCapabilities { get; set; }
    }
}
