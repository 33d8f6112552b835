// Stand-in for Microsoft.Office.Interop.Outlook.ItemEvents_10_AttachmentRemoveEventHandler (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public delegate void ItemEvents_10_AttachmentRemoveEventHandler(Attachment Attachment);
}
