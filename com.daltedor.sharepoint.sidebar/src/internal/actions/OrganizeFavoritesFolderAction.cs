/*
 * Defines the sidebar action that opens the favorites organizer for either the root of all
 * favorites or one favorites folder. isSingleHandled limits the action to those two item kinds and
 * also requires the base class's own check. doRun then resolves the matching provisioned folder
 * and opens OrganizeFavoritesDialog on it.
 */
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.view;

namespace com.daltedor.sharepoint.sidebar.@internal.actions {
    
    
    public class OrganizeFavoritesFolderAction : com.daltedor.sharepoint.sidebar.@internal.actions.SidebarItemAction {
        
        // 
        public OrganizeFavoritesFolderAction(SideBarViewPart sidebar, com.daltedor.sharepoint.view.BaseViewItem item) : 
                base(sidebar, global::com.daltedor.sharepoint.sidebar.SideBarMessages.OrganizeFavoritesAction, "top", item) {
            this.setImageDescriptor(com.daltedor.common.FabricImages.__n94a4dfaff04e22fc490b906e.getDescriptor(com.daltedor.common.ImgType.General));
        }
        
        // 
        protected internal override bool isSingleHandled() {
            // Both type tests and the base check must pass; an item of another type is rejected
            // before the base class is consulted.
            if (((this.currentItem is com.daltedor.sharepoint.view.AllFavoritesRootItem) || (this.currentItem is com.daltedor.sharepoint.view.FavoritesFolderViewItem))) {
                if (base.isSingleHandled()) {
                    return true;
                }
            }
            return false;
        }
        
        // 
        protected internal override void doRun() {
            // The folder passed to the dialog depends on the item: a folder item supplies its own
            // provisioned folder, while the all-favorites root, the only other kind
            // isSingleHandled accepts, uses the configuration provider's favorites root.
            com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavoriteFolder provFolder = null;
            if ((this.currentItem is com.daltedor.sharepoint.view.FavoritesFolderViewItem)) {
                provFolder = ((com.daltedor.sharepoint.view.FavoritesFolderViewItem)(this.currentItem)).getProvisionedFolder();
            }
            else {
                provFolder = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().getFavoritesRoot();
            }
            // The dialog is created on the sidebar part with the resolved folder as its starting
            // point.
            com.daltedor.sharepoint.sidebar.dialogs.OrganizeFavoritesDialog dialog = new com.daltedor.sharepoint.sidebar.dialogs.OrganizeFavoritesDialog(sidebarPart, provFolder);
            dialog.open();
        }
    }
}
