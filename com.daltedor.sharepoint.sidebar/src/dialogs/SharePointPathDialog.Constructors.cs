using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.view;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
    /// <summary>
    /// The folder tree of the path dialog (built by the subclasses' dialog areas) and the
    /// construction from a favorite.
    /// </summary>
    public partial class SharePointPathDialog
    {
        protected internal SharepointFolderExplorer _explorer;

        /// <summary>
        /// Starts at the favorite's location (when it has a full URL) inside the given site.
        /// </summary>
        public SharePointPathDialog(IFavorite path, ISiteConfiguration initialConfig, Shell shell, SidebarTreeContentProvider provider, bool showSave)
            : this(path != null ? path.getFullUrl() : null, path != null && path.getFullUrl() != null ? path.getSiteUrl() : null, shell, provider, showSave)
        {
            _initialPath = path;
            _treeProvider.setInitialSiteUrl(_initialSite, initialConfig);
        }

        internal partial class PathCreateFolder
        {
            internal PathCreateFolder(SharePointPathDialog dialog, ViewItem folderParentItem)
                : base(SideBarViewPart.getSidebarForShell(dialog._shell), folderParentItem, null)
            {
                _dialog = dialog;
                _folderParentItem = folderParentItem;
            }

            protected internal override Shell getDialogsShell()
            {
                return _dialog.getShell();
            }
        }
    }
}
