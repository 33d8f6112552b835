using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services.Alerts
{
    /// <summary>
    /// The current user's alerts on the site, as the Alerts service returns them.
    /// </summary>
    [XmlType(Namespace = Alerts.Ns)]
    public class AlertInfo
    {
    }
}
