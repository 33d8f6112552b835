using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;

namespace com.daltedor.sharepoint.services.WebPartPages
{
    /// <summary>
    /// Proxy of the SharePoint Web Part Pages service (_vti_bin/WebPartPages.asmx).
    /// </summary>
    [WebServiceBinding(Name = "WebPartPagesWebServiceSoap", Namespace = Ns)]
    public class WebPartPagesWebService : CustomSoapHttpClientProtocol
    {
        public const string Ns = "http://microsoft.com/sharepoint/webpartpages";

        [SoapDocumentMethod]
        public string GetWebPartPageDocument(string documentName) => (string)Invoke("GetWebPartPageDocument", new object[] { documentName })[0];

        [SoapDocumentMethod]
        public string GetWebPartPage(string documentName, SPWebServiceBehavior behavior) => (string)Invoke("GetWebPartPage", new object[] { documentName, behavior })[0];

        [SoapDocumentMethod]
        public string RenderWebPartForEdit(string webPartXml) => (string)Invoke("RenderWebPartForEdit", new object[] { webPartXml })[0];

        [SoapDocumentMethod]
        public string GetXmlDataFromDataSource(string queryXml) => (string)Invoke("GetXmlDataFromDataSource", new object[] { queryXml })[0];

        [SoapDocumentMethod]
        public string GetFormCapabilityFromDataSourceControl(string dscXml) => (string)Invoke("GetFormCapabilityFromDataSourceControl", new object[] { dscXml })[0];

        [SoapDocumentMethod]
        public string GetDataFromDataSourceControl(string dscXml, string contextUrl) => (string)Invoke("GetDataFromDataSourceControl", new object[] { dscXml, contextUrl })[0];

        [SoapDocumentMethod]
        public string FetchLegalWorkflowActions() => (string)Invoke("FetchLegalWorkflowActions", new object[0])[0];

        [SoapDocumentMethod]
        public string ValidateWorkflowMarkupAndCreateSupportObjects(string workflowMarkupText, string rulesText, string configBlob, string flag) => (string)Invoke("ValidateWorkflowMarkupAndCreateSupportObjects", new object[] { workflowMarkupText, rulesText, configBlob, flag })[0];

        [SoapDocumentMethod]
        public string AssociateWorkflowMarkup(string configUrl, string configVersion) => (string)Invoke("AssociateWorkflowMarkup", new object[] { configUrl, configVersion })[0];

        [SoapDocumentMethod]
        public string RemoveWorkflowAssociation(string configUrl, string configVersion) => (string)Invoke("RemoveWorkflowAssociation", new object[] { configUrl, configVersion })[0];

        [SoapDocumentMethod]
        public string ConvertWebPartFormat(string inputFormat, FormatConversionOption formatConversionOption) => (string)Invoke("ConvertWebPartFormat", new object[] { inputFormat, formatConversionOption })[0];

        [SoapDocumentMethod]
        public string GetAssemblyMetaData(string assemblyName, string baseTypes) => (string)Invoke("GetAssemblyMetaData", new object[] { assemblyName, baseTypes })[0];

        [SoapDocumentMethod]
        public string GetBindingResourceData(string ResourceName) => (string)Invoke("GetBindingResourceData", new object[] { ResourceName })[0];

        [SoapDocumentMethod]
        public string ExecuteProxyUpdates(string updateData) => (string)Invoke("ExecuteProxyUpdates", new object[] { updateData })[0];

        [SoapDocumentMethod]
        public System.Guid AddWebPartToZone(string pageUrl, string webPartXml, Storage storage, string zoneId, int zoneIndex) => (System.Guid)Invoke("AddWebPartToZone", new object[] { pageUrl, webPartXml, storage, zoneId, zoneIndex })[0];

        [SoapDocumentMethod]
        public System.Guid AddWebPart(string pageUrl, string webPartXml, Storage storage) => (System.Guid)Invoke("AddWebPart", new object[] { pageUrl, webPartXml, storage })[0];

        [SoapDocumentMethod]
        public string GetWebPart(string pageurl, System.Guid storageKey, Storage storage) => (string)Invoke("GetWebPart", new object[] { pageurl, storageKey, storage })[0];

        [SoapDocumentMethod]
        public string GetWebPart2(string pageurl, System.Guid storageKey, Storage storage, SPWebServiceBehavior behavior) => (string)Invoke("GetWebPart2", new object[] { pageurl, storageKey, storage, behavior })[0];

        [SoapDocumentMethod]
        public XmlNode GetCustomControlList() => (XmlNode)Invoke("GetCustomControlList", new object[0])[0];

        [SoapDocumentMethod]
        public XmlNode GetSafeAssemblyInfo() => (XmlNode)Invoke("GetSafeAssemblyInfo", new object[0])[0];

        [SoapDocumentMethod]
        public XmlNode GetWebPartProperties(string pageUrl, Storage storage) => (XmlNode)Invoke("GetWebPartProperties", new object[] { pageUrl, storage })[0];

        [SoapDocumentMethod]
        public XmlNode GetWebPartProperties2(string pageUrl, Storage storage, SPWebServiceBehavior behavior) => (XmlNode)Invoke("GetWebPartProperties2", new object[] { pageUrl, storage, behavior })[0];

        [SoapDocumentMethod]
        public void SaveWebPart(string pageUrl, System.Guid storageKey, string webPartXml, Storage storage) => Invoke("SaveWebPart", new object[] { pageUrl, storageKey, webPartXml, storage });

        [SoapDocumentMethod]
        public void SaveWebPart2(string pageUrl, System.Guid storageKey, string webPartXml, Storage storage, bool allowTypeChange) => Invoke("SaveWebPart2", new object[] { pageUrl, storageKey, webPartXml, storage, allowTypeChange });

        [SoapDocumentMethod]
        public void DeleteWebPart(string pageUrl, System.Guid storageKey, Storage storage) => Invoke("DeleteWebPart", new object[] { pageUrl, storageKey, storage });

        [SoapDocumentMethod]
        public string GetWebPartPageConnectionInfo(string sourcePageUrl, string sourcePageContents, string providerPartID, string lcid) => (string)Invoke("GetWebPartPageConnectionInfo", new object[] { sourcePageUrl, sourcePageContents, providerPartID, lcid })[0];

        [SoapDocumentMethod]
        public string GetWebPartCrossPageCompatibility(string sourcePageUrl, string sourcePageContents, string targetPageUrl, string targetPageContents, string providerPartID, string lcid) => (string)Invoke("GetWebPartCrossPageCompatibility", new object[] { sourcePageUrl, sourcePageContents, targetPageUrl, targetPageContents, providerPartID, lcid })[0];
    }
}
