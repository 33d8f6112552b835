/*
 * Expands every node in the documents tree at once. Whether it is enabled is decided by the shared
 * expand/collapse parent, which requires all items to be containers.
 */
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.view;
using ikvm.@internal;
using org.eclipse.jface.resource;
using org.eclipse.jface.viewers;

namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
    [com.daltedor.sharepoint.sidebar.actions.ActionInformationAttribute(new object[] {(byte)64, "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation;", "type", new object[] {(byte)101, "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation$ActionType;", "Read"}})]
    public class ExpandAllAction : ExpandCollapseAllAction
    {
        public ExpandAllAction(SideBarViewPart sidebar, com.daltedor.sharepoint.view.BaseViewItem[] items) : base(sidebar, SideBarMessages.ExpandAll, items)
        {
            // The sidebar's current location is read once, when the action is constructed, and
            // handed to trackItem. Later navigation does not change what was tracked.
            trackItem((BaseViewItem)_sidebar.getCurrentLocation());
        }
        
        [IKVM.Attributes.Throws(new string[] {"java.lang.Throwable"})]
        protected internal override
                void
         doRun()
        {
            // This expands the whole tree held by the viewer, not just the items the action was
            // created with.
            this._viewer.expandAll();
            return ;
        }
        
        public override global::org.eclipse.jface.resource.ImageDescriptor getImageDescriptor()
        {
            return global::com.daltedor.common.FabricImages.Expand.getDescriptor(global::com.daltedor.common.ImgType.General);
        }
    }

}
