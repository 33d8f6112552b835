using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services.Authentication
{
    /// <summary>
    /// How the site authenticates its users.
    /// </summary>
    [XmlType(Namespace = Authentication.Ns)]
    public enum AuthenticationMode
    {
        None,
        Windows,
        Passport,
        Forms
    }
}
