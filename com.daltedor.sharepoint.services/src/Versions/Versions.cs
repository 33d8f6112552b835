using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;

namespace com.daltedor.sharepoint.services.Versions
{
    /// <summary>
    /// Proxy of the SharePoint Versions service (_vti_bin/versions.asmx).
    /// </summary>
    [WebServiceBinding(Name = "VersionsSoap", Namespace = Ns)]
    public class Versions : CustomSoapHttpClientProtocol
    {
        public const string Ns = "http://schemas.microsoft.com/sharepoint/soap/";

        [SoapDocumentMethod]
        public XmlNode GetVersions(string fileName) => (XmlNode)Invoke("GetVersions", new object[] { fileName })[0];

        [SoapDocumentMethod]
        public XmlNode RestoreVersion(string fileName, string fileVersion) => (XmlNode)Invoke("RestoreVersion", new object[] { fileName, fileVersion })[0];

        [SoapDocumentMethod]
        public XmlNode DeleteVersion(string fileName, string fileVersion) => (XmlNode)Invoke("DeleteVersion", new object[] { fileName, fileVersion })[0];

        [SoapDocumentMethod]
        public XmlNode DeleteAllVersions(string fileName) => (XmlNode)Invoke("DeleteAllVersions", new object[] { fileName })[0];
    }
}
