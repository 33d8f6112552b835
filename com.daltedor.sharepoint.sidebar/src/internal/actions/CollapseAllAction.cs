/*
 * Collapses every node of the sidebar tree viewer in one call and shows the same collapse icon as
 * the single-node action; the viewer and the rest of the behaviour come from
 * ExpandCollapseAllAction.
 */
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.view;

namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
    public class CollapseAllAction : ExpandCollapseAllAction
    {
        public CollapseAllAction(SideBarViewPart sidebar, BaseViewItem[] items)
            : base(sidebar, SideBarMessages.CollapseAll, items)
        {
        }

        protected internal override void doRun()
        {
            _viewer.collapseAll();
        }

        public override org.eclipse.jface.resource.ImageDescriptor getImageDescriptor()
        {
            return
                com.daltedor.common.FabricImages
                .COLLAPSE.getDescriptor(com.daltedor.common.ImgType.General);
        }
    }
}
