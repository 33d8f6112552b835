using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;

namespace com.daltedor.sharepoint.services.Service
{
    /// <summary>
    /// Proxy of the SharePoint Views service (_vti_bin/views.asmx).
    /// </summary>
    [WebServiceBinding(Name = "ViewsSoap", Namespace = Ns)]
    public class Views : CustomSoapHttpClientProtocol
    {
        public const string Ns = "http://schemas.microsoft.com/sharepoint/soap/";

        [SoapDocumentMethod]
        public XmlNode AddView(string listName, string viewName, XmlNode viewFields, XmlNode query, XmlNode rowLimit, string type, bool makeViewDefault) => (XmlNode)Invoke("AddView", new object[] { listName, viewName, viewFields, query, rowLimit, type, makeViewDefault })[0];

        [SoapDocumentMethod]
        public void DeleteView(string listName, string viewName) => Invoke("DeleteView", new object[] { listName, viewName });

        [SoapDocumentMethod]
        public XmlNode GetViewCollection(string listName) => (XmlNode)Invoke("GetViewCollection", new object[] { listName })[0];

        [SoapDocumentMethod]
        public XmlNode GetView(string listName, string viewName) => (XmlNode)Invoke("GetView", new object[] { listName, viewName })[0];

        [SoapDocumentMethod]
        public XmlNode GetViewHtml(string listName, string viewName) => (XmlNode)Invoke("GetViewHtml", new object[] { listName, viewName })[0];

        [SoapDocumentMethod]
        public XmlNode UpdateView(string listName, string viewName, XmlNode viewProperties, XmlNode query, XmlNode viewFields, XmlNode aggregations, XmlNode formats, XmlNode rowLimit) => (XmlNode)Invoke("UpdateView", new object[] { listName, viewName, viewProperties, query, viewFields, aggregations, formats, rowLimit })[0];

        [SoapDocumentMethod]
        public XmlNode UpdateViewHtml(string listName, string viewName, XmlNode viewProperties, XmlNode toolbar, XmlNode viewHeader, XmlNode viewBody, XmlNode viewFooter, XmlNode viewEmpty, XmlNode rowLimitExceeded, XmlNode query, XmlNode viewFields, XmlNode aggregations, XmlNode formats, XmlNode rowLimit) => (XmlNode)Invoke("UpdateViewHtml", new object[] { listName, viewName, viewProperties, toolbar, viewHeader, viewBody, viewFooter, viewEmpty, rowLimitExceeded, query, viewFields, aggregations, formats, rowLimit })[0];

        [SoapDocumentMethod]
        public XmlNode UpdateViewHtml2(string listName, string viewName, XmlNode viewProperties, XmlNode toolbar, XmlNode viewHeader, XmlNode viewBody, XmlNode viewFooter, XmlNode viewEmpty, XmlNode rowLimitExceeded, XmlNode query, XmlNode viewFields, XmlNode aggregations, XmlNode formats, XmlNode rowLimit, string openApplicationExtension) => (XmlNode)Invoke("UpdateViewHtml2", new object[] { listName, viewName, viewProperties, toolbar, viewHeader, viewBody, viewFooter, viewEmpty, rowLimitExceeded, query, viewFields, aggregations, formats, rowLimit, openApplicationExtension })[0];
    }
}
