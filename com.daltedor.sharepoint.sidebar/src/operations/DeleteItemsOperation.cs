/*
 * Deletes selected sidebar items from the content libraries that hold them, as a sidebar
 * operation. onUIStart can first ask the user to confirm, wording the question by item count and
 * kind. run then groups the items by library and removes each group, stopping at the first failed
 * batch. The last batch result stays in a field, so onUIError can report the first failure's
 * message and item name.
 */
using System;
using java.util;
using java.util.logging;
using org.eclipse.core.runtime;
using com.daltedor.common.collections;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.services;
using com.daltedor.sharepoint.view;

namespace com.daltedor.sharepoint.sidebar.operations
{
    public class DeleteItemsOperation : SidebarItemsOperation
    {
        private static readonly Logger Log = Logger.getLogger(typeof(DeleteItemsOperation).FullName);
        private readonly ViewItem[] _items;
        private BatchResult _batchResult;
        private readonly bool _askUser;
        
        /// <summary>
        /// Confirmation is on by default; the three-argument constructor lets callers skip the
        /// question.
        /// </summary>
        public DeleteItemsOperation(SideBarViewPart sidebar, ViewItem[] items) : this(sidebar, items, true)
        {
        }
        
        public DeleteItemsOperation(SideBarViewPart sidebar, ViewItem[] items, bool askUser) : base(SideBarMessages.Delete, sidebar, 32)
        {
            _items = items;
            _askUser = askUser;
        }

        protected internal override bool onUIStart()
        {
            if (Log.isLoggable(Level.FINE))
            {
                LogUtils.LogMethodInfo(Log, "delete", ViewItem.getItems4CopyPresentation(_items));
            }
            // Returning false here skips base.onUIStart, which happens only when asking is enabled
            // and the answer is anything but YES.
            if (_askUser && JUIUtil.openQuestionMessageBox(getDocumentsDialogTitle(), getUserQuestion(), getDialogsShell()) != org.eclipse.swt.SWT.YES)
            {
                return false;
            }
            return base.onUIStart();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string getUserQuestion()
        {
            // Only a single item gets a type-specific message, checked in order document, document
            // set, folder, with a generic fallback. Any other count, zero included, uses the
            // many-items text with the count, e.g. 3 items gives the message formatted with 3.
            if (_items.Length == 1)
            {
                ViewItem item = _items[0];
                if (typeof(DocumentItem).IsAssignableFrom(item.GetType()))
                {
                    return JTextUtil.format(SideBarMessages.AreYouSureDeleteOneDoc, new Object[]{item.getName()});
                }
                if (typeof(DocumentSetItem).IsAssignableFrom(item.GetType()))
                {
                    return JTextUtil.format(SideBarMessages.AreYouSureDeleteOneDocumentSet, new Object[]{item.getName()});
                }
                if (typeof(FolderItem).IsAssignableFrom(item.GetType()))
                {
                    return JTextUtil.format(SideBarMessages.AreYouSureDeleteOneFolder, new Object[]{item.getName()});
                }
                return SideBarMessages.AreYouSureDelete;
            }
            return JTextUtil.format(SideBarMessages.AreYouSureDeleteManyItems, new Object[]{java.lang.Integer.valueOf(_items.Length)});
        }
        
        protected internal override void run()
        {
            base.run();
            // Items are grouped by their LibraryItem key so each library gets one removeItems call
            // for all its nodes.
            MultiMap multimap = ViewItem.splitByLibrary(_items);
            Iterator iterator = multimap.keySet().iterator();
            while (iterator.hasNext())
            {
                LibraryItem library = (LibraryItem) iterator.next();
                java.util.Collection items = multimap.get(library);
                ContentNode[] nodes = ViewItem.toContentNodes(items);
                // A group that yields no nodes is skipped and leaves _batchResult as it was.
                if (nodes != null)
                {
                    _batchResult = library.getLibrary().removeItems(nodes, false, new ProgressMonitorAdapter((IProgressMonitor) null));
                    if (!_batchResult.isSuccess())
                    {
                        // Libraries after a failed batch are not touched, while deletions in
                        // earlier libraries stay done.
                        break;
                    }
                }
            }
            // Because the loop breaks on failure, the stored result is the failing batch; if no
            // group produced nodes it stays null and no exception is thrown.
            if (_batchResult != null && !_batchResult.isSuccess())
            {
                throw new ServiceOperationFailedException(SideBarMessages.FailedToRemoveResource);
            }
        }
        
        protected internal override void onUIError(Exception e)
        {
            // _batchResult can be null here, so the error text and item name fall back to empty
            // strings and the dialog shows only the generic message.
            Log.log(Level.SEVERE, "Delete document failed: " + _batchResult);
            String error = "";
            String docName = "";
            if (_batchResult != null && _batchResult.getFirstFailure() != null)
            {
                OperationResult opResult = _batchResult.getFirstFailure();
                error = opResult.getErrorMessage();
                if (opResult.getContentNode() != null)
                {
                    docName = " " + opResult.getContentNode().getName();
                }
            }
            JUIUtil.openErrorMessageBox(getDocumentsDialogTitle(),
                JTextUtil.format(SideBarMessages.FailedToDelete, new Object[]{docName}) + JTextUtil.NewLine + error,
                getDialogsShell());
        }
        
        /// <summary>
        /// The originally selected items are reported as invalidated, whether or not all were
        /// removed.
        /// </summary>
        protected internal override ViewItem[] getInvalidatedItems()
        {
            return _items;
        }
    }
}
