// Stand-in for Microsoft.Office.Interop.Outlook.AttachmentSelection (the Outlook object model; Outlook is the host program).
// The attachments the user selected in a window; Parent is the item they belong to.
using System.Collections;

namespace Microsoft.Office.Interop.Outlook
{
    public interface AttachmentSelection : _AttachmentSelection, IEnumerable
    {
    }

    public class AttachmentSelectionClass : OlCollection<Attachment>, AttachmentSelection
    {
        internal AttachmentSelectionClass(Attachment[] attachments, object parent)
        {
            List.AddRange(attachments);
            Parent = parent;
        }

        public object Parent { get; }
    }
}
