using System;
using System.Collections.Generic;
using System.Linq;
using com.daltedor.obvaro.bridge;
using com.daltedor.utils;
using Daltedor.Harmony.Utils;
using Daltedor.Native;
using Redemption;

namespace Daltedor.Harmony.SpinMoudle.Bridge
{
    /// <summary>
    /// The mailbox folder tree for the engine's folder picker. A folder is followed when it is
    /// bound to a SharePoint location (its web view URL is set).
    /// </summary>
    class OutlookFoldersBridge : IOutlookFoldersBridge
    {
        private readonly IHarmony _harmony;

        public OutlookFoldersBridge(IHarmony harmony)
        {
            _harmony = harmony;
        }

        public IFolder[] getFolders()
        {
            using (var session = MailUtils.CreateRdoSession(_harmony.Application).RefDisposer())
            {
                return session.Item.Stores.Cast<RDOStore>()
                    .Select(store => (IFolder)new Folder(store.IPMRootFolder, store.Name))
                    .ToArray();
            }
        }

        public bool compareEntryIds(string id1, string id2)
        {
            using (var session = MailUtils.CreateRdoSession(_harmony.Application).RefDisposer())
                return session.Item.CompareEntryIDs(id1, id2);
        }

        /// <summary>
        /// "\Mailbox\Inbox\Sub" style path of a folder, from the top of its store.
        /// </summary>
        internal static string GetFullName(RDOFolder folder)
        {
            var names = new List<string>();
            for (RDOFolder f = folder; f != null; f = f.Parent)
                names.Insert(0, f.Name);
            return "\\" + string.Join("\\", names.ToArray());
        }

        private class Folder : IFolder
        {
            private readonly RDOFolder _folder;
            private readonly string _name;

            public Folder(RDOFolder folder, string name)
            {
                _folder = folder;
                _name = name ?? folder.Name;
            }

            public string getName() { return _name; }
            public string getFullName() { return GetFullName(_folder); }
            public string getEntryId() { return _folder.EntryID; }
            public string getStoreId() { return _folder.Store.EntryID; }
            public bool hasChildren() { return _folder.Folders.Count > 0; }
            public bool isFollowed() { return _folder.WebViewURL.NotEmpty(); }

            public IFolder[] getFolders()
            {
                return _folder.Folders.Cast<RDOFolder>().Select(f => (IFolder)new Folder(f, null)).ToArray();
            }
        }
    }
}
