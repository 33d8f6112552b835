// Stand-in for Redemption.RDOAttachments (the Redemption MAPI library).
// The attachments of a message: those of the Outlook stand-in's item.
using System.Collections;
using System.Linq;
using Microsoft.Office.Interop.Outlook;

namespace Redemption
{
    public interface RDOAttachments : IRDOAttachments
    {
    }

    public class RDOAttachmentsClass : RDOAttachments
    {
        private readonly AttachmentsClass _attachments;

        internal RDOAttachmentsClass(AttachmentsClass attachments) { _attachments = attachments; }

        public int Count => _attachments.Count;
        public IRDOAttachment this[int Index] => new RDOAttachmentClass(_attachments[Index]);
        public IEnumerator GetEnumerator() => _attachments.Cast<Attachment>().Select(a => new RDOAttachmentClass(a)).ToArray().GetEnumerator();

        private class RDOAttachmentClass : IRDOAttachment
        {
            private readonly Attachment _attachment;

            internal RDOAttachmentClass(Attachment attachment) { _attachment = attachment; }

            public string DisplayName => _attachment.DisplayName;
            public string FileName => _attachment.FileName;
            public void SaveAsFile(string Path) => _attachment.SaveAsFile(Path);
        }
    }
}
