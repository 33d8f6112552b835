using System.Web.Services;
using System.Web.Services.Protocols;

namespace com.daltedor.sharepoint.services.PermissionsReport
{
    /// <summary>
    /// Proxy of the SharePoint permissions report service (_layouts/obvaro/PermissionsReportService.asmx).
    /// </summary>
    [WebServiceBinding(Name = "PermissionsReportServiceSoap", Namespace = Ns)]
    public class PermissionsReport : CustomSoapHttpClientProtocol
    {
        public const string Ns = "http://tempuri.org/";

        [SoapDocumentMethod]
        public PermissionResult HasOpenPermissions(string url, string[] loginNames) => (PermissionResult)Invoke("HasOpenPermissions", new object[] { url, loginNames })[0];

        [SoapDocumentMethod]
        public PermissionResult[] HasOpenPermissionsByArray(string[] urls, string[] loginNames) => (PermissionResult[])Invoke("HasOpenPermissionsByArray", new object[] { urls, loginNames })[0];

        [SoapDocumentMethod]
        public string GetVersion() => (string)Invoke("GetVersion", new object[0])[0];
    }
}
