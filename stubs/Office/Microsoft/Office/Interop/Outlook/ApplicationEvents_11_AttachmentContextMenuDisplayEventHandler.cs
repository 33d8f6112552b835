// Stand-in for Microsoft.Office.Interop.Outlook.ApplicationEvents_11_AttachmentContextMenuDisplayEventHandler (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public delegate void ApplicationEvents_11_AttachmentContextMenuDisplayEventHandler(Microsoft.Office.Core.CommandBar CommandBar, AttachmentSelection Attachments);
}
