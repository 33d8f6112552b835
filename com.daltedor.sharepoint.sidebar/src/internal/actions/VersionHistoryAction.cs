/*
 * Sidebar menu action that opens version history for a document item, tagged as a read action. It
 * is offered only for a DocumentItem that reports it can show version history, and running it
 * passes that item to the sidebar's versionHistory.
 */
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.common;
using com.daltedor.sharepoint.view;

namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
    [ActionInformation(type = ActionInformation.ActionType.__Enum.Read)]
    public class VersionHistoryAction : SidebarItemAction
    {
        private static readonly java.util.logging.Logger Log;

        static VersionHistoryAction()
        {
            // The logger is named after the item's Java class name, resolved through the IKVM
            // runtime.
            Log = java.util.logging.Logger.getLogger(ikvm.runtime.Util.getClassFromTypeHandle(typeof(VersionHistoryAction).TypeHandle).getName());
        }

        public VersionHistoryAction(SideBarViewPart sidebar, ViewItem item)
            : base(sidebar, SideBarMessages.MenuVersionHistory, "versionhistory", (BaseViewItem)item)
        {
            setImageDescriptor(FabricImages.HISTORY.getDescriptor(ImgType.General));
        }

        protected internal override bool isSingleHandled()
        {
            // The type test also guards the cast in doRun.
            return getViewItem() is DocumentItem && getViewItem().canVersionHistory();
        }

        protected internal override void doRun()
        {
            // The cast assumes a DocumentItem, which isSingleHandled checks.
            _sidebar.versionHistory((DocumentItem)getViewItem());
        }
    }
}
