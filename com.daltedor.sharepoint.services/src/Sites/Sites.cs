using System.Web.Services;
using System.Web.Services.Protocols;

namespace com.daltedor.sharepoint.services.Sites
{
    /// <summary>
    /// Proxy of the SharePoint Sites service (_vti_bin/sites.asmx).
    /// </summary>
    [WebServiceBinding(Name = "SitesSoap", Namespace = Ns)]
    public class Sites : CustomSoapHttpClientProtocol
    {
        public const string Ns = "http://schemas.microsoft.com/sharepoint/soap/";

        [SoapDocumentMethod]
        public uint GetSiteTemplates(uint LCID, out Template[] TemplateList)
        {
            var results = Invoke("GetSiteTemplates", new object[] { LCID });
            TemplateList = (Template[])results[1];
            return (uint)results[0];
        }

        [SoapDocumentMethod]
        public string GetUpdatedFormDigest() => (string)Invoke("GetUpdatedFormDigest", new object[0])[0];

        [SoapDocumentMethod]
        public FormDigestInformation GetUpdatedFormDigestInformation(string url) => (FormDigestInformation)Invoke("GetUpdatedFormDigestInformation", new object[] { url })[0];

        [SoapDocumentMethod]
        public int ExportWeb(string jobName, string webUrl, string dataPath, bool includeSubwebs, bool includeUserSecurity, bool overWrite, int cabSize) => (int)Invoke("ExportWeb", new object[] { jobName, webUrl, dataPath, includeSubwebs, includeUserSecurity, overWrite, cabSize })[0];

        [SoapDocumentMethod]
        public int ImportWeb(string jobName, string webUrl, string[] dataFiles, string logPath, bool includeUserSecurity, bool overWrite) => (int)Invoke("ImportWeb", new object[] { jobName, webUrl, dataFiles, logPath, includeUserSecurity, overWrite })[0];
    }
}
