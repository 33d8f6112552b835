// Stand-in for Microsoft.Office.Interop.Outlook.OlPermission (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlPermission
    {
        olUnrestricted = 0,
        olDoNotForward = 1,
        olPermissionTemplate = 2,
    }
}
