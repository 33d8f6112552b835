// Stand-in for Microsoft.Office.Interop.Outlook.InspectorEvents_Event (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public interface InspectorEvents_Event
    {
        event InspectorEvents_CloseEventHandler Close;
    }
}
