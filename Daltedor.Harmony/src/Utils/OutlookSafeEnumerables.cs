/*
 * Wraps Outlook, Word and Redemption COM collections as IEnumerable sequences by reading each
 * collection's Count once and fetching items by 1-based index through a delegate. Each SafeEnum
 * extension builds a SafeEnumerable that captures the collection and that count, and every
 * GetEnumerator call creates a fresh SafeEnumerator. The enumerator fetches an item only when
 * Current is first read, caches it, and hands the cached reference to ComUtils.RefRelease when it
 * advances, resets or is disposed. A failure while fetching an item is logged and yields null
 * instead of ending the loop.
 */
namespace Daltedor.Harmony.Utils
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using log4net;
    using Daltedor.Native;
    using Outlook = Microsoft.Office.Interop.Outlook;
    using Word = Microsoft.Office.Interop.Word;

    public static class OutlookSafeEnumerables
    {
        /// <summary>
        /// Logger keyed to this class; only the enumerator's Current getter writes to it, when
        /// fetching an item fails.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        
        public static IEnumerable<Word.Hyperlink> SafeEnum(this Word.Hyperlinks items)
        {
            // Count is read here, when SafeEnum is called, not when enumeration starts, so every
            // enumeration of the result visits indices 1 to this captured count.
            return new SafeEnumerable<Word.Hyperlink>(items.Count, i => items[i]);
        }

        public static IEnumerable<object> SafeEnum(this Outlook.Selection selection)
        {
            // The Selection indexer returns object, so this sequence is untyped and callers cast
            // each element themselves.
            return new SafeEnumerable<object>(selection.Count, i => selection[i]);
        }

        public static IEnumerable<Redemption.IRDOAddressEntry> SafeEnum(this Redemption.IRDOAddressEntries entries)
        {
            return new SafeEnumerable<Redemption.IRDOAddressEntry>(entries.Count, i => entries[i]);
        }

        public static IEnumerable<Outlook.AddressEntry> SafeEnum(this Outlook.AddressEntries entries)
        {
            return new SafeEnumerable<Outlook.AddressEntry>(entries.Count, i => entries[i]);
        }

        public static IEnumerable<Outlook.Attachment> SafeEnum(this Outlook.Attachments atts)
        {
            return new SafeEnumerable<Outlook.Attachment>(atts.Count, i => atts[i]);
        }

        public static IEnumerable<Outlook.Attachment> SafeEnum(this Outlook.AttachmentSelection sel)
        {
            return new SafeEnumerable<Outlook.Attachment>(sel.Count, i => sel[i]);
        }

        public static IEnumerable<Redemption.IRDOAttachment> SafeEnum(this Redemption.IRDOAttachments atts)
        {
            return new SafeEnumerable<Redemption.IRDOAttachment>(atts.Count, i => atts[i]);
        }

        public static IEnumerable<Outlook.Inspector> SafeEnum(this Outlook.Inspectors inspectors)
        {
            return new SafeEnumerable<Outlook.Inspector>(inspectors.Count, i => inspectors[i]);
        }

        public static IEnumerable<Outlook.Explorer> SafeEnum(this Outlook.Explorers explorere)
        {
            return new SafeEnumerable<Outlook.Explorer>(explorere.Count, i => explorere[i]);
        }

        public static IEnumerable<Outlook.MAPIFolder> SafeEnum(this Outlook.Folders folders)
        {
            return new SafeEnumerable<Outlook.MAPIFolder>(folders.Count, i => folders[i]);
        }

        public static IEnumerable<Redemption.RDOFolder> SafeEnum(this Redemption.RDOFolders folders)
        {
            return new SafeEnumerable<Redemption.RDOFolder>(folders.Count, i => folders[i]);
        }

        public static IEnumerable<object> SafeEnum(this Outlook.Items items)
        {
            // The Items indexer also returns object, so elements come back untyped, as with
            // Selection.
            return new SafeEnumerable<object>(items.Count, i => items[i]);
        }
        
        public static IEnumerable<Redemption.IRDOMail> SafeEnum(this Redemption.RDOItems items)
        {
            return new SafeEnumerable<Redemption.IRDOMail>(items.Count, i => items[i]);
        }

        public static IEnumerable<Outlook.Recipient> SafeEnum(this Outlook.Recipients recipients)
        {
            return new SafeEnumerable<Outlook.Recipient>(recipients.Count, i => recipients[i]);
        }

        public static IEnumerable<Redemption.IRDORecipient> SafeEnum(this Redemption.IRDORecipients recipients)
        {
            return new SafeEnumerable<Redemption.IRDORecipient>(recipients.Count, i => recipients[i]);
        }

        public static IEnumerable<Redemption.RDOStore> SafeEnum(this Redemption.RDOStores stores)
        {
            return new SafeEnumerable<Redemption.RDOStore>(stores.Count, i => stores[i]);
        }

        public static IEnumerable<Outlook.Store> SafeEnum(this Outlook.Stores stores)
        {
            return new SafeEnumerable<Outlook.Store>(stores.Count, i => stores[i]);
        }

        public static IEnumerable<Outlook.Account> SafeEnum(this Outlook.Accounts accounts)
        {
            return new SafeEnumerable<Outlook.Account>(accounts.Count, i => accounts[i]);
        }

        public static IEnumerable<Outlook.UserProperty> SafeEnum(this Outlook.UserProperties userProps)
        {
            return new SafeEnumerable<Outlook.UserProperty>(userProps.Count, i => userProps[i]);
        }
        
        public static IEnumerable<Redemption.RDOSyncMessageItem> SafeEnum(this Redemption.RDOSyncMessagesCollection syncItems)
        {
            return new SafeEnumerable<Redemption.RDOSyncMessageItem>(syncItems.Count, i => syncItems[i]);
        }

        public static IEnumerable<Word.Window> SafeEnum(this Word.Windows windows)
        {
            return new SafeEnumerable<Word.Window>(windows.Count, i => windows[i]);
        }
        
        //delegate is getting index (from 1 to Count, inclusive both side!)
        private delegate T GetItem<T>(int i) where T : class;

        /// <summary>
        /// Holds only the captured count and getter, so it can be enumerated any number of times,
        /// and each pass fetches the items from the collection again.
        /// </summary>
        private class SafeEnumerable<T> : IEnumerable<T> where T : class
        {
            private readonly int _count;
            private readonly GetItem<T> _getter;

            public SafeEnumerable(int count, GetItem<T> getter)
            {
                _count = count;
                _getter = getter;
            }

            public IEnumerator<T> GetEnumerator()
            {
                // A new enumerator starts at index 0, before the first item, so separate foreach
                // loops do not share position or cached items.
                return new SafeEnumerator<T>(_count, _getter);
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        /// <summary>
        /// Walks indices 1 to _count, holding at most one fetched item at a time in _current.
        /// </summary>
        private class SafeEnumerator<T> : IEnumerator<T> where T : class
        {
            private readonly int _count;
            private readonly GetItem<T> _getter;
            private T _current;
            /// <summary>
            /// Zero means before the first item; after MoveNext it is the 1-based index the getter
            /// receives.
            /// </summary>
            private int _ind;

            public SafeEnumerator(int count, GetItem<T> getter)
            {
                _ind = 0;
                _count = count;
                _getter = getter;
            }

            #region Implementation of IEnumerator

            public T Current
            {
                get
                {
                    try
                    {
                        // The first read at a position calls the getter and caches the result, so
                        // repeated reads in one step share one COM reference; with a count of 3,
                        // the first MoveNext sets _ind to 1 and this reads items[1]. A null result
                        // is not cached, so the next read calls the getter again.
                        return _current ?? (_current = _getter(_ind));
                    }
                    catch (Exception e)
                    {
                        // Logs the element type name with the exception; the caller then receives
                        // null for this position and the loop can continue to the next index.
                        Log.Error("Failed getting current item. (T=" + typeof(T).Name + ")", e);
                    }
                    return null;
                }
            }

            object IEnumerator.Current
            {
                get
                {
                    return Current;
                }
            }

            public void Dispose()
            {
                // Releases the item cached for the last position read, which covers loops that
                // exit early through break or an exception.
                ComUtils.RefRelease(_current);
                _current = null;
            }

            public bool MoveNext()
            {
                // The previous item's reference is released before moving on, so a caller that
                // keeps an item past this step holds one the enumerator has already passed to
                // ComUtils.RefRelease.
                ComUtils.RefRelease(_current);
                _current = null;
                // Pre-increment then compare: with a count of 3 this returns true for indices 1, 2
                // and 3 and false at 4, and a count of 0 returns false on the first call.
                return ++_ind <= _count;
            }

            public void Reset()
            {
                ComUtils.RefRelease(_current);
                _current = null;
                // Only the position is rewound; the count captured at creation is not re-read from
                // the collection.
                _ind = 0;
            }

            #endregion
        }
    }
}
