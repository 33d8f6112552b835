using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// The sharing role of a recipient.
    /// </summary>
    [XmlType(Namespace = DocumentSharing.Ns)]
    public enum SharingRole
    {
        None,
        View,
        Edit,
        Owner
    }
}
