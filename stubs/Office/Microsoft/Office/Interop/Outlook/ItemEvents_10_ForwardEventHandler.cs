// Stand-in for Microsoft.Office.Interop.Outlook.ItemEvents_10_ForwardEventHandler (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public delegate void ItemEvents_10_ForwardEventHandler(object Forward, ref bool Cancel);
}
