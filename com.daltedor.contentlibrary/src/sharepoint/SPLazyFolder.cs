/*
 * Stands in for a SharePoint folder known only by its path and loads the real folder when first
 * needed. Until the node is loaded, the name and path come from the stored path. The parent is
 * taken from the shared provider at construction. The provider can later hand over an already
 * loaded folder through setRealNode.
 */
using java.lang;
using System;
using System.Web;
using com.daltedor.contentlibrary.proxy;
using com.daltedor.utils;
using com.daltedor.utils.log;

namespace com.daltedor.contentlibrary.sharepoint
{
    class SPLazyFolder : FolderProxy
    {
        #region Private Members

        private bool _folderInitialized;
        private string _folderPath;
        private SPLibrary _library;
        private Folder _parent;

        #endregion

        #region Properties

        internal SPLibrary Library
        {
            get { return _library; }
        }

        #endregion

        #region Constructor

        internal SPLazyFolder(SPLibrary library, SPLazyFolderProvider parentProvider, string folderPath)
            : base(null)
        {
            _folderPath = folderPath;
            _library = library;
            // Each new SPLazyFolder asks the provider for its own parent. Asking here can
            // therefore create placeholders for every missing ancestor in turn, up to the library.
            _parent = parentProvider.getParent(folderPath); 
        }

        #endregion

        #region ILazyFolder Members

        public Folder getRealFolder(bool init)
        {
            if (!init && _node == null) return null;
            
            return RealFolder;
        }

        #endregion

        #region FolderProxy Members
        public override ContentLibrary getLibrary()
        {
            return Library;
        }

        public void setRealNode(Folder folder)
        {
            _node = folder;
            _folderInitialized = true;
        }

        public override ContentNode getParent()
        {
            return _parent;
        }

        public override string createLegalName(string filename)
        {
            return _library.createLegalName(this, filename, SPLibrary.GetMaxSharepointFolderLength((SPSite) getSite()));
        }
        
        public override string getName()
        {
            // Before loading, the name comes from the path. The library's own path gives the
            // library name. Otherwise the last segment is used with leading slashes and spaces
            // trimmed, so Docs/A/B gives B.
            if (_folderInitialized && RealFolder != null)
            {
                return base.getName();
            }
            else
            {
                string folderPath = getPath();
                if (Library.getPath() == folderPath)
                {
                    return Library.getName();
                }
                else
                {
                    int lastSlash = folderPath.LastIndexOf('/');
                    if (lastSlash > 0)
                    {
                        folderPath = folderPath
                            .Substring(lastSlash);
                    }
                    folderPath = folderPath.TrimStart('/',' ');
                    return folderPath;
                }
            }
        }

        public override string getPath()
        {
            return _folderPath;
        }
        
        protected override ContentNode initNode()
        {
            // After the first call, the base loading is used. The first call looks the node up by
            // its site-prefixed path and marks the folder initialized even when the result is not
            // a Folder and the cast yields null.
            if (_folderInitialized) return base.initNode();
            
            Logger.Debug("SPLazyFolder.InitRealFolder({0}, {1})", Library.getName(), getPathWithSubsite());
            Folder folder = SPUtils.getContentNode(Library, getPathWithSubsite()) as Folder;
            _folderInitialized = true;

            return folder;
        }

        /// <summary>
        /// Prepends the library's SitePrefix when it has one: prefix sub and path Docs/A give
        /// sub/Docs/A. Leading slashes are then trimmed.
        /// </summary>
        private string getPathWithSubsite()
        {
            string path = getPath();
            if (string.IsNullOrEmpty(Library.SitePrefix))
                return path;

            path = Library.SitePrefix + "/" + getPath();
            return path.TrimStart('/');
        }
        #endregion
    }}
