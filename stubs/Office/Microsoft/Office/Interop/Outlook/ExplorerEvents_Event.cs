// Stand-in for Microsoft.Office.Interop.Outlook.ExplorerEvents_Event (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public interface ExplorerEvents_Event
    {
        event ExplorerEvents_CloseEventHandler Close;
        event ExplorerEvents_SelectionChangeEventHandler SelectionChange;
    }
}
