using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services.PermissionsReport
{
    /// <summary>
    /// Whether one login can open a URL.
    /// </summary>
    [XmlType(Namespace = PermissionsReport.Ns)]
    public class UserPermissions
    {
        public string LoginName { get; set; }

        public bool? CanOpen { get; set; }
    }
}
