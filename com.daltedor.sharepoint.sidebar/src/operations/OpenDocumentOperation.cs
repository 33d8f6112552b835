/*
 * Opens a sidebar document either as a local offline file through the shell or through the view
 * item handler of the sidebar plugin chain. In both cases it then records a DocumentOpen usage
 * entry. openFileSystemLocation is public and static so it can be called without an operation
 * instance; it resolves the item's offline local path, launches it and waits for the process to
 * exit. A failure is reported against the item's name, and a refresh is requested only after an
 * error.
 */
using System;

using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.utils;
using com.daltedor.contentlibrary.search;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.view;
using com.daltedor.sharepoint.sidebar.providers;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.common;
using com.daltedor.common.win32;
using com.daltedor.configurations;
using com.daltedor.sharepoint.sidebar.favorites;
using java.lang;
using java.util.logging;

namespace com.daltedor.sharepoint.sidebar.operations
{
    public class OpenDocumentOperation : SidebarItemsOperation
    {
        private IDownloadableItem _item;
        private static Logger Log = Logger.getLogger(ikvm.@internal.ClassLiteral<OpenDocumentOperation>.Value.getName());
        
        /// <summary>
        /// The item's name is read for the operation title before the body runs, so a null item
        /// fails here.
        /// </summary>
        public OpenDocumentOperation(SideBarViewPart sidebar, IDownloadableItem item) 
            : base(JTextUtil.format(SideBarMessages.OpeningDocument, item.getName()), sidebar, 0)
        {
            this._item = item;
        }

        protected internal override void run()
        {
            base.run();
            Log.log(Level.FINE, JTextUtil.format("Opening document {0}.", _item.getAccessUrl(true)));

            // Offline items skip the plugin chain and are opened from their local copy on disk.
            if (_item.getOwner().isOfflineItem())
            {
                openFileSystemLocation(_item.getOwner());
            }
            else
            {
                SidebarPluginViewItemHandler itemHandler = ExtensionsHelper.getSidebarPluginsChain().getViewItemHandler();
                itemHandler.openDocumentItem(_item, false, getMonitor(), _sidebar.getUIOperationCtx());
            }

            // Usage is recorded only when the chosen branch returns without throwing.
            usageLogActivity(UsageInfo.DocumentOpen, _item.getName(), null);
        }


        public static void openFileSystemLocation(BaseViewItem item)
        {
            string fileName = ViewItem.getOfflineItemLocalPath(item);

            // An item with no local path raises the file-not-found message instead of launching
            // anything.
            if (JTextUtil.IsNullOrEmpty(fileName))
                throw new SideBarException(SideBarMessages.SidebarOpenItemOperation_FileNotFound_Message);

            Shell32Wrapper shell32 = Shell32Wrapper.getInstance();
            long PID = shell32.ShellExecuteEx(0, null, fileName, null, null, 5, true);

            // A negative return value means the launch failed. Otherwise the value is treated as a
            // process id and waited on.
            if (PID < 0)
                throw new SideBarException("ShellExecuteEx failed");

            ProcessTerminationHandler.waitForProcess(PID);
        }




        protected internal override void onUIError(System.Exception e)
        {
            _sidebar.informOnItemFailure(e, SideBarMessages.OpenDocError, _item.getName());
        }

        protected internal override bool refreshIsNeeded()
        {
            // A refresh is requested exactly when an error has occurred.
            return base.hasErrorOccurred();
        }
    }
}
