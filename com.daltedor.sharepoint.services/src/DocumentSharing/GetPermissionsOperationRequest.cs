using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// Asks who the document is shared with.
    /// </summary>
    [XmlType(Namespace = DocumentSharing.Ns)]
    public class GetPermissionsOperationRequest
    {
        public SharingOperationBaseRequest BaseRequest { get; set; }

        public Document Document { get; set; }

        public PrincipalDetailsView PrincipalDetailsView { get; set; }
    }
}
