using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// What SetLinks does with a tokenized (guest) link.
    /// </summary>
    [XmlType(Namespace = DocumentSharing.Ns)]
    public enum SetLinkAction
    {
        Generate
    }
}
