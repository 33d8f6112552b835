// Stand-in for Microsoft.Office.Interop.Outlook.ExplorersEvents_NewExplorerEventHandler (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public delegate void ExplorersEvents_NewExplorerEventHandler(Explorer Explorer);
}
