using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;

namespace com.daltedor.sharepoint.services.Imaging
{
    /// <summary>
    /// Proxy of the SharePoint Imaging service (_vti_bin/imaging.asmx).
    /// </summary>
    [WebServiceBinding(Name = "ImagingSoap", Namespace = Ns)]
    public class Imaging : CustomSoapHttpClientProtocol
    {
        public const string Ns = "http://schemas.microsoft.com/sharepoint/soap/ois/";

        [SoapDocumentMethod]
        public XmlNode CheckSubwebAndList(string strUrl) => (XmlNode)Invoke("CheckSubwebAndList", new object[] { strUrl })[0];

        [SoapDocumentMethod]
        public XmlNode CreateNewFolder(string strListName, string strParentFolder) => (XmlNode)Invoke("CreateNewFolder", new object[] { strListName, strParentFolder })[0];

        [SoapDocumentMethod]
        public XmlNode Delete(string strListName, string strFolder, string[] itemFileNames) => (XmlNode)Invoke("Delete", new object[] { strListName, strFolder, itemFileNames })[0];

        [SoapDocumentMethod]
        public XmlNode Download(string strListName, string strFolder, string[] itemFileNames, uint type, bool fFetchOriginalIfNotAvailable) => (XmlNode)Invoke("Download", new object[] { strListName, strFolder, itemFileNames, type, fFetchOriginalIfNotAvailable })[0];

        [SoapDocumentMethod]
        public XmlNode Edit(string strListName, string strFolder, string itemFileName, XmlElement recipe) => (XmlNode)Invoke("Edit", new object[] { strListName, strFolder, itemFileName, recipe })[0];

        [SoapDocumentMethod]
        public XmlNode GetItemsByIds(string strListName, uint[] ids) => (XmlNode)Invoke("GetItemsByIds", new object[] { strListName, ids })[0];

        [SoapDocumentMethod]
        public XmlNode GetItemsXMLData(string strListName, string strFolder, string[] itemFileNames) => (XmlNode)Invoke("GetItemsXMLData", new object[] { strListName, strFolder, itemFileNames })[0];

        [SoapDocumentMethod]
        public XmlNode GetListItems(string strListName, string strFolder) => (XmlNode)Invoke("GetListItems", new object[] { strListName, strFolder })[0];

        [SoapDocumentMethod]
        public XmlNode ListPictureLibrary() => (XmlNode)Invoke("ListPictureLibrary", new object[0])[0];

        [SoapDocumentMethod]
        public XmlNode Rename(string strListName, string strFolder, XmlElement request) => (XmlNode)Invoke("Rename", new object[] { strListName, strFolder, request })[0];

        [SoapDocumentMethod]
        public XmlNode Upload(string strListName, string strFolder, byte[] bytes, string fileName, bool fOverWriteIfExist) => (XmlNode)Invoke("Upload", new object[] { strListName, strFolder, bytes, fileName, fOverWriteIfExist })[0];
    }
}
