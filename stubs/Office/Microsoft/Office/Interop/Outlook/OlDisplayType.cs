// Stand-in for Microsoft.Office.Interop.Outlook.OlDisplayType (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlDisplayType
    {
        olUser = 0,
        olDistList = 1,
    }
}
