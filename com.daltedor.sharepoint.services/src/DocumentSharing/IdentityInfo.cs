using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// A principal in a DocumentSharing request or reply.
    /// </summary>
    [XmlType(Namespace = DocumentSharing.Ns)]
    public class IdentityInfo
    {
        public string Identifier { get; set; }

        public SharingIdentityType IdentityType { get; set; }

        public string EmailAddress { get; set; }

        public string DisplayName { get; set; }

        public bool IsExternal { get; set; }
    }
}
