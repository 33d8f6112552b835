/*
 * Expands one selected container in the documents tree by a single level. It is enabled only for a
 * container node that is not already expanded, so a leaf or an open folder leaves it unavailable.
 * Running it asks the tree viewer to expand that one item to depth 1.
 */
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.view;
using ikvm.@internal;
using org.eclipse.jface.resource;
using org.eclipse.jface.viewers;

namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
    [com.daltedor.sharepoint.sidebar.actions.ActionInformationAttribute(new object[] {(byte)64, "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation;", "name", new object[] {(byte)101, "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation$ActionNames;", "Expand"}, "type", new object[] {(byte)101, "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation$ActionType;", "Read"}, "marketing", true})]
    public class ExpandAction : DocumentsViewerAction.SingleColumnAction.Single
    {
        public ExpandAction(SideBarViewPart sidebar, com.daltedor.sharepoint.view.BaseViewItem[] items) : base(sidebar, SideBarMessages.Expand, "view", items)
        {
            
        }
        
        // Expanding to level 1 reveals only the item's direct children. Deeper levels are not
        // opened by this call.
        [IKVM.Attributes.Throws(new string[] {"java.lang.Throwable"})]
        protected internal override
                void
         doRun()
        {
            ((global::org.eclipse.jface.viewers.AbstractTreeViewer)_viewer).expandToLevel((object)getSingleItem(), 1);
            return ;
        }
        
        public override global::org.eclipse.jface.resource.ImageDescriptor getImageDescriptor()
        {
            return global::com.daltedor.common.FabricImages.Expand.getDescriptor(global::com.daltedor.common.ImgType.General);
        }
        
        protected internal override
                bool
         isEnabled(BaseViewItem single)
        {
            // A non-container fails the first test. An already expanded container fails the
            // second, so the action never re-expands an open node.
            if (single.isContainer() && !((global::org.eclipse.jface.viewers.AbstractTreeViewer)_viewer).getExpandedState((object)single))
                return true;
            return false;
        }
    }

}
