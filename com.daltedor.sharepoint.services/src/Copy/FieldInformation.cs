using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services.Copy
{
    /// <summary>
    /// A field value of an item read or written by the Copy service.
    /// </summary>
    [XmlType(Namespace = Copy.Ns)]
    public class FieldInformation
    {
    }
}
