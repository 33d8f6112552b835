// Stand-in for Microsoft.Office.Interop.Outlook.ApplicationEvents_11_Event (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public interface ApplicationEvents_11_Event
    {
        event ApplicationEvents_11_ItemSendEventHandler ItemSend;
        event ApplicationEvents_11_AttachmentContextMenuDisplayEventHandler AttachmentContextMenuDisplay;
        event ApplicationEvents_11_ItemContextMenuDisplayEventHandler ItemContextMenuDisplay;
    }
}
