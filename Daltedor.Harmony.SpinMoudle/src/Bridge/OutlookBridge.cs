/*
 * Turns mail items into contact activity and reports it to an IMailListener, working through
 * Redemption RDO sessions over the Outlook object model. Contacts come from two paths: live
 * handlers on watched folders and on sending (the Interop overloads near the end), and a one-off
 * background run over the default stores from a start date. Every address is looked up in
 * _addressCache. A hit is cloned, stamped with an activity and passed to OnMessage at once. A miss
 * is enqueued as a QueuedContact, and ResolveAddressEntry later builds the contact, caches it and
 * emits it; a DummyQueuedContact enqueued when a run ends marks collection as done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Daltedor.Harmony.Preferences;
using Daltedor.Utils;
using Daltedor.Native;
using Daltedor.Harmony.Utils;
using Daltedor.Harmony.Config;
using Redemption;

using Microsoft.Office.Interop.Outlook;

using log4net;

using Microsoft.Win32;


using com.daltedor.configurations;
using com.daltedor.utils;
using com.daltedor.obvaro.data;
using com.daltedor.obvaro.bridge;
using com.daltedor.utils.ui;

using Exception = System.Exception;


namespace Daltedor.Harmony.SpinMoudle.Bridge
{
    public partial class OutlookBridge : DisposableBase, IMailBridge
    {
        public delegate void InvokeDelegate(object o);

        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private const int DtMailUser = 0;

        /// <summary>
        /// Property tag that CollectFromFolder puts into its restriction, compared with RELOP_GT
        /// against the start date so that only items with a later value stay in the table.
        /// </summary>
        private const int PrCreationTime = 805765184;

        private const int Interval = 1000;

        /// <summary>
        /// Receives a QueuedContact for each address missing from _addressCache and a
        /// DummyQueuedContact after each collection run; ResolveAddressEntry handles both kinds. It
        /// is disposed in DisposeManaged.
        /// </summary>
        private readonly IActionsQueue<QueuedContact> _actionsQueue;
        /// <summary>
        /// Keyed by the address string exactly as read from the sender or recipient. Entries are
        /// added only in ResolveAddressEntry, and every caller clones an entry before adding an
        /// activity, so the stored instance is never changed by these methods.
        /// </summary>
        private readonly IDictionary<string, Contact> _addressCache;
        private readonly Microsoft.Office.Interop.Outlook.Application _application;
        private readonly Daltedor.Harmony.Preferences.EmailConfiguration _emailConfiguration;
        /// <summary>
        /// The same delegate instance is attached in AddFolderListeners and detached in
        /// ClearFolderListeners; removal with -= only works with an equal delegate.
        /// </summary>
        private readonly IRDOItemsEvents_ItemAddEventHandler _itemAdd;
        private readonly ApplicationEvents_11_ItemSendEventHandler _itemSend;
        /// <summary>
        /// Items collections that currently have _itemAdd attached, kept so ClearFolderListeners
        /// can detach from the same objects.
        /// </summary>
        private readonly IList<RDOItems> _itemsList;
        /// <summary>
        /// Set under _collectingLock in CollectFromThread and cleared in its finally; collectFrom
        /// reads it to avoid queuing another run while one is active.
        /// </summary>
        private bool _collecting;
        private readonly object _collectingLock = new object();
        /// <summary>
        /// Built on first use by GetContactsList and then reused for every later contact search.
        /// </summary>
        private IEnumerable<IRDOItems> _contactsList;
        /// <summary>
        /// May be null, in which case OnMessage and OnDoneCollecting drop their events.
        /// </summary>
        private IMailListener _listener;

        /// <summary>
        /// Static, so every instance shares it for current-user address lookups and for fetching
        /// items by entry ID.
        /// </summary>
        private static IHarmony _obvaro;

        private RDOSession CreateRdoSession()
        {
            // Callers wrap the returned session in RefDisposer and use it only inside that using
            // block.
            return MailUtils.CreateRdoSession(_application);
        }

        private IEnumerable<IRDOItems> GetContactsList(IRDOSession session)
        {
            // The session argument is used only on the first call; later calls return the cached
            // list. CreateContactsList never returns null, so an empty list from a failed build is
            // cached as well.
            return _contactsList ?? (_contactsList = CreateContactsList(session));
        }

        public void addListener(IMailListener listener)
        {
            // The new listener is stored before the old one is asked to replay, so if the previous
            // listener was a DummyMailListener, its SendAllMessages is called with the listener
            // that now receives all further events.
            var listener1 = _listener as DummyMailListener;
            _listener = listener;
            if (listener1 != null) {
                listener1.SendAllMessages(_listener);
            }
        }

        public void collectFrom(object dateObject)
        {
            // The connection mode is read in its own short-lived session. When it is olOnline,
            // DoneCollecting is set, and that blocks this call and every later one.
            using (var session = CreateRdoSession().RefDisposer())
            {
                var connectionMode = rdoExchangeConnectionMode.olOnline;

                // If reading the mode throws, the default olOnline stays in place, so a failure
                // here also ends with collection skipped.
                try
                {
                    connectionMode = session.Item.ExchangeConnectionMode;
                }
                catch (Exception ex)
                {
                    Log.Error("Failed getting exchange connection mode, Continuing with olOnline value.", ex);
                }

                if (connectionMode == rdoExchangeConnectionMode.olOnline)
                {
                    Log.Warn("Exchange connection mode is olOnline, skipping collection");
                    _emailConfiguration.DoneCollecting = true;
                }
            }
            // This check is not locked; CollectFromThread repeats it under _collectingLock.
            // dateObject must be a boxed DateTime because the worker unboxes it.
            if (_collecting || _emailConfiguration.DoneCollecting)
            {
                return;
            }
            ThreadPool.QueueUserWorkItem(CollectFromThread, dateObject);
        }

        protected override void DisposeManaged()
        {
            // Detaches the send handler, disposes the queue and then removes every folder handler
            // through ClearFolderListeners.
            base.DisposeManaged();
            if (_itemSend != null)
                _application.Application.ItemSend -= _itemSend;
            if (_actionsQueue != null)
                _actionsQueue.Dispose();

            ClearFolderListeners();
        }

        /// <summary>
        /// Depth-first: the folder's own Items come first, then each subfolder's in turn. For
        /// Contacts with subfolder A, which holds A/B, the result is [Contacts, A, A/B]. A null
        /// folder yields an empty list.
        /// </summary>
        private static IEnumerable<IRDOItems> CreateContactsList(IRDOFolder folder)
        {
            var result = new List<IRDOItems>();
            if (folder != null)
            {
                Log.DebugFormat("Adding folder {0}", folder.Name);
                result.Add(folder.Items);
                foreach (RDOFolder rdoFolder in folder.Folders)
                {
                    result.AddRange(CreateContactsList(rdoFolder));
                }
            }
            return result;
        }

        private static Contact CreateNewContactFromAddressEntry(IRDOAddressEntry addressEntry)
        {
            // The SMTP address becomes the contact key. Department falls back to CompanyName when
            // it is null or empty; for example, Department "" and CompanyName "Sales" give
            // "Sales". No picture is attached on this path.
            var address = addressEntry.SMTPAddress;
            var displayName = addressEntry.Name;
            Log.DebugFormat("Creating contact [{0}<{1}>] from addressEntry", displayName, address);
            var department = addressEntry.Department;
            if (string.IsNullOrEmpty(department))
                department = addressEntry.CompanyName;
            return new Contact(address, displayName, addressEntry.JobTitle, department, addressEntry.MobileTelephoneNumber,
                               addressEntry.BusinessTelephoneNumber, string.Empty, addressEntry.EntryID, null);
        }

        private static Contact CreateNewContactFromContactItem(IRDOContactItem contactItem, IRDOAddressEntry addressEntry)
        {
            var address = addressEntry.SMTPAddress;
            // The display name falls back from FullName to the address entry's Name and then to an
            // empty string, while the address itself still comes from the address entry.
            var displayName = contactItem.FullName ?? addressEntry.Name ?? string.Empty;
            Log.DebugFormat("Creating contact [{0}<{1}>] from contactItem", displayName, address);
            var department = contactItem.Department;
            if (string.IsNullOrEmpty(department))
                department = contactItem.CompanyName;
            var pic = GetPicture(contactItem);
            return new Contact(address, displayName, contactItem.JobTitle, department, contactItem.MobileTelephoneNumber,
                               contactItem.BusinessTelephoneNumber, string.Empty, contactItem.EntryID, pic);
        }

        private static DateTime FixDate(DateTime badDate)
        {
            // ToUniversalTime leaves Utc-kind values unchanged and treats Unspecified values as
            // local time.
            return badDate.ToUniversalTime();
        }

        private static byte[] GetPicture(IRDOContactItem contactItem)
        {
            // Only attachments named exactly "ContactPicture.jpg" count. Select is lazy and
            // FirstOrDefault stops at the first match, so at most one temp file is written. It is
            // deleted in the finally block even if the read throws. The result is null when there
            // is no such attachment.
            if (!contactItem.HasPicture)
            {
                return null;
            }
            using (var attachments = contactItem.Attachments.RefDisposer())
            {
                var picture = attachments.Item.SafeEnum()
                    .Where(a => a.DisplayName == "ContactPicture.jpg")
                    .Select(picAttachment =>
                                {
                                    //try to save the pic
                                    var path = Path.GetTempFileName();
                                    try
                                    {
                                        picAttachment.SaveAsFile(path);
                                        return File.ReadAllBytes(path);
                                    }
                                    finally
                                    {
                                        path.SafeDelete(Log);
                                    }
                                }).FirstOrDefault();
                return picture;
            }
        }

        private static DateTime GetReceivedTime(IRDOMail mail)
        {
            return FixDate(mail.ReceivedTime);
        }

        /// <summary>
        /// Called only when debug logging is on; it writes each contact followed by its activities,
        /// one per line, with a leading tab.
        /// </summary>
        private static void PrintContacts(params IContact[] contacts)
        {
            foreach (var contact in contacts)
            {
                Log.Debug(contact);
                foreach (var activity in contact.getActivities())
                {
                    Log.DebugFormat("\t{0}", activity);
                }
            }
        }

        /// <summary>
        /// The first rdoHotmail account wins at once. Otherwise the last IMAP account wins, then
        /// the first SMTP account, and other types are ignored. For example, [Smtp A, Imap B, Imap
        /// C] gives C, [Imap B, Smtp A] gives B, and [Smtp A, Hotmail D] gives D. The result is
        /// null when nothing matches.
        /// </summary>
        private static RDOAccount GetMostRelevantAccount(RDOAccounts accounts)
        {
            RDOAccount selectedAccount = null;
            foreach (RDOAccount account in accounts)
            {
                LogAccount("account", account);
                var type = account.AccountType;
                if (type == rdoAccountType.rdoHotmail)
                {
                    selectedAccount = account;
                    break;
                }
                if (type == rdoAccountType.rdoImap)
                {
                    selectedAccount = account;
                }
                else if (type == rdoAccountType.rdoSmtp && selectedAccount == null)
                {
                    selectedAccount = account;
                }
            }
            // The chosen account is logged at error level whether or not one was found.
            LogAccount(true, "selectedAccount", selectedAccount);
            return selectedAccount;
        }

        private static void LogAccount(string varName, IRDOAccount account)
        {
            LogAccount(false, varName, account);
        }

        /// <summary>
        /// A null account is logged at error level even when useErrorLevel is false.
        /// </summary>
        private static void LogAccount(bool useErrorLevel, string varName, IRDOAccount account)
        {
            if (account == null)
                Log.ErrorFormat("{0} = null", varName);
            else if (useErrorLevel)
                Log.ErrorFormat("{0} Account = {1}, ID = {2}, type = {3} {4}", varName, account.Name, account.ID, account.AccountTypeStr, account.AccountType);
            else
                Log.DebugFormat("{0} Account = {1}, ID = {2}, type = {3} {4}", varName, account.Name, account.ID, account.AccountTypeStr, account.AccountType);
        }

        private static bool ShouldExtractFromItem(IRDOMail mail)
        {
                return false;
        }

        /// <summary>
        /// Uses the folder entry IDs from settings. When none are stored, it derives them. The
        /// first choice is the inbox of the store whose account ID matches the selected account.
        /// The fallback is the inbox of an Exchange store whose account name matches an SMTP
        /// selection. With no account at all, it uses the session's default inbox.
        /// </summary>
        private void AddFolderListeners()
        {
            using (var session = CreateRdoSession().RefDisposer())
            {
                var folders = Properties.Settings.Default.Folders;
                if (folders == null)
                {
                    Log.Debug("Calculating Recent selected folders.");
                    var newList = new List<string>();
                    try
                    {
                        var accounts = session.Item.Accounts.RefSave(session);
                        var recentAct = GetMostRelevantAccount(accounts).RefSave(session);
                        // A null account means no Hotmail, IMAP or SMTP account exists, so the
                        // else branch listens to the session's default inbox instead.
                        if (recentAct != null)
                        {
                            string exhcangeInbox = null;

                            #region store account settings collection

                            foreach (var store in session.Item.Stores.RefSave(session).SafeEnum())
                            {
                                Log.DebugFormat("Checking store: {0}", store.Name);
                                var currAct = store.StoreAccount.RefSave(session);

                                LogAccount("storeAccount", currAct);
                                if (currAct == null)
                                {
                                    continue;
                                }
                                // The first matching store that has an inbox ends the loop. A
                                // matching store without an inbox, or one that throws, lets the
                                // search go on to the remaining stores.
                                if (currAct.ID == recentAct.ID)
                                {
                                    try
                                    {
                                        var inbox = store.GetDefaultFolder(rdoDefaultFolders.olFolderInbox).RefSave(session);
                                        if (inbox != null)
                                        {
                                            Log.DebugFormat("Inbox for store {0} is {1}, {2}", store.Name, inbox.Name, inbox.EntryID);
                                            newList.Add(inbox.EntryID);
                                            break;
                                        }
                                        Log.DebugFormat("No inbox for store {0} & type {1}", store.Name, store.StoreKind);
                                    }
                                    catch (Exception ex)
                                    {
                                        Log.Warn(string.Format("Failed getting inbox for store {0}", store.Name), ex);
                                    }
                                }
                                else
                                {
                                    //collect exchange data too in case this is host.
                                    if ((recentAct.Name == currAct.Name) && (recentAct.AccountType == rdoAccountType.rdoSmtp) && (currAct.AccountType == rdoAccountType.rdoExchange))
                                    {
                                        var exchangeInboxFolder = store.GetDefaultFolder(rdoDefaultFolders.olFolderInbox).RefSave(session);
                                        if (exchangeInboxFolder != null)
                                            exhcangeInbox = exchangeInboxFolder.EntryID;
                                    }


                                }

                            }
                            #endregion
                            // The fallback applies only when the direct match produced nothing, so
                            // the list never holds both inboxes.
                            if (newList.Count == 0 && exhcangeInbox != null)
                            {
                                newList.Add(exhcangeInbox);
                            }
                        }
                        else
                        {
                            // neither host, nor smtp installed
                            var inbox = session.Item.GetDefaultFolder(rdoDefaultFolders.olFolderInbox).RefSave(session);

                            // If the default inbox is null, reading its Name throws, and the outer
                            // catch leaves the list empty.
                            Log.DebugFormat("Inbox for exchange account is {0}, {1}", inbox.Name, inbox.EntryID);
                            newList.Add(inbox.EntryID);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure keeps whatever was added so far; a partial or empty list is
                        // still assigned below.
                        Log.Warn("Could not find deafult folder to listen to", ex);
                    }
                    // The list is assigned back to the Folders setting even when empty. While the
                    // setting stays non-null, later calls skip this derivation.
                    folders = newList;
                    //save them. we don't know which account to use next time...
                    Properties.Settings.Default.Folders = folders;
                }
                // Each ID is resolved separately. IDs that resolve to null or throw are skipped,
                // so one bad entry does not stop handlers being added for the rest.
                foreach (var path in folders)
                {
                    try
                    {
                        var folder = session.Item.GetFolderFromID(path, null, null).RefSave(session);
                        if (folder == null)
                        {
                            continue;
                        }
                        var items = folder.Items;
                        // Subscribes with the shared _itemAdd and remembers the collection so the
                        // handler can be detached later.
                        items.ItemAdd += _itemAdd;
                        _itemsList.Add(items);
                    }
                    catch (Exception ex)
                    {
                        Log.Error("Failed adding folder handler", ex);
                    }
                }
            }
        }

        /// <summary>
        /// A failure to detach one collection is logged and the loop moves on. Clearing afterwards
        /// lets AddFolderListeners start from an empty list, and a second call does nothing.
        /// </summary>
        private void ClearFolderListeners()
        {
            foreach (var pair in _itemsList)
            {
                try
                {
                    pair.ItemAdd -= _itemAdd;
                }
                catch (Exception ex)
                {
                    Log.Error("Failed releasing listener", ex);
                }
            }
            _itemsList.Clear();
        }

        /// <summary>
        /// Failures are caught per folder type, so a missing Sent or Deleted folder does not stop
        /// the other folders of the store.
        /// </summary>
        private void CollectFromFolder(IRDOStore store, rdoDefaultFolders folderType, DateTime startDate)
        {
            try
            {
                var newMail = store.GetDefaultFolder(folderType);
                CollectFromFolder(newMail, startDate);
            }
            catch (Exception ex)
            {
                var msg = string.Format("Failed getting folder of type {0} from store {1}", folderType, store.Name);
                Log.Warn(msg, ex);
            }
        }

        /// <summary>
        /// Narrows the items table to values greater than startDate, passes each item through
        /// ShouldExtractFromItem and ExtractData, then recurses into subfolders with the same date.
        /// An exception abandons this folder and its remaining subfolders, but the caller's sibling
        /// folders still run.
        /// </summary>
        private void CollectFromFolder(IRDOFolder folder, DateTime startDate)
        {
            try
            {
                Log.DebugFormat("Collecting from folder '{0}'", folder.Name);
                var newMail = folder.Items;
                var mapiTable = newMail.MAPITable;
                var filter = mapiTable.Filter;
                var resProp =
                    (RestrictionProperty)
                    filter.SetKind(RestrictionKind.RES_PROPERTY);
                resProp.ulPropTag = PrCreationTime;
                resProp.relop = PropsRelop.RELOP_GT;
                // startDate is already UTC here, because CollectFromThread converts it before the
                // walk starts.
                resProp.lpProp = startDate;
                filter.Restrict();
                foreach (var item in newMail.Cast<IRDOMail>().Where(ShouldExtractFromItem))
                {
                    Log.DebugFormat("Entry #{0}", item.EntryID);
                    ExtractData(item);
                }

                // Each subfolder call has its own try/catch, so a failing subfolder does not stop
                // its siblings.
                foreach (IRDOFolder subFolder in folder.Folders)
                {
                    CollectFromFolder(subFolder, startDate);
                }

                Log.DebugFormat("Done collecting from folder '{0}'", folder.Name);
            }
            catch (Exception ex)
            {
                var msg = string.Format("Failed collecting from folder '{0}'", folder.Name);
                Log.Warn(msg, ex);
            }
        }

        /// <summary>
        /// Walks Inbox, then Sent Items, then Deleted Items of one store, each through the per-type
        /// overload that catches its own failures.
        /// </summary>
        private void CollectFromStore(IRDOStore store, DateTime startDate)
        {
            try
            {
                Log.DebugFormat("Collecting from store {0}", store.Name);

                CollectFromFolder(store, rdoDefaultFolders.olFolderInbox, startDate);
                CollectFromFolder(store, rdoDefaultFolders.olFolderSentMail, startDate);
                CollectFromFolder(store, rdoDefaultFolders.olFolderDeletedItems, startDate);


                Log.DebugFormat("Done collecting from store {0}", store.Name);
            }
            catch (Exception ex)
            {
                Log.Warn("Failed collecting from store", ex);
            }
        }

        /// <summary>
        /// The check-and-set under the lock lets only one run proceed even if collectFrom queued
        /// two. A run that returns here does so before the try, so it neither clears the flag nor
        /// enqueues the end marker.
        /// </summary>
        private void CollectFromThread(object dateObject)
        {
            Thread.CurrentThread.Name = "Collector thread";
            var start = DateTime.Now;

            lock (_collectingLock)
            {
                if (_collecting)
                {
                    return;
                }
                _collecting = true;
            }
            try
            {
                using (var session = CreateRdoSession().RefDisposer())
                {
                    // A dateObject that is not a DateTime throws InvalidCastException here. The
                    // catch logs it and the finally still runs, so the end marker is still
                    // enqueued.
                    var date = (DateTime)dateObject;
                    Log.DebugFormat("Collecting messages from {0}", date);
                    date = date.ToUniversalTime();
                    // Only stores flagged Default are walked.
                    foreach (var store in
                        session.Item.Stores.Cast<RDOStore>().Where(store =>
                                                                   store.Default))
                    {
                        CollectFromStore(store, date);
                    }

                }
            }
            catch (Exception ex)
            {
                Log.Error("Failed collecting from " + dateObject, ex);
            }
            finally
            {
                var end = DateTime.Now;
                // The finally runs after failures too, so DoneCollecting is eventually set even
                // when the run failed. The marker is enqueued after every QueuedContact added
                // during the run, so ResolveAddressEntry reaches it last.
                _collecting = false;
                // sign DummyQueuedContact contact to notify changes in the database finished
                _actionsQueue.Enqueue(new DummyQueuedContact());
                Log.DebugFormat("Finished collecting from Outlook (Haven't finished inserting to db), total collection time :{0}", end - start);
            }
        }

        /// <summary>
        /// Combines the default Contacts and Suggested Contacts folders, each with its subfolders,
        /// with Contacts first. If the Contacts lookup throws, the Suggested Contacts folder is not
        /// tried and an empty list is returned.
        /// </summary>
        private IEnumerable<IRDOItems> CreateContactsList(IRDOSession session)
        {
            var result = new List<IRDOItems>();
            try
            {
                var folder = session.GetDefaultFolder(rdoDefaultFolders.olFolderContacts);
                result.AddRange(CreateContactsList(folder));

                folder = session.GetDefaultFolder(rdoDefaultFolders.olFolderSuggestedContacts);
                result.AddRange(CreateContactsList(folder));

            }
            catch (Exception ex)
            {
                Log.Error("Failed creating contacts list", ex);
            }
            return result;
        }

        /// <summary>
        /// Prefers data from a linked or matching contact item, which also supplies the picture,
        /// and falls back to the address entry's own fields.
        /// </summary>
        private Contact CreateNewContact(IRDOSession session, IRDOAddressEntry addressEntry)
        {
            var contact = GetContact(session, addressEntry);
            return (contact != null) ? CreateNewContactFromContactItem(contact, addressEntry) : CreateNewContactFromAddressEntry(addressEntry);
        }

        private static bool CurrentUserAddressesContains(string address)
        {
            // The user's addresses are fetched on every call and compared without regard to case;
            // a null address list counts as no match.
            var addresses = MailUtils.GetCurrentUserAddresses(_obvaro.Application);
            return addresses != null && addresses.Any(a => address.EqualsIgnoreCase(a));
        }

        private void Default_SettingsSaving(object sender, CancelEventArgs e)
        {
            // Rebuilds the folder handlers on every settings save, so a changed Folders value
            // takes effect without a restart.
            ClearFolderListeners();
            AddFolderListeners();
        }

        private void ExtractData(IRDOMail mail)
        {
            var senderAddress = mail.SenderEmailAddress;
            // Mail whose sender is one of the user's addresses is treated as sent mail, and
            // everything else as received. Both calls pass fromEvent false, so the source type is
            // 3.
            if (CurrentUserAddressesContains(senderAddress))
            {
                ExtractDataForSentItem(mail, false);
            }
            else
            {
                ExtractDataForReceivedItem(mail, false);
            }
        }

        /// <summary>
        /// The message is dropped when it has no sender or the sender is the user. It is also
        /// dropped when only direct mail counts and no To recipient is the user. Otherwise one
        /// contact is emitted now on a cache hit, or later through the queue on a miss.
        /// </summary>
        private void ExtractDataForReceivedItem(IRDOMail mail, bool fromEvent)
        {
            Log.DebugFormat("Extracting data from received mail '{0}'", mail.EntryID);
            try
            {
                using (var senderDisposer = mail.Sender.RefDisposer())
                {
                    var sender = senderDisposer.Item;
                    if (sender == null)
                    {
                        Log.DebugFormat("Discarding mail that does not contain a sender");
                        return;
                    }

                    if (Log.IsDebugEnabled)
                    {
                        Log.DebugFormat("Sender name is {0}", mail.SenderName);
                        Log.DebugFormat("Sender email address is {0}", mail.SenderEmailAddress);
                        Log.DebugFormat("Sender email type is {0}", mail.SenderEmailType);
                        Log.DebugFormat("Sender entry id is {0}", mail.SenderEntryID);
                        Log.DebugFormat("Redemption Sender entry id is {0}", sender.EntryID);
                    }
                    var address = sender.Address;
                    Log.DebugFormat("Sender address is {0}", address);

                    if (CurrentUserAddressesContains(address))
                    {
                        Log.Debug("Discarding mail that user sent to himself");
                        return;
                    }

                    // For example, with OnlyDirectEmails on and the user only in CC, IsToMe is
                    // false for every recipient and the mail is discarded.
                    var toMe = SocialConfiguration.OnlyDirectEmails.isFalse() || mail.Recipients.SafeEnum().Any(IsToMe);
                    if (!toMe)
                    {
                        Log.DebugFormat("Mail was sent to a list, or user was in CC or BCC, discarding ('{0}')",
                                        mail.EntryID);
                        return;
                    }

                    var date = GetReceivedTime(mail);
                    Log.DebugFormat("Now - {0}, ReceivedTime - {1}", DateTime.Now, date);
                    // Event-driven mail gets source type 2 and collected mail gets 3; the sender's
                    // activity is always recorded with type 4.
                    var messageSourceType = fromEvent ? 2 : 3;
                    var contact = GetContactFromCache(sender, address, date, 4, messageSourceType);
                    // On a cache miss the contact is null and nothing is emitted here;
                    // ResolveAddressEntry emits it after building it.
                    if (contact != null)
                    {
                        OnMessage(messageSourceType, contact);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("Failed extracting data for received item", ex);
            }
            finally
            {
                Log.DebugFormat("Done extracting data from received mail");
            }
        }

        private void ExtractDataForSentItem(IRDOMail mail, bool fromEvent)
        {
            Log.DebugFormat("Extracting data from sent mail '{0}'", mail.Subject);

            try
            {
                // Event-driven mail is dated now and collected mail uses its creation time; both
                // are converted to UTC.
                var date = FixDate(fromEvent ? DateTime.Now : mail.CreationTime);

                var messageSourceType = fromEvent ? 1 : 3;

                using (var recipientsDisposer = mail.Recipients.RefDisposer())
                {
                    var recipients = recipientsDisposer.Item;

                    Log.DebugFormat("Recipients count - {0}", recipients.Count);

                    // Recipients failing IsToOtherUser are excluded. Cached ones become cloned
                    // contacts, and uncached ones are queued and dropped from this message. For
                    // example, one cached, one uncached and one distribution-list recipient give
                    // one contact now and one later.
                    var contacts =
                        recipients
                        .SafeEnum()
                        .Where(IsToOtherUser)
                        .Select<IRDORecipient, IContact>(
                            r =>
                            GetContactFromCache(r, date, messageSourceType))
                        .Where(c => !(c == null))
                        .ToArray();

                    var length = contacts.Length;
                    Log.DebugFormat("Contacts length - {0}", length);
                    if (length > 0)
                    {
                        OnMessage(messageSourceType, contacts);
                    }

                }
            }
            catch (Exception ex)
            {
                Log.Error("Failed extracting data for sent item", ex);
            }
            finally
            {
                Log.Debug("Done extracting data from sent mail");
            }
        }

        /// <summary>
        /// The direct link on the address entry is tried first. Otherwise the Address is searched
        /// in the Email1 to Email3 fields of every contacts folder.
        /// </summary>
        private IRDOContactItem GetContact(IRDOSession session, IRDOAddressEntry addressEntry)
        {
            Log.Debug("Getting contact");
            //try the simple way(?)
            var contact = addressEntry.GetContact();
            if (contact != null)
            {
                Log.Debug("Got contact from address entry");
                return contact;
            }
            Log.Debug("Getting address");
            var address = addressEntry.Address;
            if (string.IsNullOrEmpty(address))
            {
                Log.Debug("Address was null or empty");
                //can't get the smtp, give up
                return null;
            }
            //try the cached way
            var quotedAddress = address.Replace("'", "''");
            string filter = string.Format("Email1Address = '{0}' OR Email2Address = '{0}' OR Email3Address = '{0}'", quotedAddress);
            Log.DebugFormat("Searching contacts using filter '{0}'", filter);
            // Select is lazy, so folders after the first one that returns a match are not
            // searched. The list order, Contacts before Suggested Contacts, decides which match
            // wins.
            var queryContact = GetContactsList(session)
              .Select(i => i.Find(filter))
              .Where(c => !(c == null))
              .Cast<IRDOContactItem>()
              .FirstOrDefault();
            Log.DebugFormat("Contacts returned value? {0}", !(queryContact == null));
            return queryContact;
        }

        /// <summary>
        /// On a miss it returns null after queuing creation with the given recipient type. On a hit
        /// it returns a clone carrying one new activity.
        /// </summary>
        private IContact GetContactFromCache(IRDOAddressEntry addressEntry, string address, DateTime date, int recipientType,
                                             int messageSourceType)
        {
            Contact contact;
            if (!_addressCache.TryGetValue(address, out contact))
            {

                Log.DebugFormat("Cache miss on {0}, enqueuing contact creation", address);
                _actionsQueue.Enqueue(new QueuedContact(addressEntry, address, date, recipientType, messageSourceType));

            }
            else
            {
                Log.DebugFormat("Cache hit on {0}, cloning contact", address);
                contact = (Contact)contact.Clone();
                Log.DebugFormat("Adding activity {0} {1}", date, recipientType);
                contact.addActivity(date, recipientType);
            }
            return contact;
        }

        private IContact GetContactFromCache(IRDORecipient recipient, DateTime date, int messageSourceType)
        {
            Contact contact;
            // The activity type is recipient.Type. The QueuedContact is built from the recipient
            // without an explicit recipient type.
            var address = recipient.Address;
            if (!_addressCache.TryGetValue(address, out contact))
            {

                Log.DebugFormat("Cache miss on {0}, enqueuing contact creation", address);
                _actionsQueue.Enqueue(new QueuedContact(recipient, address, date, messageSourceType));

            }
            else
            {
                Log.DebugFormat("Cache hit on {0}, cloning contact", address);
                contact = (Contact)contact.Clone();
                Log.DebugFormat("Adding activity {0} {1}", date, recipient.Type);
                contact.addActivity(date, recipient.Type);
            }
            return contact;
        }

        private static bool IsToMe(IRDORecipient r)
        {
            // Only To recipients count. A user who appears only in CC or BCC is not matched.
            return r.Type == (int)OlMailRecipientType.olTo && CurrentUserAddressesContains(r.Address);
        }

        /// <summary>
        /// filter out when the user sends an email to a bunch of recepients
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        private bool IsToOtherUser(IRDORecipient r)
        {
            // A recipient counts when it is a To recipient (or OnlyDirectEmails is off), is not
            // one of the user's addresses, and has the user display type. Distribution lists and
            // other non-user entries are therefore excluded even when addressed directly.
            return (SocialConfiguration.OnlyDirectEmails.isFalse() || r.Type == (int)OlMailRecipientType.olTo) &&
                                          !CurrentUserAddressesContains(r.Address) && r.DisplayType == (int)OlDisplayType.olUser;
        }

        private void Items_ItemAdd(IRDOMail item)
        {
            Log.DebugFormat("Redemption Item add '{0}'", item.EntryID);
            // The disposer releases the item at the end of the block, and the item fetched by ID
            // below is registered with the same disposer.
            using (var disposer = new RefDisposer(item))
            {
                if (SocialConfiguration.EnablePeopleViews.isTrue() && ShouldExtractFromItem(item))
                    ExtractDataForReceivedItem(item, true);

                if (_emailConfiguration.AlwaysMarkEmails)
                {
                    var objItem = MailUtils.GetItemById(_obvaro.Application, item.EntryID).RefSave(disposer);
                    using (var oItem = _obvaro.CreateOutlookItem(objItem))
                    {
                        // Only items with a non-empty SharePointLocation are marked again, using
                        // the location returned by getSavedLocation.
                        if (oItem != null && CultureUtils.NotEmpty(oItem.SharePointLocation))
                            // when email is removed from SP. we need to mark it again.
                            MailUtils.MarkItemAndSave(_obvaro, oItem, MailUtils.getSavedLocation(_obvaro, oItem));
                    }
                }
            }
        }

        private void OnDoneCollecting()
        {
            if (_listener != null)
            {
                _listener.onDoneCollecting();
            }
        }

        /// <summary>
        /// With no listener the contacts are dropped silently; they are written to the log only
        /// when debug logging is on.
        /// </summary>
        private void OnMessage(int messageSourceType, params IContact[] contacts)
        {
            if (_listener == null)
            {
                return;
            }
            if (Log.IsDebugEnabled)
            {
                PrintContacts(contacts);
            }
            _listener.onMessage(messageSourceType, contacts);
        }

        private bool ResolveAddressEntry(QueuedContact qc)
        {
            // The end-of-run marker sets DoneCollecting and notifies the listener.
            if (qc is DummyQueuedContact)
            {
                _emailConfiguration.DoneCollecting = true;
                OnDoneCollecting();
                Log.Info("Finished collecting and saving data to db");
                return true;
            }
            // The result is true for the marker and for a cache hit. It is false both when the
            // contact had to be built (it is still emitted) and when resolution failed (nothing is
            // emitted).
            var found = true;
            var address = qc.Address;
            Contact contact;

            if (!_addressCache.TryGetValue(address, out contact))
            {
                Log.DebugFormat("Resolving contact {0}", address);
                found = false;
                try
                {
                    using (var disposer = CreateRdoSession().RefDisposer())
                    {
                        // The address entry is reopened by its entry ID in a fresh session and
                        // registered with the disposer so it is released along with the session.
                        var addressEntry = disposer.AddComObject(
                            disposer.Item.GetAddressEntryFromID(qc.AddressEntryId, null));
                        if (addressEntry == null)
                        {
                            Log.ErrorFormat("Failed getting AddressEntry from EntryId '{0}'", qc.AddressEntryId);
                            return false;
                        }
                        contact = CreateNewContact(disposer.Item, addressEntry);
                    }
                }
                catch (Exception ex)
                {
                    var str = string.Format("Failed getting AddressEntry from EntryId '{0}'", qc.AddressEntryId);
                    Log.Error(str, ex);
                    return false;
                }

                // The cache is filled only after a successful build, so an address that failed is
                // resolved again the next time it is queued.
                _addressCache[address] = contact;
            }
            // The cached instance is cloned before the activity is added, so later hits start from
            // a copy without it.
            contact = (Contact)contact.Clone();
            var recipientType = qc.RecipientType;
            Log.DebugFormat("Adding activity {0} {1}", qc.Date, recipientType);
            contact.addActivity(qc.Date, recipientType);
            OnMessage(qc.MessageSourceType, contact);
            return found;
        }
        
        /// <summary>
        /// Interop counterpart of the sent-mail path: every contact is dated DateTime.Now without
        /// the UTC conversion that FixDate applies on the RDO path, and carries source type 1.
        /// </summary>
        private void ExtractDataForSentItem(Microsoft.Office.Interop.Outlook.Recipients recipients)
        {
            Log.Debug("Extracting data from sent mail (FROM EVENT)");
            try
            {
                var date = DateTime.Now;

                var contacts =
                        recipients.SafeEnum().Where(IsToOtherUser).Select<Recipient, IContact>(
                                r => GetContactFromCache(r, date, 
                                1)).Where(c => !(c == null)).ToArray();

                var length = contacts.Length;
                Log.DebugFormat("Contacts length - {0}", length);
                if (length > 0)
                {
                    OnMessage(1, contacts);
                }


            }
            catch (Exception ex)
            {
                Log.Error("Failed extracting data from sent mail", ex);
            }
            finally
            {
                Log.Debug("Done extracting data from sent mail");
            }
        }

        private bool IsToOtherUser(Recipient r)
        {
            // The cheap checks run first; the address entry is fetched only for recipients that
            // pass them, and it is released once its display type has been read.
            var otherUser = (SocialConfiguration.OnlyDirectEmails.isFalse() || r.Type == (int)OlMailRecipientType.olTo) &&
                                          !CurrentUserAddressesContains(r.Address);

            if (!otherUser)
                return false;
            using (var disp = new RefDisposer())
            {
                return disp.AddComObject(r.AddressEntry).DisplayType == OlDisplayType.olUser;
            }

        }

        /// <summary>
        /// Same cache logic as the RDO overloads: a miss queues creation and returns null, and a
        /// hit returns a clone whose activity type is the Interop recipient Type cast to int.
        /// </summary>
        private IContact GetContactFromCache(Recipient recipient, DateTime date, int messageSourceType)
        {
            Contact contact;
            var address = recipient.Address;
            if (!_addressCache.TryGetValue(address, out contact))
            {

                Log.DebugFormat("Cache miss on {0}, enqueuing contact creation", address);
                _actionsQueue.Enqueue(new QueuedContact(recipient, address, date, messageSourceType));
            }
            else
            {
                Log.DebugFormat("Cache hit on {0}, cloning contact", address);
                contact = (Contact)contact.Clone();
                Log.DebugFormat("Adding activity {0} {1}", date, recipient.Type);
                contact.addActivity(date, (int)recipient.Type);
            }
            return contact;
        }
    }
}
