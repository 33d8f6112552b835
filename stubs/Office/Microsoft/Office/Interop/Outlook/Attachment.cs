// Stand-in for Microsoft.Office.Interop.Outlook.Attachment (the Outlook object model; Outlook is the host program).
// A file (or an embedded item, or a link to a file) attached to an item; its content is kept in memory.
using System.IO;

namespace Microsoft.Office.Interop.Outlook
{
    public interface Attachment
    {
        int Index { get; }
        int Position { get; }
        string DisplayName { get; }
        string FileName { get; }
        string PathName { get; }
        OlAttachmentType Type { get; }
        PropertyAccessor PropertyAccessor { get; }
        void SaveAsFile(string Path);
        void Delete();
    }

    public class AttachmentClass : Attachment
    {
        internal AttachmentClass(AttachmentsClass owner, OlAttachmentType type, string fileName, string displayName, byte[] content, string pathName, int position)
        {
            Owner = owner;
            Type = type;
            FileName = fileName;
            DisplayName = displayName ?? fileName;
            Content = content;
            PathName = pathName;
            Position = position;
            PropertyAccessor = new PropertyAccessorClass(id => id == 0x3704 || id == 0x3707 ? FileName : id == 0x3001 ? DisplayName : id == 0x0E20 ? (object)(Content?.Length ?? 0) : null);
        }

        internal AttachmentsClass Owner { get; }
        internal byte[] Content { get; }

        public int Index => Owner.List.IndexOf(this) + 1;
        public int Position { get; }
        public string DisplayName { get; set; }
        public string FileName { get; }
        /// <summary>The linked file's path; only a link (olByReference) has one.</summary>
        public string PathName { get; }
        public OlAttachmentType Type { get; }
        public PropertyAccessor PropertyAccessor { get; }

        /// <summary>Writes the attached file (for a link, a copy of the linked file).</summary>
        public void SaveAsFile(string Path)
        {
            if (Content != null) File.WriteAllBytes(Path, Content);
            else File.Copy(PathName, Path, true);
        }

        public void Delete() => Owner.Remove(this);
    }
}
