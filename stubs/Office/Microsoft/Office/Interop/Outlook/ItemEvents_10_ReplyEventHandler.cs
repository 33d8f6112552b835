// Stand-in for Microsoft.Office.Interop.Outlook.ItemEvents_10_ReplyEventHandler (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public delegate void ItemEvents_10_ReplyEventHandler(object Response, ref bool Cancel);
}
