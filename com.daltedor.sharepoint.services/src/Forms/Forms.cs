using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;

namespace com.daltedor.sharepoint.services.Forms
{
    /// <summary>
    /// Proxy of the SharePoint Forms service (_vti_bin/forms.asmx).
    /// </summary>
    [WebServiceBinding(Name = "FormsSoap", Namespace = Ns)]
    public class Forms : CustomSoapHttpClientProtocol
    {
        public const string Ns = "http://schemas.microsoft.com/sharepoint/soap/";

        [SoapDocumentMethod]
        public XmlNode GetFormCollection(string listName) => (XmlNode)Invoke("GetFormCollection", new object[] { listName })[0];

        [SoapDocumentMethod]
        public XmlNode GetForm(string listName, string formUrl) => (XmlNode)Invoke("GetForm", new object[] { listName, formUrl })[0];
    }
}
