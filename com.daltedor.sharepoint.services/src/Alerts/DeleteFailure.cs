using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services.Alerts
{
    /// <summary>
    /// An alert DeleteAlerts could not delete, with the reason.
    /// </summary>
    [XmlType(Namespace = Alerts.Ns)]
    public class DeleteFailure
    {
    }
}
