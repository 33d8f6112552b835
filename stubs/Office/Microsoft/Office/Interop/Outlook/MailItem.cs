// Stand-in for Microsoft.Office.Interop.Outlook.MailItem (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public interface MailItem : _MailItem, ItemEvents_10_Event
    {
    }

    public class MailItemClass : OlItemClass, MailItem
    {
        internal MailItemClass(NameSpaceClass session) : base(session, OlObjectClass.olMail, "IPM.Note") { }
    }
}
