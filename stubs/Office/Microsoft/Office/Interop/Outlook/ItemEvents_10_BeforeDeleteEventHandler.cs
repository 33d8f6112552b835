// Stand-in for Microsoft.Office.Interop.Outlook.ItemEvents_10_BeforeDeleteEventHandler (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public delegate void ItemEvents_10_BeforeDeleteEventHandler(object Item, ref bool Cancel);
}
