// Stand-in for Microsoft.Office.Interop.Outlook.Store (the Outlook object model; Outlook is the host program).
// A mailbox store: a root folder holding the default folders.
using System;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Outlook
{
    public interface Store
    {
        OlExchangeStoreType ExchangeStoreType { get; }
    }

    public class StoreClass : Store
    {
        private readonly Dictionary<OlDefaultFolders, FolderClass> _defaults = new Dictionary<OlDefaultFolders, FolderClass>();

        internal StoreClass(NameSpaceClass session, string displayName)
        {
            Session = session;
            DisplayName = displayName;
            Root = new FolderClass(this, null, displayName, OlItemType.olMailItem);
            Add(OlDefaultFolders.olFolderInbox, Root, "Inbox");
            Add(OlDefaultFolders.olFolderDrafts, Root, "Drafts");
            Add(OlDefaultFolders.olFolderSentMail, Root, "Sent Items");
            Add(OlDefaultFolders.olFolderDeletedItems, Root, "Deleted Items");
            Add(OlDefaultFolders.olFolderOutbox, Root, "Outbox");
            Add(OlDefaultFolders.olFolderJunk, Root, "Junk Email");
            Add(OlDefaultFolders.olFolderCalendar, Root, "Calendar", OlItemType.olAppointmentItem);
            Add(OlDefaultFolders.olFolderContacts, Root, "Contacts", OlItemType.olContactItem);
            Add(OlDefaultFolders.olFolderSuggestedContacts, Root, "Suggested Contacts", OlItemType.olContactItem);
            Add(OlDefaultFolders.olFolderJournal, Root, "Journal", OlItemType.olJournalItem);
            Add(OlDefaultFolders.olFolderRssFeeds, Root, "RSS Feeds");
            var sync = Add(OlDefaultFolders.olFolderSyncIssues, Root, "Sync Issues");
            Add(OlDefaultFolders.olFolderConflicts, sync, "Conflicts");
            Add(OlDefaultFolders.olFolderLocalFailures, sync, "Local Failures");
        }

        private FolderClass Add(OlDefaultFolders type, FolderClass parent, string name, OlItemType itemType = OlItemType.olMailItem) =>
            _defaults[type] = parent.AddFolder(name, itemType);

        internal NameSpaceClass Session { get; }
        internal FolderClass Root { get; }
        internal PropertyAccessorClass Props { get; } = new PropertyAccessorClass(null);
        public string StoreID { get; } = NameSpaceClass.NewEntryId();
        public string DisplayName { get; }
        public OlExchangeStoreType ExchangeStoreType { get; set; } = OlExchangeStoreType.olNotExchange;

        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType) =>
            _defaults.TryGetValue(FolderType, out var f) ? f : throw new ArgumentException("The store has no default folder " + FolderType + ".");
    }
}
