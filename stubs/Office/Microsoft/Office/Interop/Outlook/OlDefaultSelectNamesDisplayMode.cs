// Stand-in for Microsoft.Office.Interop.Outlook.OlDefaultSelectNamesDisplayMode (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlDefaultSelectNamesDisplayMode
    {
        olDefaultMail = 1,
        olDefaultMembers = 4,
    }
}
