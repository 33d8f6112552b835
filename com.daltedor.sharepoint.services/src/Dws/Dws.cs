using System.Web.Services;
using System.Web.Services.Protocols;

namespace com.daltedor.sharepoint.services.Dws
{
    /// <summary>
    /// Proxy of the SharePoint Document Workspace service (_vti_bin/dws.asmx).
    /// </summary>
    [WebServiceBinding(Name = "DwsSoap", Namespace = Ns)]
    public class Dws : CustomSoapHttpClientProtocol
    {
        public const string Ns = "http://schemas.microsoft.com/sharepoint/soap/dws/";

        [SoapDocumentMethod]
        public string CreateDws(string name, string users, string title, string documents) => (string)Invoke("CreateDws", new object[] { name, users, title, documents })[0];

        [SoapDocumentMethod]
        public string DeleteDws() => (string)Invoke("DeleteDws", new object[0])[0];

        [SoapDocumentMethod]
        public string GetDwsMetaData(string document, string id, bool minimal) => (string)Invoke("GetDwsMetaData", new object[] { document, id, minimal })[0];

        [SoapDocumentMethod]
        public string GetDwsData(string document, string lastUpdate) => (string)Invoke("GetDwsData", new object[] { document, lastUpdate })[0];

        [SoapDocumentMethod]
        public string UpdateDwsData(string updates, string meetingInstance) => (string)Invoke("UpdateDwsData", new object[] { updates, meetingInstance })[0];

        [SoapDocumentMethod]
        public string RemoveDwsUser(string id) => (string)Invoke("RemoveDwsUser", new object[] { id })[0];

        [SoapDocumentMethod]
        public string RenameDws(string title) => (string)Invoke("RenameDws", new object[] { title })[0];

        [SoapDocumentMethod]
        public string FindDwsDoc(string id) => (string)Invoke("FindDwsDoc", new object[] { id })[0];

        [SoapDocumentMethod]
        public string CanCreateDwsUrl(string url) => (string)Invoke("CanCreateDwsUrl", new object[] { url })[0];

        [SoapDocumentMethod]
        public string CreateFolder(string url) => (string)Invoke("CreateFolder", new object[] { url })[0];

        [SoapDocumentMethod]
        public string DeleteFolder(string url) => (string)Invoke("DeleteFolder", new object[] { url })[0];
    }
}
