// Stand-in for Microsoft.Office.Interop.Outlook.OlObjectClass (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlObjectClass
    {
        olAppointment = 26,
        olMail = 43,
        olMeetingRequest = 53,
        olMeetingCancellation = 54,
        olMeetingResponseNegative = 55,
        olMeetingResponsePositive = 56,
        olMeetingResponseTentative = 57,
    }
}
