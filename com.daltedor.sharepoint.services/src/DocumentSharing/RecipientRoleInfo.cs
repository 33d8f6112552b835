using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// A principal with the role it has or is given on the document.
    /// </summary>
    [XmlType(Namespace = DocumentSharing.Ns)]
    public class RecipientRoleInfo
    {
        public IdentityInfo Recipient { get; set; }

        public SharingRole Role { get; set; }
    }
}
