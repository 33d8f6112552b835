using System.Web.Services;
using System.Web.Services.Protocols;

namespace com.daltedor.sharepoint.services.Profile
{
    /// <summary>
    /// Proxy of the SharePoint User Profile service (_vti_bin/UserProfileService.asmx).
    /// </summary>
    [WebServiceBinding(Name = "UserProfileServiceSoap", Namespace = Ns)]
    public class UserProfileService : CustomSoapHttpClientProtocol
    {
        public const string Ns = "http://microsoft.com/webservices/SharePointPortalServer/UserProfileService";

        [SoapDocumentMethod]
        public ContactData AddColleague(string accountName, string colleagueAccountName, string group, Privacy privacy, bool isInWorkGroup) => (ContactData)Invoke("AddColleague", new object[] { accountName, colleagueAccountName, group, privacy, isInWorkGroup })[0];

        [SoapDocumentMethod]
        public void RemoveColleague(string accountName, string colleagueAccountName) => Invoke("RemoveColleague", new object[] { accountName, colleagueAccountName });

        [SoapDocumentMethod]
        public ContactData[] GetUserColleagues(string accountName) => (ContactData[])Invoke("GetUserColleagues", new object[] { accountName })[0];

        [SoapDocumentMethod]
        public void ModifyUserPropertyByAccountName(string accountName, PropertyData[] newData) => Invoke("ModifyUserPropertyByAccountName", new object[] { accountName, newData });

        [SoapDocumentMethod]
        public PropertyData[] GetUserProfileByName(string accountName) => (PropertyData[])Invoke("GetUserProfileByName", new object[] { accountName })[0];

        [SoapDocumentMethod]
        public PropertyData[] GetUserProfileByGuid(System.Guid userGuid) => (PropertyData[])Invoke("GetUserProfileByGuid", new object[] { userGuid })[0];

        [SoapDocumentMethod]
        public MembershipData[] GetUserMemberships(string accountName) => (MembershipData[])Invoke("GetUserMemberships", new object[] { accountName })[0];

        [SoapDocumentMethod]
        public QuickLinkData[] GetUserLinks(string accountName) => (QuickLinkData[])Invoke("GetUserLinks", new object[] { accountName })[0];

        [SoapDocumentMethod]
        public QuickLinkData AddLink(string accountName, string name, string url, string group, Privacy privacy) => (QuickLinkData)Invoke("AddLink", new object[] { accountName, name, url, group, privacy })[0];

        [SoapDocumentMethod]
        public void RemoveLink(string accountName, int id) => Invoke("RemoveLink", new object[] { accountName, id });

        [SoapDocumentMethod]
        public void UpdateLink(string accountName, QuickLinkData data) => Invoke("UpdateLink", new object[] { accountName, data });
    }
}
