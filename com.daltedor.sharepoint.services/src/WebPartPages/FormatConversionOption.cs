using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services.WebPartPages
{
    /// <summary>
    /// Direction of ConvertWebPartFormat.
    /// </summary>
    [XmlType(Namespace = WebPartPagesWebService.Ns)]
    public enum FormatConversionOption
    {
        ConvertToWebPartDesignerPersistenceFormat,
        ConvertToLegacyFormat
    }
}
