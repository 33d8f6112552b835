using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// How Document.Identifier names the document.
    /// </summary>
    [XmlType(Namespace = DocumentSharing.Ns)]
    public enum DocumentIdentifierType
    {
        WebUrl
    }
}
