using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services.Meetings
{
    /// <summary>
    /// An attendee's answer to a meeting request.
    /// </summary>
    [XmlType(Namespace = Meetings.Ns)]
    public enum AttendeeResponse
    {
        responseAccepted,
        responseTentative,
        responseDeclined
    }
}
