using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services.Webs
{
    /// <summary>
    /// Whether a page differs from its site definition.
    /// </summary>
    [XmlType(Namespace = Webs.Ns)]
    public enum CustomizedPageStatus
    {
        None,
        Uncustomized,
        Customized
    }
}
