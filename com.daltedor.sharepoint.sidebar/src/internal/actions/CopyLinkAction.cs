using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.view;
using org.eclipse.jface.resource;

namespace com.daltedor.sharepoint.sidebar.@internal.actions {

    /// <summary>
    /// Copies links to the items (as HTML and as text). It takes the copy accelerator when
    /// dragging copies links rather than files.
    /// </summary>
    [ActionInformation(marketing=true, type=ActionInformation.ActionType.__Enum.Read)]
    public class CopyLinkAction : BaseCopyAction {

        public CopyLinkAction(SideBarViewPart sidebar, params IAccessibleItem[] items) :
                base(sidebar, com.daltedor.sharepoint.sidebar.SideBarMessages.CopyLink, items) {
            testSetAccelerator(false);
        }

        protected internal override void doRun() {
            sidebarPart.copyAsLink(currentItems);
        }

        public override ImageDescriptor getImageDescriptor() {
            return com.daltedor.common.FabricImages.Link.getDescriptor(com.daltedor.common.ImgType.General);
        }
    }
}
