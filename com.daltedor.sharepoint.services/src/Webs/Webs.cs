using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;

namespace com.daltedor.sharepoint.services.Webs
{
    /// <summary>
    /// Proxy of the SharePoint Webs service (_vti_bin/webs.asmx).
    /// </summary>
    [WebServiceBinding(Name = "WebsSoap", Namespace = Ns)]
    public class Webs : CustomSoapHttpClientProtocol
    {
        public const string Ns = "http://schemas.microsoft.com/sharepoint/soap/";

        [SoapDocumentMethod]
        public XmlNode GetWebCollection() => (XmlNode)Invoke("GetWebCollection", new object[0])[0];

        [SoapDocumentMethod]
        public XmlNode GetWeb(string webUrl) => (XmlNode)Invoke("GetWeb", new object[] { webUrl })[0];

        [SoapDocumentMethod]
        public XmlNode GetListTemplates() => (XmlNode)Invoke("GetListTemplates", new object[0])[0];

        [SoapDocumentMethod]
        public XmlNode GetAllSubWebCollection() => (XmlNode)Invoke("GetAllSubWebCollection", new object[0])[0];

        [SoapDocumentMethod]
        public string WebUrlFromPageUrl(string pageUrl) => (string)Invoke("WebUrlFromPageUrl", new object[] { pageUrl })[0];

        [SoapDocumentMethod]
        public XmlNode GetContentTypes() => (XmlNode)Invoke("GetContentTypes", new object[0])[0];

        [SoapDocumentMethod]
        public XmlNode GetContentType(string contentTypeId) => (XmlNode)Invoke("GetContentType", new object[] { contentTypeId })[0];

        [SoapDocumentMethod]
        public XmlNode GetObjectIdFromUrl(string objectUrl) => (XmlNode)Invoke("GetObjectIdFromUrl", new object[] { objectUrl })[0];

        [SoapDocumentMethod]
        public string CreateContentType(string displayName, string parentType, XmlNode newFields, XmlNode contentTypeProperties) => (string)Invoke("CreateContentType", new object[] { displayName, parentType, newFields, contentTypeProperties })[0];

        [SoapDocumentMethod]
        public XmlNode UpdateContentType(string contentTypeId, XmlNode contentTypeProperties, XmlNode newFields, XmlNode updateFields, XmlNode deleteFields) => (XmlNode)Invoke("UpdateContentType", new object[] { contentTypeId, contentTypeProperties, newFields, updateFields, deleteFields })[0];

        [SoapDocumentMethod]
        public XmlNode DeleteContentType(string contentTypeId) => (XmlNode)Invoke("DeleteContentType", new object[] { contentTypeId })[0];

        [SoapDocumentMethod]
        public XmlNode UpdateContentTypeXmlDocument(string contentTypeId, XmlNode newDocument) => (XmlNode)Invoke("UpdateContentTypeXmlDocument", new object[] { contentTypeId, newDocument })[0];

        [SoapDocumentMethod]
        public XmlNode RemoveContentTypeXmlDocument(string contentTypeId, string documentUri) => (XmlNode)Invoke("RemoveContentTypeXmlDocument", new object[] { contentTypeId, documentUri })[0];

        [SoapDocumentMethod]
        public XmlNode GetColumns() => (XmlNode)Invoke("GetColumns", new object[0])[0];

        [SoapDocumentMethod]
        public XmlNode UpdateColumns(XmlNode newFields, XmlNode updateFields, XmlNode deleteFields) => (XmlNode)Invoke("UpdateColumns", new object[] { newFields, updateFields, deleteFields })[0];

        [SoapDocumentMethod]
        public CustomizedPageStatus GetCustomizedPageStatus(string fileUrl) => (CustomizedPageStatus)Invoke("GetCustomizedPageStatus", new object[] { fileUrl })[0];

        [SoapDocumentMethod]
        public void RevertFileContentStream(string fileUrl) => Invoke("RevertFileContentStream", new object[] { fileUrl });

        [SoapDocumentMethod]
        public void RevertAllFileContentStreams() => Invoke("RevertAllFileContentStreams", new object[0]);

        [SoapDocumentMethod]
        public void CustomizeCss(string cssFile) => Invoke("CustomizeCss", new object[] { cssFile });

        [SoapDocumentMethod]
        public void RevertCss(string cssFile) => Invoke("RevertCss", new object[] { cssFile });

        [SoapDocumentMethod]
        public string GetActivatedFeatures() => (string)Invoke("GetActivatedFeatures", new object[0])[0];
    }
}
