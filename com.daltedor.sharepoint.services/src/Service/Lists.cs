using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;

namespace com.daltedor.sharepoint.services.Service
{
    /// <summary>
    /// Proxy of the SharePoint Lists service (_vti_bin/lists.asmx).
    /// </summary>
    [WebServiceBinding(Name = "ListsSoap", Namespace = Ns)]
    public class Lists : CustomSoapHttpClientProtocol
    {
        public const string Ns = "http://schemas.microsoft.com/sharepoint/soap/";

        [SoapDocumentMethod]
        public string AddAttachment(string listName, string listItemID, string fileName, byte[] attachment) => (string)Invoke("AddAttachment", new object[] { listName, listItemID, fileName, attachment })[0];

        [SoapDocumentMethod]
        public XmlNode AddDiscussionBoardItem(string listName, byte[] message) => (XmlNode)Invoke("AddDiscussionBoardItem", new object[] { listName, message })[0];

        [SoapDocumentMethod]
        public XmlNode AddList(string listName, string description, int templateID) => (XmlNode)Invoke("AddList", new object[] { listName, description, templateID })[0];

        [SoapDocumentMethod]
        public XmlNode AddListFromFeature(string listName, string description, System.Guid featureID, int templateID) => (XmlNode)Invoke("AddListFromFeature", new object[] { listName, description, featureID, templateID })[0];

        [SoapDocumentMethod]
        public XmlNode ApplyContentTypeToList(string webUrl, string contentTypeId, string listName) => (XmlNode)Invoke("ApplyContentTypeToList", new object[] { webUrl, contentTypeId, listName })[0];

        [SoapDocumentMethod]
        public bool CheckOutFile(string pageUrl, string checkoutToLocal, string lastmodified) => (bool)Invoke("CheckOutFile", new object[] { pageUrl, checkoutToLocal, lastmodified })[0];

        [SoapDocumentMethod]
        public bool CheckInFile(string pageUrl, string comment, string CheckinType) => (bool)Invoke("CheckInFile", new object[] { pageUrl, comment, CheckinType })[0];

        [SoapDocumentMethod]
        public string CreateContentType(string listName, string displayName, string parentType, XmlNode fields, XmlNode contentTypeProperties, string addToView) => (string)Invoke("CreateContentType", new object[] { listName, displayName, parentType, fields, contentTypeProperties, addToView })[0];

        [SoapDocumentMethod]
        public void DeleteAttachment(string listName, string listItemID, string url) => Invoke("DeleteAttachment", new object[] { listName, listItemID, url });

        [SoapDocumentMethod]
        public XmlNode DeleteContentType(string listName, string contentTypeId) => (XmlNode)Invoke("DeleteContentType", new object[] { listName, contentTypeId })[0];

        [SoapDocumentMethod]
        public XmlNode DeleteContentTypeXmlDocument(string listName, string contentTypeId, string documentUri) => (XmlNode)Invoke("DeleteContentTypeXmlDocument", new object[] { listName, contentTypeId, documentUri })[0];

        [SoapDocumentMethod]
        public void DeleteList(string listName) => Invoke("DeleteList", new object[] { listName });

        [SoapDocumentMethod]
        public bool UndoCheckOut(string pageUrl) => (bool)Invoke("UndoCheckOut", new object[] { pageUrl })[0];

        [SoapDocumentMethod]
        public XmlNode UpdateContentType(string listName, string contentTypeId, XmlNode contentTypeProperties, XmlNode newFields, XmlNode updateFields, XmlNode deleteFields, string addToView) => (XmlNode)Invoke("UpdateContentType", new object[] { listName, contentTypeId, contentTypeProperties, newFields, updateFields, deleteFields, addToView })[0];

        [SoapDocumentMethod]
        public XmlNode UpdateList(string listName, XmlNode listProperties, XmlNode newFields, XmlNode updateFields, XmlNode deleteFields, string listVersion) => (XmlNode)Invoke("UpdateList", new object[] { listName, listProperties, newFields, updateFields, deleteFields, listVersion })[0];

        [SoapDocumentMethod]
        public XmlNode UpdateListItems(string listName, XmlNode updates) => (XmlNode)Invoke("UpdateListItems", new object[] { listName, updates })[0];

        [SoapDocumentMethod]
        public XmlNode GetListItems(string listName, string viewName, XmlNode query, XmlNode viewFields, string rowLimit, XmlNode queryOptions, string webID) => (XmlNode)Invoke("GetListItems", new object[] { listName, viewName, query, viewFields, rowLimit, queryOptions, webID })[0];

        [SoapDocumentMethod]
        public XmlNode GetListAndView(string listName, string viewName) => (XmlNode)Invoke("GetListAndView", new object[] { listName, viewName })[0];

        [SoapDocumentMethod]
        public XmlNode GetListCollection() => (XmlNode)Invoke("GetListCollection", new object[0])[0];

        [SoapDocumentMethod]
        public XmlNode GetListContentType(string listName, string contentTypeId) => (XmlNode)Invoke("GetListContentType", new object[] { listName, contentTypeId })[0];

        [SoapDocumentMethod]
        public XmlNode GetListContentTypes(string listName, string contentTypeId) => (XmlNode)Invoke("GetListContentTypes", new object[] { listName, contentTypeId })[0];

        [SoapDocumentMethod]
        public XmlNode GetListItemChanges(string listName, XmlNode viewFields, string since, XmlNode contains) => (XmlNode)Invoke("GetListItemChanges", new object[] { listName, viewFields, since, contains })[0];

        [SoapDocumentMethod]
        public XmlNode GetListItemChangesSinceToken(string listName, string viewName, XmlNode query, XmlNode viewFields, string rowLimit, XmlNode queryOptions, string changeToken, XmlNode contains) => (XmlNode)Invoke("GetListItemChangesSinceToken", new object[] { listName, viewName, query, viewFields, rowLimit, queryOptions, changeToken, contains })[0];

        [SoapDocumentMethod]
        public XmlNode GetVersionCollection(string strlistID, string strlistItemID, string strFieldName) => (XmlNode)Invoke("GetVersionCollection", new object[] { strlistID, strlistItemID, strFieldName })[0];

        [SoapDocumentMethod]
        public XmlNode GetList(string listName) => (XmlNode)Invoke("GetList", new object[] { listName })[0];

        [SoapDocumentMethod]
        public XmlNode GetAttachmentCollection(string listName, string listItemID) => (XmlNode)Invoke("GetAttachmentCollection", new object[] { listName, listItemID })[0];
    }
}
