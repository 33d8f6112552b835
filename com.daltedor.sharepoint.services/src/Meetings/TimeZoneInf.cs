using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services.Meetings
{
    /// <summary>
    /// Time zone of a meeting workspace.
    /// </summary>
    [XmlType(Namespace = Meetings.Ns)]
    public class TimeZoneInf
    {
    }
}
