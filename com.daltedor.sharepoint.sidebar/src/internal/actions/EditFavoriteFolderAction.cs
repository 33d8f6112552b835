/*
 * Lets the user rename a provisioned favorites folder from the sidebar. The action is offered only
 * when the item is a favorites folder and the base class's single-item check also passes. Running
 * it opens an input dialog prefilled with the folder's current name, which must not be empty. The
 * new name is written back to the folder unless the dialog is cancelled or the entry is blank.
 */
using com.daltedor.common.collections;
using com.daltedor.sharepoint.sidebar;
using ikvm.@internal;
using java.lang;
using org.eclipse.jface.resource;
namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
    [com.daltedor.sharepoint.sidebar.actions.ActionInformationAttribute(new object[] {(byte)64, "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation;", "type", new object[] {(byte)101, "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation$ActionType;", "Update"}, "item", new object[] {(byte)101, "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation$ItemType;", "FavoritesFolder"}})]
    public class EditFavoriteFolderAction : SidebarItemAction
    {
        // The image descriptor is set once here, so every instance of this action shows the same
        // edit-folder icon.
        public EditFavoriteFolderAction(SideBarViewPart sidebar, com.daltedor.sharepoint.view.BaseViewItem item) : base(sidebar, SideBarMessages.EditFavoritesFolderAction, "favorites", item)
        {
            this.setImageDescriptor(global::com.daltedor.common.FabricImages.EditFolder.getDescriptor(global::com.daltedor.common.ImgType.General));
        }
        
        protected internal override
                bool
         isSingleHandled()
        {
            // Both conditions must hold, and the type test comes first. A non-folder item is
            // rejected before the base check runs.
            if (((object)this._item is global::com.daltedor.sharepoint.view.FavoritesFolderViewItem) && base.isSingleHandled())
                return true;
            return false;
        }
        
        [IKVM.Attributes.Throws(new string[] {"java.lang.Throwable"})]
        protected internal override
                void
         doRun()
        {
            // The type check is repeated here, so running the action on any other item type does
            // nothing.
            if (((object)this._item is global::com.daltedor.sharepoint.view.FavoritesFolderViewItem))
            {
                global::com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavoriteFolder folder = ((global::com.daltedor.sharepoint.view.FavoritesFolderViewItem)(object)this._item).getProvisionedFolder();
                string folderName = folder.getFolderName();
                // The title is the rename title, a space and the current name. For a folder named
                // "Reports" it reads "<rename title> Reports".
                string title = new java.lang.StringBuilder(global::java.lang.String.valueOf((object)global::com.daltedor.sharepoint.sidebar.dialogs.DialogMessages.NewFavoritesFolderRenameTitle)).append(" ").append(folderName).toString();
                // The dialog starts with the current name as its value. No extra validator is
                // passed, and the title string is reused as the following argument.
                global::com.daltedor.common.JUIUtil.NonEmptyInputDialog dialog = new global::com.daltedor.common.JUIUtil.NonEmptyInputDialog(this._sidebar.getDialogsShell(), title, global::com.daltedor.sharepoint.sidebar.dialogs.DialogMessages.NewFavoritesFolderEditText, folderName, (global::org.eclipse.jface.dialogs.IInputValidator)null, title, (global::org.eclipse.swt.graphics.Image)null);
                // In JFace, Window.open returns 1 (Window.CANCEL) when the user cancels, so the
                // folder is left unchanged.
                if (1 == ((global::org.eclipse.jface.window.Window)dialog).open())
                    return ;
                string newName = ((global::org.eclipse.jface.dialogs.InputDialog)dialog).getValue();
                // Null or whitespace-only entries are discarded. Only the test uses the trimmed
                // text; the stored value keeps its surrounding spaces.
                if (((object)newName == null) || global::java.lang.String.instancehelper_equals(global::java.lang.String.instancehelper_trim(newName), (object)""))
                    return ;
                folder.setFolderName(newName);
            }
            return ;
        }
    }

}
