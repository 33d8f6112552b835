using System.Web.Services;
using System.Web.Services.Protocols;

namespace com.daltedor.sharepoint.services.People
{
    /// <summary>
    /// Proxy of the SharePoint People service (_vti_bin/people.asmx).
    /// </summary>
    [WebServiceBinding(Name = "PeopleSoap", Namespace = Ns)]
    public class People : CustomSoapHttpClientProtocol
    {
        public const string Ns = "http://schemas.microsoft.com/sharepoint/soap/";

        [SoapDocumentMethod]
        public PrincipalInfo[] ResolvePrincipals(string[] principalKeys, SPPrincipalType principalType, bool addToUserInfoList) => (PrincipalInfo[])Invoke("ResolvePrincipals", new object[] { principalKeys, principalType, addToUserInfoList })[0];

        [SoapDocumentMethod]
        public PrincipalInfo[] SearchPrincipals(string searchText, int maxResults, SPPrincipalType principalType) => (PrincipalInfo[])Invoke("SearchPrincipals", new object[] { searchText, maxResults, principalType })[0];
    }
}
