using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services.WebPartPages
{
    /// <summary>
    /// Which version of the Web Part Pages behaviour a call asks for.
    /// </summary>
    [XmlType(Namespace = WebPartPagesWebService.Ns)]
    public enum SPWebServiceBehavior
    {
        Version2,
        Version3
    }
}
