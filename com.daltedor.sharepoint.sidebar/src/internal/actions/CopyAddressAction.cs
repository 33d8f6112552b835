/*
 * Defines a sidebar read action that puts the selected items' addresses on the clipboard as plain
 * text. The constructor picks the label from two things: whether the items are offline, and
 * whether the action was built for the copy menu. doRun asks the sidebar part to format the item
 * URLs and writes that string to the sidebar's clipboard. It then records one usage entry per
 * item. The static constructor initializes the base class before it creates the logger.
 */
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.view;
using ikvm.@internal;
using org.eclipse.jface.resource;
using org.eclipse.swt.dnd;
using System.Runtime.CompilerServices;
namespace com.daltedor.sharepoint.sidebar.@internal.actions {
    using com.daltedor.sharepoint.sidebar.actions;
    using com.daltedor.common;
    using com.daltedor.configurations;
    using java.util.logging;

    
    [ActionInformation(marketing=true, type=ActionInformation.ActionType.__Enum.Read)]
    public class CopyAddressAction : BaseCopyAction {
        private static Logger Log;
        
        public static void ClassInit() {
        }
        
        public CopyAddressAction(SideBarViewPart sidebar, bool fromCopyMeni, params IAccessibleItem[] items) : 
                base(sidebar, items) {
            // The copy-menu variant uses the shorter labels; in both variants, offline items get a
            // local-path label instead of an address label.
            if (fromCopyMeni) {
                setText(!ViewItem.ItemsAreOffline(currentItems) ? com.daltedor.sharepoint.sidebar.SideBarMessages.CopyAddress : com.daltedor.sharepoint.sidebar.SideBarMessages.LocalPath);
            } else {
                setText(!ViewItem.ItemsAreOffline(currentItems) ? com.daltedor.sharepoint.sidebar.SideBarMessages.CopyAddressAsLink : com.daltedor.sharepoint.sidebar.SideBarMessages.CopyLocalPath);
            }
            return;
        }
        
        static CopyAddressAction() {
            // The base class is initialized first, so the logger below is created only after
            // BaseCopyAction's static setup has run.
            com.daltedor.sharepoint.sidebar.@internal.actions.BaseCopyAction.ClassInit();
            Log = Logger.getLogger(ClassLiteral<com.daltedor.sharepoint.sidebar.@internal.actions.CopyAddressAction>.Value.getName(), getCallerID());
        }
        
        protected internal override void doRun() {
            LogUtils.LogMethodInfo(Log, "copyAsLink", sidebarPart.getItems4CopyPresentation(currentItems));
            TextTransfer a = TextTransfer.getInstance();
            string defaultPresentation = sidebarPart.formatItemURLs(currentItems, false, false, false);
            // A null result means there is nothing to copy, so the clipboard is left untouched and
            // no usage is logged.
            if (defaultPresentation == null) {
                return;
            }
            // The single string is paired with the text transfer, so the clipboard offers it only
            // as plain text.
            sidebarPart.getClipboard().setContents(new object[] {
                        defaultPresentation
                    }, new Transfer[] {
                        a
                    });
            IAccessibleItem[] items = currentItems;
            int num = items.Length;
            // Usage is logged per item only after a successful copy; for example, three selected
            // items yield three CopyAddress entries.
            for (int i = 0; i < num; i++) {
                IAccessibleItem item = items[i];
                sidebarPart.usageLogActivity(UsageInfo.CopyAddress, item.getName(), null);
            }
        }
        
        
        public override ImageDescriptor getImageDescriptor() {
            return FabricImages.nav_arrow_left.getDescriptor(com.daltedor.common.ImgType.General);
        }
        
        private static CallerID callerID;
        /// <summary>
        /// Lazily creates one caller identity for the class on first use; it is passed when the
        /// logger is fetched.
        /// </summary>
        internal static CallerID getCallerID() {
            if (callerID == null) callerID = new CallerIDImpl();
            return callerID;
        }
        private sealed class CallerIDImpl : CallerID {
        }
    }
}
