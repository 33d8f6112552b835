using System.Web.Services;
using System.Web.Services.Protocols;

namespace com.daltedor.sharepoint.services.PublishedLinksService
{
    /// <summary>
    /// Proxy of the SharePoint published links service (_vti_bin/publishedlinksservice.asmx).
    /// </summary>
    [WebServiceBinding(Name = "PublishedLinksServiceSoap", Namespace = Ns)]
    public class PublishedLinksService : CustomSoapHttpClientProtocol
    {
        public const string Ns = "http://microsoft.com/webservices/SharePointPortalServer/PublishedLinksService/";

        [SoapDocumentMethod]
        public ServerLink[] GetLinks() => (ServerLink[])Invoke("GetLinks", new object[0])[0];
    }
}
