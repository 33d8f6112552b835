// Stand-in for Microsoft.Office.Interop.Outlook.ItemEvents_10_Event (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public interface ItemEvents_10_Event
    {
        event ItemEvents_10_AttachmentAddEventHandler AttachmentAdd;
        event ItemEvents_10_AttachmentRemoveEventHandler AttachmentRemove;
        event ItemEvents_10_BeforeDeleteEventHandler BeforeDelete;
        event ItemEvents_10_CloseEventHandler Close;
        event ItemEvents_10_ForwardEventHandler Forward;
        event ItemEvents_10_ReplyEventHandler Reply;
        event ItemEvents_10_SendEventHandler Send;
    }
}
