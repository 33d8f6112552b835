// Stand-in for Microsoft.Office.Interop.Outlook.ItemEvents_10_CloseEventHandler (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public delegate void ItemEvents_10_CloseEventHandler(ref bool Cancel);
}
