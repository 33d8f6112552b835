/*
 * Caches one library's folders by path, case-insensitively, so each parent path maps to one Folder
 * object shared by its children. Missing parents become SPLazyFolder placeholders. Real folders
 * loaded later either fill the cache or are handed to the waiting placeholder.
 */
using System.Collections.Generic;
using com.daltedor.contentlibrary.proxy;
using System;
using com.daltedor.utils.log;
using com.daltedor.utils;
using java.lang;

namespace com.daltedor.contentlibrary.sharepoint
{
    class SPLazyFolderProvider
    {
        private readonly IDictionary<string, Folder> _createdFolders;

        public SPLazyFolderProvider(SPLibrary library, Folder ancestor)
        {
            _createdFolders = new Dictionary<string, Folder>(StringComparer.OrdinalIgnoreCase);
            _library = library;
            // The starting ancestor is seeded so that children under it reuse it. The library
            // itself is never cached, because getParent returns it directly.
            if (ancestor != null && ancestor != library)
                _createdFolders[ancestor.getPath()] = ancestor;
        }

        private readonly object _lock = new object();
        private readonly SPLibrary _library;

        public void addRealFolder(Folder folder)
        {
            lock (_lock)
            {
                Folder oldFolder = null;
                // A real folder already in the cache is kept; only a placeholder receives the new
                // node.
                if (!_createdFolders.TryGetValue(folder.getPath(), out oldFolder))
                    _createdFolders[folder.getPath()] = folder;
                else if (oldFolder is SPLazyFolder)
                    ((SPLazyFolder)oldFolder).setRealNode(folder);
            }
        }

        public Folder getParent(string childPath)
        {
            string parentPath = getParentPath(childPath);
            if (string.IsNullOrEmpty(parentPath) || parentPath.EqualsIgnoreCase(_library.getPath()))
                return _library;

            lock (_lock)
            {
                Folder folder = null;
                if (_createdFolders.TryGetValue(parentPath, out folder))
                    return folder;

                Logger.Debug("Creating LazyFolder. ChildPath='{0}' FolderPath='{1}'.", childPath,
                             parentPath);
                return _createdFolders[parentPath] = new SPLazyFolder(_library, this, parentPath);
            }
        }

        internal static string getParentPath(string path)
        {
            int index = path.LastIndexOf('/');
            // Returns everything before the last slash, so Docs/A/B gives Docs/A. A path with no
            // slash, or only a leading one, gives an empty string, whose parent is the library.
            return index > 0 ? path.Substring(0, index) : string.Empty;
        }
    }
}
