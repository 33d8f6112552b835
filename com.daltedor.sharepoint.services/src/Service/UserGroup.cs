using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;

namespace com.daltedor.sharepoint.services.Service
{
    /// <summary>
    /// Proxy of the SharePoint User Group service (_vti_bin/usergroup.asmx).
    /// </summary>
    [WebServiceBinding(Name = "UserGroupSoap", Namespace = Ns)]
    public class UserGroup : CustomSoapHttpClientProtocol
    {
        public const string Ns = "http://schemas.microsoft.com/sharepoint/soap/directory/";

        [SoapDocumentMethod]
        public XmlNode GetUserInfo(string userLoginName) => (XmlNode)Invoke("GetUserInfo", new object[] { userLoginName })[0];

        [SoapDocumentMethod]
        public void AddGroup(string groupName, string ownerIdentifier, string ownerType, string defaultUserLoginName, string description) => Invoke("AddGroup", new object[] { groupName, ownerIdentifier, ownerType, defaultUserLoginName, description });

        [SoapDocumentMethod]
        public void AddGroupToRole(string roleName, string groupName) => Invoke("AddGroupToRole", new object[] { roleName, groupName });

        [SoapDocumentMethod]
        public void AddRole(string roleName, string description, int permissionMask) => Invoke("AddRole", new object[] { roleName, description, permissionMask });

        [SoapDocumentMethod]
        public void AddRoleDef(string roleName, string description, ulong permissionMask) => Invoke("AddRoleDef", new object[] { roleName, description, permissionMask });

        [SoapDocumentMethod]
        public void AddUserCollectionToGroup(string groupName, XmlNode usersInfoXml) => Invoke("AddUserCollectionToGroup", new object[] { groupName, usersInfoXml });

        [SoapDocumentMethod]
        public void AddUserCollectionToRole(string roleName, XmlNode usersInfoXml) => Invoke("AddUserCollectionToRole", new object[] { roleName, usersInfoXml });

        [SoapDocumentMethod]
        public void AddUserToGroup(string groupName, string userName, string userLoginName, string userEmail, string userNotes) => Invoke("AddUserToGroup", new object[] { groupName, userName, userLoginName, userEmail, userNotes });

        [SoapDocumentMethod]
        public void AddUserToRole(string groupName, string userName, string userLoginName, string userEmail, string userNotes) => Invoke("AddUserToRole", new object[] { groupName, userName, userLoginName, userEmail, userNotes });

        [SoapDocumentMethod]
        public XmlNode GetAllUserCollectionFromWeb() => (XmlNode)Invoke("GetAllUserCollectionFromWeb", new object[0])[0];

        [SoapDocumentMethod]
        public XmlNode GetGroupCollection(XmlNode groupNamesXml) => (XmlNode)Invoke("GetGroupCollection", new object[] { groupNamesXml })[0];

        [SoapDocumentMethod]
        public XmlNode GetGroupCollectionFromRole(string roleName) => (XmlNode)Invoke("GetGroupCollectionFromRole", new object[] { roleName })[0];

        [SoapDocumentMethod]
        public XmlNode GetGroupCollectionFromSite() => (XmlNode)Invoke("GetGroupCollectionFromSite", new object[0])[0];

        [SoapDocumentMethod]
        public XmlNode GetGroupCollectionFromUser(string userLoginName) => (XmlNode)Invoke("GetGroupCollectionFromUser", new object[] { userLoginName })[0];

        [SoapDocumentMethod]
        public XmlNode GetGroupCollectionFromWeb() => (XmlNode)Invoke("GetGroupCollectionFromWeb", new object[0])[0];

        [SoapDocumentMethod]
        public XmlNode GetGroupInfo(string groupName) => (XmlNode)Invoke("GetGroupInfo", new object[] { groupName })[0];

        [SoapDocumentMethod]
        public XmlNode GetRoleCollection(XmlNode roleNamesXml) => (XmlNode)Invoke("GetRoleCollection", new object[] { roleNamesXml })[0];

        [SoapDocumentMethod]
        public XmlNode GetRoleCollectionFromGroup(string groupName) => (XmlNode)Invoke("GetRoleCollectionFromGroup", new object[] { groupName })[0];

        [SoapDocumentMethod]
        public XmlNode GetRoleCollectionFromUser(string userLoginName) => (XmlNode)Invoke("GetRoleCollectionFromUser", new object[] { userLoginName })[0];

        [SoapDocumentMethod]
        public XmlNode GetRoleCollectionFromWeb() => (XmlNode)Invoke("GetRoleCollectionFromWeb", new object[0])[0];

        [SoapDocumentMethod]
        public XmlNode GetRoleInfo(string roleName) => (XmlNode)Invoke("GetRoleInfo", new object[] { roleName })[0];

        [SoapDocumentMethod]
        public XmlNode GetRolesAndPermissionsForCurrentUser() => (XmlNode)Invoke("GetRolesAndPermissionsForCurrentUser", new object[0])[0];

        [SoapDocumentMethod]
        public XmlNode GetRolesAndPermissionsForSite() => (XmlNode)Invoke("GetRolesAndPermissionsForSite", new object[0])[0];

        [SoapDocumentMethod]
        public XmlNode GetUserCollection(XmlNode userLoginNamesXml) => (XmlNode)Invoke("GetUserCollection", new object[] { userLoginNamesXml })[0];

        [SoapDocumentMethod]
        public XmlNode GetUserCollectionFromGroup(string groupName) => (XmlNode)Invoke("GetUserCollectionFromGroup", new object[] { groupName })[0];

        [SoapDocumentMethod]
        public XmlNode GetUserCollectionFromRole(string roleName) => (XmlNode)Invoke("GetUserCollectionFromRole", new object[] { roleName })[0];

        [SoapDocumentMethod]
        public XmlNode GetUserCollectionFromSite() => (XmlNode)Invoke("GetUserCollectionFromSite", new object[0])[0];

        [SoapDocumentMethod]
        public XmlNode GetUserCollectionFromWeb() => (XmlNode)Invoke("GetUserCollectionFromWeb", new object[0])[0];

        [SoapDocumentMethod]
        public XmlNode GetUserLoginFromEmail(XmlNode emailXml) => (XmlNode)Invoke("GetUserLoginFromEmail", new object[] { emailXml })[0];

        [SoapDocumentMethod]
        public void RemoveGroup(string groupName) => Invoke("RemoveGroup", new object[] { groupName });

        [SoapDocumentMethod]
        public void RemoveGroupFromRole(string roleName, string groupName) => Invoke("RemoveGroupFromRole", new object[] { roleName, groupName });

        [SoapDocumentMethod]
        public void RemoveRole(string roleName) => Invoke("RemoveRole", new object[] { roleName });

        [SoapDocumentMethod]
        public void RemoveUserCollectionFromGroup(string groupName, XmlNode userLoginNamesXml) => Invoke("RemoveUserCollectionFromGroup", new object[] { groupName, userLoginNamesXml });

        [SoapDocumentMethod]
        public void RemoveUserCollectionFromRole(string roleName, XmlNode userLoginNamesXml) => Invoke("RemoveUserCollectionFromRole", new object[] { roleName, userLoginNamesXml });

        [SoapDocumentMethod]
        public void RemoveUserCollectionFromSite(XmlNode userLoginNamesXml) => Invoke("RemoveUserCollectionFromSite", new object[] { userLoginNamesXml });

        [SoapDocumentMethod]
        public void RemoveUserFromGroup(string groupName, string userLoginName) => Invoke("RemoveUserFromGroup", new object[] { groupName, userLoginName });

        [SoapDocumentMethod]
        public void RemoveUserFromRole(string roleName, string userLoginName) => Invoke("RemoveUserFromRole", new object[] { roleName, userLoginName });

        [SoapDocumentMethod]
        public void RemoveUserFromSite(string userLoginName) => Invoke("RemoveUserFromSite", new object[] { userLoginName });

        [SoapDocumentMethod]
        public void RemoveUserFromWeb(string userLoginName) => Invoke("RemoveUserFromWeb", new object[] { userLoginName });

        [SoapDocumentMethod]
        public void UpdateGroupInfo(string oldGroupName, string groupName, string ownerIdentifier, string ownerType, string description) => Invoke("UpdateGroupInfo", new object[] { oldGroupName, groupName, ownerIdentifier, ownerType, description });

        [SoapDocumentMethod]
        public void UpdateRoleDefInfo(string oldRoleName, string roleName, string description, ulong permissionMask) => Invoke("UpdateRoleDefInfo", new object[] { oldRoleName, roleName, description, permissionMask });

        [SoapDocumentMethod]
        public void UpdateRoleInfo(string oldRoleName, string roleName, string description, int permissionMask) => Invoke("UpdateRoleInfo", new object[] { oldRoleName, roleName, description, permissionMask });

        [SoapDocumentMethod]
        public void UpdateUserInfo(string userLoginName, string userName, string userEmail, string userNotes) => Invoke("UpdateUserInfo", new object[] { userLoginName, userName, userEmail, userNotes });
    }
}
