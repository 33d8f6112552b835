// Stand-in for Redemption.RDOMail (the Redemption MAPI library).
// A message of the Outlook stand-in's mailbox (or of a message file) seen through MAPI: its fields can all be set.
using System;
using System.Linq;
using Microsoft.Office.Interop.Outlook;

namespace Redemption
{
    public interface RDOMail : IRDOMail
    {
    }

    public class RDOMailClass : RDOMail
    {
        private readonly RDOSessionClass _session;
        private readonly string _msgFile;

        internal RDOMailClass(RDOSessionClass session, OlItemClass item, string msgFile = null)
        {
            _session = session;
            Item = item;
            _msgFile = msgFile;
        }

        internal OlItemClass Item { get; private set; }

        public MAPIFields Fields => new MAPIFields(Item.Props);
        public string EntryID => Item.EntryID;
        public string MessageClass { get => Item.MessageClass; set => Item.MessageClass = value; }
        public string Subject { get => Item.Subject; set => Item.Subject = value; }
        public string Body { get => Item.Body; set => Item.Body = value; }
        public string HTMLBody { get => Item.HTMLBody; set => Item.HTMLBody = value; }
        public string RTFBody => "{\\rtf1\\ansi " + Item.Body.Replace("\\", "\\\\").Replace("{", "\\{").Replace("}", "\\}").Replace("\n", "\\par\n") + "}";
        public int BodyFormat { get => (int)Item.BodyFormat; set => Item.BodyFormat = (OlBodyFormat)value; }
        public string Categories { get => Item.Categories; set => Item.Categories = value; }
        public string ConversationTopic { get => Item.ConversationTopic; set => Item.ConversationTopic = value; }
        public string ConversationIndex => Item.ConversationIndex;
        public DateTime CreationTime => Item.CreationTime;
        public DateTime ReceivedTime { get => Item.ReceivedTime; set => Item.ReceivedTime = value; }
        public DateTime SentOn { get => Item.SentOn; set => Item.SentOn = value; }
        public bool Sent { get => Item.Sent; set => Item.Sent = value; }
        public bool UnRead { get => Item.UnRead; set => Item.UnRead = value; }
        public int Importance { get => (int)Item.Importance; set => Item.Importance = (OlImportance)value; }
        public string SenderName { get => Item.SenderName; set => Item.SenderName = value; }
        public string SenderEmailAddress { get => Item.SenderEmailAddress; set => Item.SenderEmailAddress = value; }
        public string SenderEmailType { get => Item.SenderEmailType; set => Item.SenderEmailType = value; }
        public string SenderEntryID => SenderEntry?.ID;

        private AddressEntryClass SenderEntry => _session.Ns.AddressBook.FirstOrDefault(e =>
            string.Equals(e.Address, Item.SenderEmailAddress, StringComparison.OrdinalIgnoreCase) || string.Equals(e.SmtpAddress, Item.SenderEmailAddress, StringComparison.OrdinalIgnoreCase));

        /// <summary>Setting the sender sets its name, address and address type.</summary>
        public RDOAddressEntry Sender
        {
            get => SenderEntry == null ? null : new RDOAddressEntryClass(_session, SenderEntry);
            set
            {
                Item.SenderName = value?.Name ?? string.Empty;
                Item.SenderEmailAddress = value?.Address ?? string.Empty;
                Item.SenderEmailType = value?.Type ?? string.Empty;
            }
        }

        public RDORecipients Recipients => new RDORecipientsClass(_session, Item.RecipientList);
        public RDOAttachments Attachments => new RDOAttachmentsClass(Item.AttachmentList);
        public RDOUserProperties UserProperties => new RDOUserPropertiesClass(Item.UserPropertyList);

        /// <summary>Saves to the mailbox, or back to the message file the message was opened from.</summary>
        public void Save()
        {
            if (_msgFile != null && Item.Folder == null) MsgFile.Write(Item, _msgFile, OlSaveAsType.olMSG);
            else Item.Save();
        }

        public void SaveAs(string Path, object Type = null) => MsgFile.Write(Item, Path, Type is rdoSaveAsType t ? (OlSaveAsType)(int)t : OlSaveAsType.olMSG);

        /// <summary>Takes over the content of a message file; the message keeps its place and entry id.</summary>
        public void Import(string Path, int Type) => Item.CopyContentFrom(MsgFile.Read(_session.Ns, Path));

        /// <summary>dfMoveToDeletedItems moves the message to Deleted Items; otherwise it is removed for good.</summary>
        public void Delete(object DeleteFlags = null)
        {
            if (DeleteFlags is redDeleteFlags f && f == redDeleteFlags.dfMoveToDeletedItems) Item.Delete();
            else Item.Remove();
        }

        public RDOMail Move(RDOFolder DestFolder) => new RDOMailClass(_session, (OlItemClass)Item.Move(((RDOFolderClass)DestFolder).Folder));

        public void Display(object Modal = null, object ParentWnd = null) => Item.Display(Modal);

        /// <summary>Sets properties given as arrays of tags (or schema names) and values.</summary>
        public void SetProps(object PropTags, object Values)
        {
            var tags = (Array)PropTags;
            var values = (Array)Values;
            for (int i = 0; i < tags.Length; i++) Fields[tags.GetValue(i)] = values.GetValue(i);
        }
    }
}
