using System.Web.Services;
using System.Web.Services.Protocols;

namespace com.daltedor.sharepoint.services.SiteData
{
    /// <summary>
    /// Proxy of the SharePoint Site Data service (_vti_bin/sitedata.asmx).
    /// </summary>
    [WebServiceBinding(Name = "SiteDataSoap", Namespace = Ns)]
    public class SiteData : CustomSoapHttpClientProtocol
    {
        public const string Ns = "http://schemas.microsoft.com/sharepoint/soap/";

        [SoapDocumentMethod]
        public uint GetSiteAndWeb(string strUrl, out string strSite, out string strWeb)
        {
            var results = Invoke("GetSiteAndWeb", new object[] { strUrl });
            strSite = (string)results[1];
            strWeb = (string)results[2];
            return (uint)results[0];
        }

        [SoapDocumentMethod]
        public uint GetSite(out _sSiteMetadata sSiteMetadata, out _sWebWithTime[] vWebs, out string strUsers, out string strGroups, out string[] vGroups)
        {
            var results = Invoke("GetSite", new object[0]);
            sSiteMetadata = (_sSiteMetadata)results[1];
            vWebs = (_sWebWithTime[])results[2];
            strUsers = (string)results[3];
            strGroups = (string)results[4];
            vGroups = (string[])results[5];
            return (uint)results[0];
        }

        [SoapDocumentMethod]
        public uint GetWeb(out _sWebMetadata sWebMetadata, out _sWebWithTime[] vWebs, out _sListWithTime[] vLists, out _sFPUrl[] vFPUrls, out string strRoles, out string[] vRolesUsers, out string[] vRolesGroups)
        {
            var results = Invoke("GetWeb", new object[0]);
            sWebMetadata = (_sWebMetadata)results[1];
            vWebs = (_sWebWithTime[])results[2];
            vLists = (_sListWithTime[])results[3];
            vFPUrls = (_sFPUrl[])results[4];
            strRoles = (string)results[5];
            vRolesUsers = (string[])results[6];
            vRolesGroups = (string[])results[7];
            return (uint)results[0];
        }

        [SoapDocumentMethod]
        public uint GetList(string strListName, out _sListMetadata sListMetadata, out _sProperty[] vProperties)
        {
            var results = Invoke("GetList", new object[] { strListName });
            sListMetadata = (_sListMetadata)results[1];
            vProperties = (_sProperty[])results[2];
            return (uint)results[0];
        }

        [SoapDocumentMethod]
        public string GetListItems(string strListName, string strQuery, string strViewFields, uint uRowLimit) => (string)Invoke("GetListItems", new object[] { strListName, strQuery, strViewFields, uRowLimit })[0];

        [SoapDocumentMethod]
        public uint EnumerateFolder(string strFolderUrl, out _sFPUrl[] vUrls)
        {
            var results = Invoke("EnumerateFolder", new object[] { strFolderUrl });
            vUrls = (_sFPUrl[])results[1];
            return (uint)results[0];
        }

        [SoapDocumentMethod]
        public uint GetAttachments(string strListName, string strItemId, out string[] vAttachments)
        {
            var results = Invoke("GetAttachments", new object[] { strListName, strItemId });
            vAttachments = (string[])results[1];
            return (uint)results[0];
        }

        [SoapDocumentMethod]
        public bool GetURLSegments(string strURL, out string strWebID, out string strBucketID, out string strListID, out string strItemID)
        {
            var results = Invoke("GetURLSegments", new object[] { strURL });
            strWebID = (string)results[1];
            strBucketID = (string)results[2];
            strListID = (string)results[3];
            strItemID = (string)results[4];
            return (bool)results[0];
        }

        [SoapDocumentMethod]
        public uint GetListCollection(out _sList[] vLists)
        {
            var results = Invoke("GetListCollection", new object[0]);
            vLists = (_sList[])results[1];
            return (uint)results[0];
        }

        [SoapDocumentMethod]
        public string GetContent(ObjectType objectType, string objectId, string folderUrl, string itemId, bool retrieveChildItems, bool securityOnly, ref string lastItemIdOnPage)
        {
            var results = Invoke("GetContent", new object[] { objectType, objectId, folderUrl, itemId, retrieveChildItems, securityOnly, lastItemIdOnPage });
            lastItemIdOnPage = (string)results[1];
            return (string)results[0];
        }

        [SoapDocumentMethod]
        public uint GetSiteUrl(string Url, out string siteUrl, out string siteId)
        {
            var results = Invoke("GetSiteUrl", new object[] { Url });
            siteUrl = (string)results[1];
            siteId = (string)results[2];
            return (uint)results[0];
        }

        [SoapDocumentMethod]
        public string GetChanges(ObjectType objectType, string contentDatabaseId, ref string LastChangeId, ref string CurrentChangeId, int Timeout, out bool moreChanges)
        {
            var results = Invoke("GetChanges", new object[] { objectType, contentDatabaseId, LastChangeId, CurrentChangeId, Timeout });
            LastChangeId = (string)results[1];
            CurrentChangeId = (string)results[2];
            moreChanges = (bool)results[3];
            return (string)results[0];
        }
    }
}
