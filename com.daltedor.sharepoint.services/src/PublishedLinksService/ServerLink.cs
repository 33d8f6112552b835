using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services.PublishedLinksService
{
    /// <summary>
    /// A link published to Office clients.
    /// </summary>
    [XmlType(Namespace = PublishedLinksService.Ns)]
    public class ServerLink
    {
        public string Title { get; set; }

        public string Url { get; set; }

        public long LinkType { get; set; }

        public bool IsMember { get; set; }

        public bool IsPublished { get; set; }
    }
}
