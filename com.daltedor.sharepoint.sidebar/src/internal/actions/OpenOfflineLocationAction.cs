/*
 * Offers a context-menu operation that takes a favorite to its offline location. The constructor
 * stores the item. isEnabled accepts it only when it is a FavoriteViewItem whose favorite is
 * non-null and marked offline. createAction wraps this object in an OperationMenuAction keyed
 * "open" that tracks the same item. When run executes, it takes the first site configuration found
 * with the WithOfflineSite flag and hands it, with the favorite, to navigateToOffline. onUIError
 * has an empty body, so UI errors reported to it are dropped.
 */
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.view;
using java.lang;
using java.util;

namespace com.daltedor.sharepoint.sidebar.@internal.actions {
    
    
    [com.daltedor.sharepoint.sidebar.actions.ActionInformationAttribute(new object[] {
        ((byte)(64)), 
        "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation;", 
        "type", 
        new object[] {
                ((byte)(101)), 
                "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionType, com/daltedor/" +
                    "sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;", 
                "Read"}, 
        "item", 
        new object[] {
                ((byte)(101)), 
                "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ItemType, com/daltedor/sh" +
                    "arepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;", 
                "Folder"}, 
        "attribute", 
        new object[] {
                ((byte)(101)), 
                "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionAttribute, com/mainso" +
                    "ft/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;", 
                "Offline"}})]
    [global::IKVM.Attributes.ImplementsAttribute(new string[] {
        "com.daltedor.sharepoint.sidebar.operations.OperationMenuAction$ContextMenuOperation"})]
    public class OpenOfflineLocationAction : com.daltedor.sharepoint.sidebar.operations.SidebarOperation, com.daltedor.sharepoint.sidebar.operations.OperationMenuAction.ContextMenuOperation {
        
        // The item chosen when the menu was built; isEnabled, createAction and run all read it,
        // and nothing here reassigns it after construction.
        private com.daltedor.sharepoint.view.BaseViewItem _item;
        
        // 
        public virtual bool isEnabled() {
            // Delegates to the static check, so the instance and static answers always agree for
            // the stored item.
            return isEnabled(this._item);
        }
        
        // 
        public OpenOfflineLocationAction(SideBarViewPart sidebar, com.daltedor.sharepoint.view.BaseViewItem singleItem2) : 
                base(global::com.daltedor.sharepoint.sidebar.SideBarMessages.MenuOpenOfflineLocation, sidebar, 0, false, false) {
            this._item = singleItem2;
        }
        
        // 
        public virtual com.daltedor.sharepoint.sidebar.actions.ContextMenuAction createAction() {
            // The returned menu action runs this operation and is tied to the same item, so
            // enablement and execution refer to one object.
            return new com.daltedor.sharepoint.sidebar.operations.OperationMenuAction(this, "open").trackItem(this._item);
        }
        
        // 
        protected internal override void onUIError(System.Exception e) {
        }
        
        // 
        public static bool isEnabled(com.daltedor.sharepoint.view.BaseViewItem item) {
            // Any non-favorite item, including null, yields false, because the type test fails for
            // null.
            if ((item is global::com.daltedor.sharepoint.view.FavoriteViewItem)) {
                com.daltedor.sharepoint.view.FavoriteViewItem viewItem = (global::com.daltedor.sharepoint.view.FavoriteViewItem)(item);
                // Both conditions are needed: a favorite view item with no favorite attached is
                // treated as disabled rather than dereferenced.
                if (((viewItem.getFavorite() != null) && viewItem.getFavorite().isOffline())) {
                    return true;
                }
                return false;
            }
            return false;
        }
        
        // 
        protected internal override void run() {
            // A non-favorite item becomes null here, so run does nothing for it even if invoked
            // without checking isEnabled first.
            global::com.daltedor.sharepoint.view.FavoriteViewItem favorite = (!(this._item is global::com.daltedor.sharepoint.view.FavoriteViewItem) ? ((com.daltedor.sharepoint.view.FavoriteViewItem)(null)) : ((com.daltedor.sharepoint.view.FavoriteViewItem)(this._item)));
            if ((favorite != null)) {
                // If no WithOfflineSite configuration exists, the run ends silently with no navigation
                // and no error.
                java.util.List configs = global::com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(IConfigurationProvider.WithOfflineSite);
                if (com.daltedor.common.collections.JColl.hasElements(configs)) {
                    // When several offline-capable configurations exist, only the first one in the
                    // provider's list is used; the rest are ignored.
                    com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config = ((com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration)(configs.get(0)));
                    this._sidebar.getUserOperations().navigateToOffline(favorite.getFavorite(), config);
                }
            }
        }
        
        // 
        bool com.daltedor.sharepoint.sidebar.operations.OperationMenuAction.ContextMenuOperation.start() {
            // The explicit interface members forward to the class's own start and getName, so menu
            // code that sees only ContextMenuOperation gets the same behaviour.
            return this.start();
        }
        
        // 
        string com.daltedor.sharepoint.sidebar.operations.OperationMenuAction.ContextMenuOperation.getName() {
            return this.getName();
        }
    }
}
