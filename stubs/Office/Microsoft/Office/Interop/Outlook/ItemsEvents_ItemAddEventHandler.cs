// Stand-in for Microsoft.Office.Interop.Outlook.ItemsEvents_ItemAddEventHandler (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public delegate void ItemsEvents_ItemAddEventHandler(object Item);
}
