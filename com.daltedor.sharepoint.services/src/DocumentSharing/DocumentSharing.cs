using System.Web.Services;
using System.Web.Services.Protocols;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// Proxy of the DocumentSharing service (_vti_bin/DocumentSharing.svc).
    /// </summary>
    [WebServiceBinding(Name = "DocumentSharingSoap", Namespace = Ns)]
    public class DocumentSharing : CustomSoapHttpClientProtocol
    {
        public const string Ns = "http://schemas.microsoft.com/sharepoint/soap/";

        [SoapDocumentMethod]
        public GetPermissionsOperationResponse GetPermissions(GetPermissionsOperationRequest request)
        {
            return (GetPermissionsOperationResponse)Invoke("GetPermissions", new object[] { request })[0];
        }

        [SoapDocumentMethod]
        public SetLinksOperationResponse SetLinks(SetLinksOperationRequest request)
        {
            return (SetLinksOperationResponse)Invoke("SetLinks", new object[] { request })[0];
        }

        [SoapDocumentMethod]
        public GetHostSharingCapabilitiesOperationResponse GetHostSharingCapabilities(GetHostSharingCapabilitiesOperationRequest request)
        {
            return (GetHostSharingCapabilitiesOperationResponse)Invoke("GetHostSharingCapabilities", new object[] { request })[0];
        }

        [SoapDocumentMethod]
        public GetUserSharingAttributesOperationResponse GetUserSharingAttributes(GetUserSharingAttributesOperationRequest request)
        {
            return (GetUserSharingAttributesOperationResponse)Invoke("GetUserSharingAttributes", new object[] { request })[0];
        }

        [SoapDocumentMethod]
        public SetPermissionsOperationResponse SetPermissions(SetPermissionsOperationRequest request)
        {
            return (SetPermissionsOperationResponse)Invoke("SetPermissions", new object[] { request })[0];
        }
    }
}
