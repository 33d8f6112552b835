using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// What sharing the server allows.
    /// </summary>
    [XmlType(Namespace = DocumentSharing.Ns)]
    public class HostSharingCapabilities
    {
        public HostSharingCapabilities()
        {
            // No limit is known until the server tells one.
            CustomMessageMaxLength = int.MaxValue;
        }

        public int CustomMessageMaxLength { get; set; }

        public bool SupportsServerNotifications { get; set; }

        public bool SupportsDisablingServerNotifications { get; set; }
    }
}
