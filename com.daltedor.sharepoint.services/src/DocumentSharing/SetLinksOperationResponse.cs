using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// The document's tokenized links.
    /// </summary>
    [XmlType(Namespace = DocumentSharing.Ns)]
    public class SetLinksOperationResponse
    {
    }
}
