using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services.PermissionsReport
{
    /// <summary>
    /// Who can open one URL.
    /// </summary>
    [XmlType(Namespace = PermissionsReport.Ns)]
    public class PermissionResult
    {
        public string Url { get; set; }

        public bool HasAnonymousAccess { get; set; }

        public UserPermissions[] Permissions { get; set; }
    }
}
