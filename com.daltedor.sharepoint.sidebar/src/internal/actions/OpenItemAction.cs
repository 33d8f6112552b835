/*
 * Defines the sidebar action that opens a single view item. The two-argument constructor picks the
 * label: a CustomListItemViewItem whose library passes
 * CustomLinkViewPropertiesAction.isTemplateTypeLinks gets GotoLocationMenuEntry, and any other
 * item gets Open. Both paths reach the three-argument constructor, which hands the key "open" and
 * the item to SidebarItemAction and sets up the icon and tracking name. isSingleHandled decides
 * whether the action applies, and doRun passes the item on to the sidebar's user operations.
 */
namespace com.daltedor.sharepoint.sidebar.@internal.actions {
    
    
    [com.daltedor.sharepoint.sidebar.actions.ActionInformationAttribute(new object[] {
        ((byte)(64)), 
        "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation;", 
        "name", 
        new object[] {
                ((byte)(101)), 
                "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionNames, com/daltedor" +
                    "/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;", 
                "Navigate"}, 
        "type", 
        new object[] {
                ((byte)(101)), 
                "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionType, com/daltedor/" +
                    "sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;", 
                "Read"}, 
        "marketing", 
        true})]
    public class OpenItemAction : com.daltedor.sharepoint.sidebar.@internal.actions.SidebarItemAction {
        
        // 
        public OpenItemAction(SideBarViewPart sidebar, com.daltedor.sharepoint.view.BaseViewItem item) : 
                this(sidebar, ((item is com.daltedor.sharepoint.view.CustomListItemViewItem) && CustomLinkViewPropertiesAction.isTemplateTypeLinks(((com.daltedor.sharepoint.view.CustomListItemViewItem)(item)).getLibrary())) ? global::com.daltedor.sharepoint.sidebar.SideBarMessages.GotoLocationMenuEntry : global::com.daltedor.sharepoint.sidebar.SideBarMessages.Open, item) {
        }
        
        // 
        public OpenItemAction(SideBarViewPart sidebar, string name, com.daltedor.sharepoint.view.BaseViewItem item) : 
                base(sidebar, name, "open", item) {
            this.setImageDescriptor(com.daltedor.common.FabricImages.__n84720f34b119d9cfce8e9aaf.getDescriptor(com.daltedor.common.ImgType.General));
            // The tracking name is only overridden for two item types; for any other type
            // trackName is not called and whatever the base class set stays in effect.
            if ((this.getItemType() == com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.@cmg)) {
                this.trackName(global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames.@ckr);
            }
            else if ((this.getItemType() == com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.@cmh)) {
                this.trackName(global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames.@cku);
            }
        }
        
        // 
        protected internal override void doRun() {
            // The action does no opening itself: the current item is passed unchanged to the user
            // operations supplied by the base class.
            base.getUserOperations().open(this.currentItem);
        }
        
        // 
        protected internal override bool isSingleHandled() {
            // The item must report that it can open and must not be a SpecialFavoriteViewItem;
            // failing either check means this action does not handle it.
            if ((this.currentItem.canOpen() && !(this.currentItem is com.daltedor.sharepoint.view.SpecialFavoriteViewItem))) {
                return true;
            }
            return false;
        }
    }
}
