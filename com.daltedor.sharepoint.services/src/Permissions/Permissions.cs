using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;

namespace com.daltedor.sharepoint.services.Permissions
{
    /// <summary>
    /// Proxy of the SharePoint Permissions service (_vti_bin/permissions.asmx).
    /// </summary>
    [WebServiceBinding(Name = "PermissionsSoap", Namespace = Ns)]
    public class Permissions : CustomSoapHttpClientProtocol
    {
        public const string Ns = "http://schemas.microsoft.com/sharepoint/soap/directory/";

        [SoapDocumentMethod]
        public XmlNode GetPermissionCollection(string objectName, string objectType) => (XmlNode)Invoke("GetPermissionCollection", new object[] { objectName, objectType })[0];

        [SoapDocumentMethod]
        public void AddPermission(string objectName, string objectType, string permissionIdentifier, string permissionType, int permissionMask) => Invoke("AddPermission", new object[] { objectName, objectType, permissionIdentifier, permissionType, permissionMask });

        [SoapDocumentMethod]
        public void AddPermissionCollection(string objectName, string objectType, XmlNode permissionsInfoXml) => Invoke("AddPermissionCollection", new object[] { objectName, objectType, permissionsInfoXml });

        [SoapDocumentMethod]
        public void UpdatePermission(string objectName, string objectType, string permissionIdentifier, string permissionType, int permissionMask) => Invoke("UpdatePermission", new object[] { objectName, objectType, permissionIdentifier, permissionType, permissionMask });

        [SoapDocumentMethod]
        public void RemovePermission(string objectName, string objectType, string permissionIdentifier, string permissionType) => Invoke("RemovePermission", new object[] { objectName, objectType, permissionIdentifier, permissionType });

        [SoapDocumentMethod]
        public void RemovePermissionCollection(string objectName, string objectType, XmlNode memberIdsXml) => Invoke("RemovePermissionCollection", new object[] { objectName, objectType, memberIdsXml });
    }
}
