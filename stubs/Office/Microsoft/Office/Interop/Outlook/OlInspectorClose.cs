// Stand-in for Microsoft.Office.Interop.Outlook.OlInspectorClose (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlInspectorClose
    {
        olSave = 0,
        olDiscard = 1,
        olPromptForSave = 2,
    }
}
