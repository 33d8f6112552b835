// Stand-in for Microsoft.Office.Interop.Outlook._AttachmentSelection (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public interface _AttachmentSelection
    {
        int Count { get; }
        Attachment this[int Index] { get; }
        object Parent { get; }
    }
}
