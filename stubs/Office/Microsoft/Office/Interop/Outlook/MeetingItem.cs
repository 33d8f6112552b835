// Stand-in for Microsoft.Office.Interop.Outlook.MeetingItem (the Outlook object model; Outlook is the host program).
// A meeting request received for an appointment.
namespace Microsoft.Office.Interop.Outlook
{
    public interface MeetingItem : _MeetingItem, ItemEvents_10_Event
    {
    }

    public class MeetingItemClass : OlItemClass, MeetingItem
    {
        private readonly AppointmentItemClass _appointment;

        internal MeetingItemClass(NameSpaceClass session, AppointmentItemClass appointment)
            : base(session, OlObjectClass.olMeetingRequest, "IPM.Schedule.Meeting.Request")
        {
            _appointment = appointment;
            Subject = appointment.Subject;
            Body = appointment.Body;
            SenderName = appointment.SenderName;
            SenderEmailAddress = appointment.SenderEmailAddress;
            SenderEmailType = appointment.SenderEmailType;
            Sent = true;
            ReceivedTime = appointment.SentOn;
        }

        /// <summary>The appointment the request is for; AddToCalendar files it in the Calendar when it is in no folder.</summary>
        public AppointmentItem GetAssociatedAppointment(bool AddToCalendar)
        {
            if (AddToCalendar && _appointment.Folder == null) _appointment.Save();
            return _appointment;
        }
    }
}
