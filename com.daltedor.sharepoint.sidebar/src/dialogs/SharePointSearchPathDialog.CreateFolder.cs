using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.view;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
    /// <summary>
    /// The folder tree of the search path dialog and its new-folder operation.
    /// </summary>
    public partial class SharePointSearchPathDialog
    {
        internal SharepointFolderExplorer _explorer;

        internal partial class PathCreateFolder
        {
            /// <summary>
            /// Creates the folder under the item selected in the dialog.
            /// </summary>
            internal PathCreateFolder(SharePointSearchPathDialog dialog)
                : base(SideBarViewPart.getActiveSideBarViewPart(), dialog._selectedItem, null)
            {
                _dialog = dialog;
                _folderParentItem = dialog._selectedItem;
            }

            protected internal override Shell getDialogsShell()
            {
                return _dialog.getShell();
            }
        }
    }
}
