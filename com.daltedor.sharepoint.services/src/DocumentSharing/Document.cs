using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// The document a DocumentSharing request is about.
    /// </summary>
    [XmlType(Namespace = DocumentSharing.Ns)]
    public class Document
    {
        public string Identifier { get; set; }

        public DocumentIdentifierType IdentifierType { get; set; }
    }
}
