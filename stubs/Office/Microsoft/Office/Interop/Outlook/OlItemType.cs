// Stand-in for Microsoft.Office.Interop.Outlook.OlItemType (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType
    {
        olMailItem = 0,
        olAppointmentItem = 1,
        olContactItem = 2,
        olJournalItem = 4,
    }
}
