// Stand-in for Microsoft.Office.Interop.Outlook.AppointmentItem (the Outlook object model; Outlook is the host program).
// Sending an appointment invites its attendees: the user's own invitation arrives as a meeting request.
namespace Microsoft.Office.Interop.Outlook
{
    public interface AppointmentItem : _AppointmentItem, ItemEvents_10_Event
    {
    }

    public class AppointmentItemClass : OlItemClass, AppointmentItem
    {
        internal AppointmentItemClass(NameSpaceClass session) : base(session, OlObjectClass.olAppointment, "IPM.Appointment") { }

        protected override FolderClass SentFolder => (FolderClass)Session.GetDefaultFolder(OlDefaultFolders.olFolderCalendar);

        protected override void Deliver(FolderClass inbox) => new MeetingItemClass(Session, this).Place(inbox);
    }
}
