// Stand-in for Microsoft.Office.Interop.Outlook.Attachments (the Outlook object model; Outlook is the host program).
using System.Collections;
using System.IO;

namespace Microsoft.Office.Interop.Outlook
{
    public interface Attachments : IEnumerable
    {
        int Count { get; }
        Attachment this[int Index] { get; }
        Attachment Add(object Source, object Type = null, object Position = null, object DisplayName = null);
    }

    public class AttachmentsClass : OlCollection<Attachment>, Attachments
    {
        internal AttachmentsClass(OlItemClass item) { Item = item; }

        internal OlItemClass Item { get; }

        /// <summary>
        /// Attaches a file by its path (a copy of its content, or a link for olByReference), or an item.
        /// An item, or a message file given as olEmbeddeditem, becomes an embedded message.
        /// </summary>
        public Attachment Add(object Source, object Type = null, object Position = null, object DisplayName = null)
        {
            var type = Type is OlAttachmentType t ? t : OlAttachmentType.olByValue;
            var position = Position is int p ? p : 0;
            AttachmentClass a;
            if (Source is OlItemClass embedded)
                a = new AttachmentClass(this, OlAttachmentType.olEmbeddeditem, embedded.Subject + ".msg", DisplayName as string ?? embedded.Subject, MsgFile.ToBytes(embedded), null, position);
            else
            {
                var path = (string)Source;
                a = new AttachmentClass(this, type, Path.GetFileName(path), DisplayName as string,
                    type == OlAttachmentType.olByReference ? null : File.ReadAllBytes(path),
                    type == OlAttachmentType.olByReference ? path : null, position);
            }
            List.Add(a);
            Item.OnAttachmentAdd(a);
            return a;
        }

        internal void AddCopy(AttachmentClass a) =>
            List.Add(new AttachmentClass(this, a.Type, a.FileName, a.DisplayName, a.Content, a.PathName, a.Position));

        internal void Remove(AttachmentClass a)
        {
            if (List.Remove(a)) Item.OnAttachmentRemove(a);
        }
    }
}
