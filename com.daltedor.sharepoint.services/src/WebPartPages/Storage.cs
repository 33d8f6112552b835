using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services.WebPartPages
{
    /// <summary>
    /// Which Web Part storage a call works on.
    /// </summary>
    [XmlType(Namespace = WebPartPagesWebService.Ns)]
    public enum Storage
    {
        None,
        Personal,
        Shared
    }
}
