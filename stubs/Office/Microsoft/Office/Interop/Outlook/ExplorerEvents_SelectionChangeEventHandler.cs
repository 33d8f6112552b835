// Stand-in for Microsoft.Office.Interop.Outlook.ExplorerEvents_SelectionChangeEventHandler (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public delegate void ExplorerEvents_SelectionChangeEventHandler();
}
