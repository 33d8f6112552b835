using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;

namespace com.daltedor.sharepoint.services.Meetings
{
    /// <summary>
    /// Proxy of the SharePoint Meetings service (_vti_bin/meetings.asmx).
    /// </summary>
    [WebServiceBinding(Name = "MeetingsSoap", Namespace = Ns)]
    public class Meetings : CustomSoapHttpClientProtocol
    {
        public const string Ns = "http://schemas.microsoft.com/sharepoint/soap/meetings/";

        [SoapDocumentMethod]
        public XmlNode CreateWorkspace(string title, string templateName, uint lcid, TimeZoneInf timeZoneInformation) => (XmlNode)Invoke("CreateWorkspace", new object[] { title, templateName, lcid, timeZoneInformation })[0];

        [SoapDocumentMethod]
        public void DeleteWorkspace() => Invoke("DeleteWorkspace", new object[0]);

        [SoapDocumentMethod]
        public XmlNode GetMeetingWorkspaces(bool recurring) => (XmlNode)Invoke("GetMeetingWorkspaces", new object[] { recurring })[0];

        [SoapDocumentMethod]
        public void SetWorkspaceTitle(string title) => Invoke("SetWorkspaceTitle", new object[] { title });

        [SoapDocumentMethod]
        public XmlNode AddMeetingFromICal(string organizerEmail, string icalText) => (XmlNode)Invoke("AddMeetingFromICal", new object[] { organizerEmail, icalText })[0];

        [SoapDocumentMethod]
        public XmlNode AddMeeting(string organizerEmail, string uid, uint sequence, System.DateTime utcDateStamp, string title, string location, System.DateTime utcDateStart, System.DateTime utcDateEnd, bool nonGregorian) => (XmlNode)Invoke("AddMeeting", new object[] { organizerEmail, uid, sequence, utcDateStamp, title, location, utcDateStart, utcDateEnd, nonGregorian })[0];

        [SoapDocumentMethod]
        public XmlNode UpdateMeetingFromICal(string icalText, bool ignoreAttendees) => (XmlNode)Invoke("UpdateMeetingFromICal", new object[] { icalText, ignoreAttendees })[0];

        [SoapDocumentMethod]
        public void UpdateMeeting(string uid, uint sequence, System.DateTime utcDateStamp, string title, string location, System.DateTime utcDateStart, System.DateTime utcDateEnd, bool nonGregorian) => Invoke("UpdateMeeting", new object[] { uid, sequence, utcDateStamp, title, location, utcDateStart, utcDateEnd, nonGregorian });

        [SoapDocumentMethod]
        public void RemoveMeeting(uint recurrenceId, string uid, uint sequence, System.DateTime utcDateStamp, bool cancelMeeting) => Invoke("RemoveMeeting", new object[] { recurrenceId, uid, sequence, utcDateStamp, cancelMeeting });

        [SoapDocumentMethod]
        public void SetAttendeeResponse(string attendeeEmail, uint recurrenceId, string uid, uint sequence, System.DateTime utcDateTimeOrganizerCriticalChange, System.DateTime utcDateTimeAttendeeCriticalChange, AttendeeResponse response) => Invoke("SetAttendeeResponse", new object[] { attendeeEmail, recurrenceId, uid, sequence, utcDateTimeOrganizerCriticalChange, utcDateTimeAttendeeCriticalChange, response });

        [SoapDocumentMethod]
        public XmlNode GetMeetingsInformation(uint requestFlags, uint lcid) => (XmlNode)Invoke("GetMeetingsInformation", new object[] { requestFlags, lcid })[0];

        [SoapDocumentMethod]
        public void RestoreMeeting(string uid) => Invoke("RestoreMeeting", new object[] { uid });
    }
}
