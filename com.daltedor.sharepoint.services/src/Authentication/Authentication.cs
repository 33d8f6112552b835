using System.Web.Services;
using System.Web.Services.Protocols;

namespace com.daltedor.sharepoint.services.Authentication
{
    /// <summary>
    /// Proxy of the SharePoint Authentication service (_vti_bin/authentication.asmx).
    /// </summary>
    [WebServiceBinding(Name = "AuthenticationSoap", Namespace = Ns)]
    public class Authentication : CustomSoapHttpClientProtocol
    {
        public const string Ns = "http://schemas.microsoft.com/sharepoint/soap/";

        [SoapDocumentMethod]
        public LoginResult Login(string username, string password) => (LoginResult)Invoke("Login", new object[] { username, password })[0];

        [SoapDocumentMethod]
        public AuthenticationMode Mode() => (AuthenticationMode)Invoke("Mode", new object[0])[0];
    }
}
