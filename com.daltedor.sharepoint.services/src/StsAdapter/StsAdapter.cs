using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;

namespace com.daltedor.sharepoint.services.StsAdapter
{
    /// <summary>
    /// Proxy of the SharePoint data retrieval service (_vti_bin/dspsts.asmx).
    /// </summary>
    [WebServiceBinding(Name = "StsAdapterSoap", Namespace = Ns)]
    public class StsAdapter : CustomSoapHttpClientProtocol
    {
        public const string Ns = "http://schemas.microsoft.com/sharepoint/dsp";

        [SoapDocumentMethod]
        public XmlNode Query(QueryRequest queryRequest) => (XmlNode)Invoke("Query", new object[] { queryRequest })[0];
    }
}
