using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// The principals SetPermissions could not be given their role.
    /// </summary>
    [XmlType(Namespace = DocumentSharing.Ns)]
    public class SetPermissionsOperationResponse
    {
    }
}
