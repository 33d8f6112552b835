using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services.Sites
{
    /// <summary>
    /// A form digest for REST and form posts, with its lifetime.
    /// </summary>
    [XmlType(Namespace = Sites.Ns)]
    public class FormDigestInformation
    {
        public string DigestValue { get; set; }

        public int TimeoutSeconds { get; set; }
    }
}
