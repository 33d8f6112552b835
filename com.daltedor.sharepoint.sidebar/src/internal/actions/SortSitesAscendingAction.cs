/*
 * Supplies the sidebar's update action that sorts one SharePoint sites or Office 365 Teams node in
 * ascending order. The constructor shows an icon when the stored order for that node's type is
 * positive. isEnabled limits the action to exactly one node of either type. doRun writes order 1
 * through the explorer for that type, then refreshes the node in the viewer.
 */
using com.daltedor.common;
using com.daltedor.configurations;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.view;

namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
    [ActionInformation(ActionInformation.ActionNames.__Enum.SortAscending, ActionInformation.ActionType.__Enum.Update)]
    public class SortSitesAscendingAction : DocumentsViewerAction.SingleColumnAction
    {
        public SortSitesAscendingAction(SideBarViewPart sidebar, BaseViewItem item)
            : base(sidebar, SideBarMessages.SortAscending, "top", new BaseViewItem[] {item})
        {
            if (item is BaseViewItem)
            {
                // For any other item type the order stays 0, so no icon is set.
                int order = 0;
                if (item.getType() == ViewItemType.SharePointSites)
                {
                    order = ViewConfiguration.SharePointSitesViewOrder.getInt();
                }
                else if (item.getType() == ViewItemType.Office365Teams)
                {
                    order = ViewConfiguration.TeamsViewOrder.getInt();
                }

                // Example: a stored order of 1 sets the icon; 0 or below keeps the default image.
                if (order > 0)
                {
                    this.setImageDescriptor(FabricImages.__n76b22c10dd61619a52548ed1.getDescriptor(ImgType.General));
                }
            }
        }

        protected internal override bool isEnabled(BaseViewItem[] items)
        {
            // An empty selection or a multi-selection returns false.
            if (items.Length == 1)
            {
                if (items[0].getType() == ViewItemType.SharePointSites || items[0].getType() == ViewItemType.Office365Teams)
                {
                    return true;
                }
            }
            return false;
        }

        protected internal override void doRun()
        {
            if (this.currentItems[0] is BaseViewItem)
            {
                ViewItemType type = ((BaseViewItem) this.currentItems[0]).getType();
                if (type == ViewItemType.SharePointSites)
                {
                    // The action writes the value 1 here, and also in the Teams branch below.
                    this.sidebarPart.getSharepointExplorer().setSitesOrder(1);
                }
                else if (type == ViewItemType.Office365Teams)
                {
                    this.sidebarPart.getSharepointExplorer().setTeamsOrder(1);
                }
            }
            // The refresh runs even when neither branch matched, and it passes true.
            this._viewer.refresh(this.currentItems[0], true);
        }
    }
}
