// Stand-in for Microsoft.Office.Interop.Outlook.OlSaveAsType (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlSaveAsType
    {
        olTXT = 0,
        olRTF = 1,
        olMSG = 3,
        olHTML = 5,
        olMSGUnicode = 9,
    }
}
