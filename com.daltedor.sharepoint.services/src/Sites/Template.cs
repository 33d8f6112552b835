using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services.Sites
{
    /// <summary>
    /// A site template.
    /// </summary>
    [XmlType(Namespace = Sites.Ns)]
    public class Template
    {
    }
}
