using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services.Copy
{
    /// <summary>
    /// Outcome of copying into one destination.
    /// </summary>
    [XmlType(Namespace = Copy.Ns)]
    public class CopyResult
    {
    }
}
