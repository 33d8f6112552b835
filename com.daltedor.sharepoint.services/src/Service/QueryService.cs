using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services.Service
{
    /// <summary>
    /// Proxy of the SharePoint search Query service (_vti_bin/Search.asmx and _vti_bin/SPSearch.asmx).
    /// </summary>
    [WebServiceBinding(Name = "QueryServiceSoap", Namespace = Ns)]
    public class QueryService : CustomSoapHttpClientProtocol
    {
        public const string Ns = "urn:Microsoft.Search";

        [SoapDocumentMethod]
        public string Query(string queryXml) => (string)Invoke("Query", new object[] { queryXml })[0];

        [SoapDocumentMethod]
        public System.Data.DataSet QueryEx(string queryXml) => (System.Data.DataSet)Invoke("QueryEx", new object[] { queryXml })[0];

        [SoapDocumentMethod]
        public string Registration(string registrationXml) => (string)Invoke("Registration", new object[] { registrationXml })[0];

        [SoapDocumentMethod]
        public string Status() => (string)Invoke("Status", new object[0])[0];

        [SoapDocumentMethod]
        public string GetPortalSearchInfo() => (string)Invoke("GetPortalSearchInfo", new object[0])[0];

        [SoapDocumentMethod]
        public System.Data.DataSet GetSearchMetadata() => (System.Data.DataSet)Invoke("GetSearchMetadata", new object[0])[0];

        [SoapDocumentMethod]
        public void RecordClick(string clickInfoXml) => Invoke("RecordClick", new object[] { clickInfoXml });

        [SoapDocumentMethod(Ns + "/QueryEx", RequestElementName = "QueryEx", ResponseElementName = "QueryExResponse")]
        [return: XmlElement("QueryExResult")]
        public System.Data.DataSet SPQueryEx(string queryXml) => (System.Data.DataSet)Invoke("SPQueryEx", new object[] { queryXml })[0];
    }
}
