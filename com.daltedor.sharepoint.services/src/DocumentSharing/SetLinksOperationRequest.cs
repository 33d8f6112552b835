using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// Asks for the document's tokenized edit and view links.
    /// </summary>
    [XmlType(Namespace = DocumentSharing.Ns)]
    public class SetLinksOperationRequest
    {
        public SharingOperationBaseRequest BaseRequest { get; set; }

        public Document Document { get; set; }

        public SetLinkAction TokenizedEditLinkAction { get; set; }

        public SetLinkAction TokenizedViewLinkAction { get; set; }
    }
}
