using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// How much detail GetPermissions returns about each principal.
    /// </summary>
    [XmlType(Namespace = DocumentSharing.Ns)]
    public enum PrincipalDetailsView
    {
        Basic
    }
}
