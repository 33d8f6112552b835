using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services.Authentication
{
    /// <summary>
    /// Outcome of a forms login; on success the reply also sets the login cookie.
    /// </summary>
    [XmlType(Namespace = Authentication.Ns)]
    public class LoginResult
    {
        public LoginErrorCode ErrorCode { get; set; }
    }
}
