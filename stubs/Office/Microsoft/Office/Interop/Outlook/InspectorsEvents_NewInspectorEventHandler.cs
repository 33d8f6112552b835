// Stand-in for Microsoft.Office.Interop.Outlook.InspectorsEvents_NewInspectorEventHandler (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public delegate void InspectorsEvents_NewInspectorEventHandler(Inspector Inspector);
}
