// Stand-in for Microsoft.Office.Interop.Outlook.InspectorEvents_CloseEventHandler (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public delegate void InspectorEvents_CloseEventHandler();
}
