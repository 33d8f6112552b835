/*
 * Collapses one expanded container node of the sidebar tree viewer, as a single-item action built
 * on the single-column viewer action base.
 */
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.view;
using System;

namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
    public class CollapseAction : DocumentsViewerAction.SingleColumnAction.Single
    {
        public CollapseAction(SideBarViewPart sidebar, BaseViewItem[] items)
            : base(sidebar, SideBarMessages.Collapse, "view", items)
        {
        }

        protected internal override void doRun()
        {
            // Collapses the subtree rooted at the selected item to level 1.
            _viewer.collapseToLevel(getSingleItem(), 1);
        }

        public override org.eclipse.jface.resource.ImageDescriptor getImageDescriptor()
        {
            return
                com.daltedor.common.FabricImages
                .COLLAPSE.getDescriptor(com.daltedor.common.ImgType.General);
        }

        protected internal override bool isEnabled(BaseViewItem single)
        {
            // All three checks must pass, so a non-container, a collapsed node or a node without
            // children leaves the action disabled.
            if (single.isContainer() && _viewer.getExpandedState(single) &&
                 _viewer.hasChildren(single))
                return true;
            else
                return false;
        }
    }
}
