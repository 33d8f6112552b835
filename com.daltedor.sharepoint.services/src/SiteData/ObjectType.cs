using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services.SiteData
{
    /// <summary>
    /// Kinds of objects GetContent and GetChanges read.
    /// </summary>
    [XmlType(Namespace = SiteData.Ns)]
    public enum ObjectType
    {
        VirtualServer,
        ContentDatabase,
        SiteCollection,
        Site,
        Folder,
        List,
        ListItem,
        ListItemAttachments
    }
}
