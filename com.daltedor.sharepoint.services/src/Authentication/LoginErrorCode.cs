using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services.Authentication
{
    /// <summary>
    /// Error code of a forms login.
    /// </summary>
    [XmlType(Namespace = Authentication.Ns)]
    public enum LoginErrorCode
    {
        NoError,
        NotInFormsAuthenticationMode,
        PasswordNotMatch
    }
}
