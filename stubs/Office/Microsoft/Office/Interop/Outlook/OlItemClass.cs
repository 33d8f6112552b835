// Helper of the Outlook stand-in (no Outlook type): what mail, appointment and meeting items share - the fields,
// recipients, attachments and properties of one mailbox item, and saving, sending, moving and deleting it.
using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Outlook
{
    public abstract class OlItemClass : ItemEvents_10_Event
    {
        private string _body = string.Empty, _html, _topic;
        private InspectorClass _inspector;

        protected OlItemClass(NameSpaceClass session, OlObjectClass itemClass, string messageClass)
        {
            Session = session;
            Class = itemClass;
            MessageClass = messageClass;
            InitCollections();
        }

        internal NameSpaceClass Session { get; }
        internal FolderClass Folder { get; private set; }

        public event ItemEvents_10_AttachmentAddEventHandler AttachmentAdd;
        public event ItemEvents_10_AttachmentRemoveEventHandler AttachmentRemove;
        public event ItemEvents_10_BeforeDeleteEventHandler BeforeDelete;
        event ItemEvents_10_CloseEventHandler ItemEvents_10_Event.Close { add => CloseEvent += value; remove => CloseEvent -= value; }
        // The stand-in has no reply or forward action, so these two are never raised.
        event ItemEvents_10_ForwardEventHandler ItemEvents_10_Event.Forward { add { } remove { } }
        event ItemEvents_10_ReplyEventHandler ItemEvents_10_Event.Reply { add { } remove { } }
        event ItemEvents_10_SendEventHandler ItemEvents_10_Event.Send { add => SendEvent += value; remove => SendEvent -= value; }
        private event ItemEvents_10_CloseEventHandler CloseEvent;
        private event ItemEvents_10_SendEventHandler SendEvent;

        public OlObjectClass Class { get; internal set; }
        public string MessageClass { get; set; }
        public string EntryID { get; private set; }
        public object Parent => (object)Folder ?? Session;
        public string Subject { get; set; } = string.Empty;
        public string Categories { get; set; } = string.Empty;
        public OlBodyFormat BodyFormat { get; set; } = OlBodyFormat.olFormatHTML;
        public OlImportance Importance { get; set; } = OlImportance.olImportanceNormal;
        public OlPermission Permission { get; set; }
        public bool DeleteAfterSubmit { get; set; }
        public bool Sent { get; internal set; }
        public bool Saved { get; private set; }
        public bool UnRead { get; set; }
        public DateTime CreationTime { get; internal set; } = DateTime.Now;
        public DateTime SentOn { get; internal set; } = DateTime.MinValue;
        public DateTime ReceivedTime { get; internal set; } = DateTime.MinValue;
        public string SenderName { get; set; } = string.Empty;
        public string SenderEmailAddress { get; set; } = string.Empty;
        public string SenderEmailType { get; set; } = string.Empty;
        internal RecipientsClass RecipientList { get; private set; }
        internal AttachmentsClass AttachmentList { get; private set; }
        internal UserPropertiesClass UserPropertyList { get; private set; }
        internal PropertyAccessorClass Props { get; private set; }
        public Recipients Recipients => RecipientList;
        public Attachments Attachments => AttachmentList;
        public UserProperties UserProperties => UserPropertyList;
        public PropertyAccessor PropertyAccessor => Props;
        public ItemProperties ItemProperties => new ItemPropertiesClass(this);
        public Inspector GetInspector => Window;
        internal InspectorClass Window => _inspector ?? (_inspector = new InspectorClass(Session.App, this));

        /// <summary>Unless set, the subject without the reply and forward prefixes.</summary>
        public string ConversationTopic
        {
            get => _topic ?? Regex.Replace(Subject ?? string.Empty, @"^((RE|FW|FWD)\s*:\s*)+", string.Empty, RegexOptions.IgnoreCase);
            set => _topic = value;
        }

        /// <summary>Hex of the conversation index a reply or forward carries; null on a new conversation.</summary>
        public string ConversationIndex => Props.Get(PropertyAccessorClass.Tag(0x0071)) is byte[] b ? BitConverter.ToString(b).Replace("-", "") : null;

        public string Body
        {
            get => _body;
            set { _body = value ?? string.Empty; _html = null; }
        }

        /// <summary>Setting HTML makes the item an HTML one; the plain body is the text of the HTML.</summary>
        public string HTMLBody
        {
            get => _html ?? "<html><body>" + WebUtility.HtmlEncode(_body).Replace("\n", "<br>") + "</body></html>";
            set
            {
                _html = value ?? string.Empty;
                BodyFormat = OlBodyFormat.olFormatHTML;
                _body = WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(_html, @"<(br|/p|/div|/tr)\b[^>]*>", "\n", RegexOptions.IgnoreCase), @"<head.*?</head>|<[^>]+>", string.Empty, RegexOptions.Singleline | RegexOptions.IgnoreCase));
            }
        }

        public string To { get => RecipientList.Names(OlMailRecipientType.olTo); set => RecipientList.SetNames(OlMailRecipientType.olTo, value); }
        public string CC { get => RecipientList.Names(OlMailRecipientType.olCC); set => RecipientList.SetNames(OlMailRecipientType.olCC, value); }
        public string BCC { get => RecipientList.Names(OlMailRecipientType.olBCC); set => RecipientList.SetNames(OlMailRecipientType.olBCC, value); }

        /// <summary>Where a new item goes on its first save, when not in Drafts (Calendar for appointments).</summary>
        internal FolderClass PendingFolder { get; set; }

        /// <summary>A first save files a new item and gives it its entry id.</summary>
        public void Save()
        {
            if (Folder == null)
                Place(PendingFolder ?? (FolderClass)Session.GetDefaultFolder(Class == OlObjectClass.olAppointment ? OlDefaultFolders.olFolderCalendar : OlDefaultFolders.olFolderDrafts));
            Saved = true;
        }

        public void SaveAs(string Path, object Type = null) => MsgFile.Write(this, Path, Type is OlSaveAsType t ? t : OlSaveAsType.olMSG);

        /// <summary>Raises the item's Send and the application's ItemSend; unless cancelled, the item is sent.</summary>
        public void Send()
        {
            bool cancel = false;
            SendEvent?.Invoke(ref cancel);
            if (cancel || !Session.App.OnItemSend(this)) return;
            Submit();
            if (_inspector != null && _inspector.IsOpen) _inspector.CloseWindow();
        }

        /// <summary>Stamps the sender and time, files the item in Sent Items and delivers it to the user's own Inbox.</summary>
        protected virtual void Submit()
        {
            var me = Session.CurrentUserEntry;
            SenderName = me.Name;
            SenderEmailAddress = me.Address;
            SenderEmailType = me.Type;
            Sent = true;
            SentOn = ReceivedTime = DateTime.Now;
            Props.SetProperty(PropertyAccessorClass.Tag(0x1035, "001F"), "<" + NameSpaceClass.NewEntryId() + "@" + me.SmtpAddress.Split('@').Last() + ">");
            var target = DeleteAfterSubmit ? null : SentFolder;
            if (Folder != target)
            {
                Folder?.ItemsCollection.Remove(this);
                Folder = null;
                if (target != null) Place(target);
            }
            if (RecipientList.List.Cast<RecipientClass>().Any(r => r.Entry == me))
                Deliver((FolderClass)Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox));
            Saved = true;
        }

        /// <summary>Where a sent item is kept.</summary>
        protected virtual FolderClass SentFolder => (FolderClass)Session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail);

        /// <summary>A received copy of this item in the given folder.</summary>
        protected virtual void Deliver(FolderClass inbox)
        {
            var copy = Clone();
            copy.UnRead = true;
            copy.Place(inbox);
        }

        public void Display(object Modal = null) => Session.App.OnUiThread(() => Session.App.InspectorList.Open(Window, Modal is bool b && b));

        /// <summary>Closes the item's window; olSave saves it first.</summary>
        public void Close(OlInspectorClose SaveMode)
        {
            if (CloseCancelled()) return;
            if (SaveMode == OlInspectorClose.olSave) Save();
            if (_inspector != null && _inspector.IsOpen) _inspector.CloseWindow();
        }

        /// <summary>Raises the item's Close; true when a handler cancelled it.</summary>
        internal bool CloseCancelled()
        {
            bool cancel = false;
            CloseEvent?.Invoke(ref cancel);
            return cancel;
        }

        /// <summary>Moves the item to Deleted Items, or removes it for good when it is there already.</summary>
        public void Delete()
        {
            bool cancel = false;
            BeforeDelete?.Invoke(this, ref cancel);
            if (cancel) return;
            var deleted = (FolderClass)Session.GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems);
            if (Folder == null || Folder == deleted) Remove();
            else Move(deleted);
        }

        /// <summary>Takes the item out of the mailbox for good.</summary>
        internal void Remove()
        {
            Folder?.ItemsCollection.Remove(this);
            Folder = null;
        }

        public object Move(MAPIFolder DestFldr)
        {
            Folder?.ItemsCollection.Remove(this);
            Folder = null;
            Place((FolderClass)DestFldr);
            return this;
        }

        /// <summary>A copy filed in the same folder as this item.</summary>
        public object Copy()
        {
            var copy = Clone();
            if (Folder != null) copy.Place(Folder);
            return copy;
        }

        internal void Place(FolderClass folder)
        {
            Folder = folder;
            Saved = true;
            if (EntryID == null) EntryID = NameSpaceClass.NewEntryId();
            folder.ItemsCollection.Add(this);
        }

        /// <summary>Same content, no entry id and no folder.</summary>
        internal OlItemClass Clone()
        {
            var copy = (OlItemClass)MemberwiseClone();
            copy.Folder = copy.PendingFolder = null;
            copy.EntryID = null;
            copy._inspector = null;
            copy.AttachmentAdd = null; copy.AttachmentRemove = null; copy.BeforeDelete = null;
            copy.CloseEvent = null; copy.SendEvent = null;
            copy.CopyCollectionsFrom(this);
            return copy;
        }

        /// <summary>Takes over another item's content; place and entry id stay.</summary>
        internal void CopyContentFrom(OlItemClass o)
        {
            Class = o.Class; MessageClass = o.MessageClass; Subject = o.Subject; Categories = o.Categories;
            _body = o._body; _html = o._html; _topic = o._topic; BodyFormat = o.BodyFormat;
            Importance = o.Importance; Permission = o.Permission; Sent = o.Sent; UnRead = o.UnRead;
            CreationTime = o.CreationTime; SentOn = o.SentOn; ReceivedTime = o.ReceivedTime;
            SenderName = o.SenderName; SenderEmailAddress = o.SenderEmailAddress; SenderEmailType = o.SenderEmailType;
            CopyCollectionsFrom(o);
        }

        private void CopyCollectionsFrom(OlItemClass o)
        {
            InitCollections();
            foreach (RecipientClass r in o.RecipientList) RecipientList.AddEntry(r.Entry, r.Name, r.Type);
            foreach (AttachmentClass a in o.AttachmentList) AttachmentList.AddCopy(a);
            foreach (UserPropertyClass p in o.UserPropertyList) UserPropertyList.Add(p.Name, p.Type).Value = p.Value;
            Props.CopyFrom(o.Props);
        }

        private void InitCollections()
        {
            RecipientList = new RecipientsClass(this);
            AttachmentList = new AttachmentsClass(this);
            UserPropertyList = new UserPropertiesClass();
            Props = new PropertyAccessorClass(LiveProperty);
        }

        internal void OnAttachmentAdd(Attachment a) => AttachmentAdd?.Invoke(a);
        internal void OnAttachmentRemove(Attachment a) => AttachmentRemove?.Invoke(a);

        /// <summary>MAPI properties read from the item's fields (sender, topic, attachments flag).</summary>
        private object LiveProperty(int id)
        {
            switch (id)
            {
                case 0x0037: return Subject;
                case 0x1000: return Body;
                case 0x001A: return MessageClass;
                case 0x0070: return ConversationTopic;
                case 0x0C1A: case 0x0042: return Sent ? SenderName : null;
                case 0x0C1F: case 0x0065: case 0x5D01: return Sent ? SenderEmailAddress : null;
                case 0x0C1E: case 0x0064: return Sent ? SenderEmailType : null;
                case 0x0E1B: return AttachmentList.Count > 0;
                case 0x0E06: return ReceivedTime;
                case 0x3007: return CreationTime;
                case 0x0039: return SentOn;
                default: return null;
            }
        }
    }
}
