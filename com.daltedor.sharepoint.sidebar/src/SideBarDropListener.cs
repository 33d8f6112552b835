/*
 * Handles drag and drop onto the sidebar tree. On each dragOver it tracks the tree item under the
 * pointer. If the pointer stays on one item past that item's handler delay, it switches to a
 * secondary action and shows a tooltip. On drop it picks a target: the hovered folder, library,
 * document or favorite, or else the location captured at dragEnter. It then schedules a folder
 * paste for a single Outlook folder, or passes the plugin-built upload items to the parent's
 * paste. The hover fields set by dragEnter and dragOver are read later by getTargetItem, drop and
 * PasteFolderJob.
 */
namespace com.daltedor.sharepoint.sidebar
{
    using com.daltedor.common;
    using com.daltedor.common.collections;
    using com.daltedor.common.jface;
    using com.daltedor.common.jface.window;
    using com.daltedor.configurations;
    using com.daltedor.sharepoint.sidebar.favorites;
    using com.daltedor.sharepoint.sidebar.@internal.actions;
    using com.daltedor.sharepoint.sidebar.model;
    using com.daltedor.sharepoint.sidebar.plugins;
    using com.daltedor.sharepoint.sidebar.services;
    using com.daltedor.sharepoint.view;
    using com.daltedor.utils;
    using Obvaro.SDK;
    using java.lang;
    using java.util;
    using java.util.logging;
    using org.eclipse.core.runtime.jobs;
    using org.eclipse.swt.dnd;
    using org.eclipse.swt.graphics;
    using org.eclipse.swt.widgets;

    public class SideBarDropListener : BaseDropListener
    {
        /// <summary>
        /// Set once in the static constructor from this class's name.
        /// </summary>
        private static Logger Log;
        /// <summary>
        /// Property key under which markAsChannelUpload stores the move flag on each mail item.
        /// </summary>
        public const string DeleteAfterUploadKey = "DeleteAfterUpload";
        /// <summary>
        /// Tree item seen on the last dragOver; when it changes, the hover timer and secondary
        /// state are reset.
        /// </summary>
        private TreeItem _hoveredItem;
        /// <summary>
        /// True once the hover handler's delay has passed and shouldAppear accepted the drag. It
        /// makes getTargetItem require canUpdateItem for documents, and makes drop go through the
        /// handler's onDrop.
        /// </summary>
        private bool _activateSecondaryAction;
        /// <summary>
        /// Created by DragDropActionsFactory for the hovered item's data; null when nothing is
        /// hovered or the data is not a BaseViewItem.
        /// </summary>
        private ISecondaryDragDropAction _activeHoverHandler;

        /// <summary>
        /// Dropping the reference matters because showTooltip only builds a new tooltip when none
        /// is held.
        /// </summary>
        private void cleanToolTip()
        {
            if (this._tooltip != null)
            {
                this._tooltip.hide();
                this._tooltip = null;
            }
        }

        /// <summary>
        /// Needs a recorded start time, a positive delay and strictly more elapsed time than the
        /// delay. Example: hover began at 1000 with delay 500, so time 1500 gives false and 1501
        /// gives true. A delay of zero or less never passes.
        /// </summary>
        private bool toolTipDelayPassed(DropTargetEvent @event, int delay)
        {
            if (this._enterDragTime != 0 && delay > 0 && @event.time - this._enterDragTime > delay)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Event coordinates are converted to the tree's control coordinates and the tooltip is
        /// placed 10 pixels right of and below the pointer. The name is shortened to 0x37
        /// characters. Later calls on the same hover keep the existing tooltip but highlight the
        /// item again.
        /// </summary>
        private void showTooltip(DropTargetEvent @event, string header, string itemName, TreeItem item, Image img)
        {
            Log.fine(JTextUtil.format("Showing toolTip: event={0}, header={1}, itemName={2}, item={3}, img={4}", new object[] { @event, header, itemName, item, img }));
            Point point = item.getParent().toControl(@event.x, @event.y);
            string str = JFileUtil.shortenFileName(itemName, 0x37);
            if (this._tooltip == null)
            {
                this._tooltip = new CustomizedToolTip(@event.display.getCursorControl(), 2, true, header, JTextUtil.escapeUI(str), img);
                this._tooltip.show(new Point(point.x + 10, point.y + 10));
            }
            this.highlightItem(item);
        }

        /// <summary>
        /// Returns null when the pointer is over an item that is itself being dragged.
        /// </summary>
        protected internal override BaseViewItem getTargetItem(DropTargetEvent @event)
        {
            TreeItem widget = base.getTargetTreeItem(@event);
            if (this.m_parent.getSharepointExplorer().isDraggedItem(widget))
            {
                return null;
            }
            // Null when no tree item is under the pointer or its data is not a BaseViewItem.
            BaseViewItem item = (widget == null || !(widget.getData() is BaseViewItem)) ? null : (widget.getData() as BaseViewItem);
            if ((widget != null) && (item is ViewItem))
            {
                ViewItem item2 = item as ViewItem;
                if (this.isInternal(@event) || (widget.getData() is FolderItem) || (widget.getData() is LibraryItem))
                {
                    this.highlightItem(widget);
                }
                // In secondary mode a document is a target only if it can be updated. Without
                // secondary mode a hovered document falls through to the current-location fallback
                // below.
                if (this._activateSecondaryAction && (item2 is DocumentItem))
                {
                    return (!PasteDocumentsAction.canUpdateItem(item2 as DocumentItem) ? null : item2);
                }
                if ((item2 is FolderItem) || (item2 is LibraryItem))
                {
                    return (!PasteDocumentsAction.canUpload(item2) ? null : item2);
                }
            }
            // A favorite is accepted only when its type allows uploading to it.
            if (item is FavoriteViewItem)
            {
                IFavorite favorite = (item as FavoriteViewItem).getFavorite();
                return (!favorite.getType().canUpload(favorite) ? null : item);
            }
            // Fallback is the location captured at dragEnter, used only for external drags and
            // only when uploading there is allowed; otherwise null.
            bool isInternalDrop = this.isInternal(@event);
            bool canUploadToCurrent = PasteDocumentsAction.canUpload(this._currentLocation);
            return ((isInternalDrop || !canUploadToCurrent) ? null : this._currentLocation);
        }

        /// <summary>
        /// Only favorites are resolved, synchronously through the parent. Any other item gives
        /// null, which makes drop return early.
        /// </summary>
        private ViewItem resolveTarget(BaseViewItem targetItem)
        {
            if (targetItem is FavoriteViewItem)
            {
                FavoriteViewItem item = (FavoriteViewItem)targetItem;
                return this.m_parent.resolveOperationSync(item.getFavorite());
            }
            return null;
        }

        /// <summary>
        /// True when the setting is on and the target differs from the current location. It is also
        /// true in the home view or the Office 365 teams and groups view, whatever the setting.
        /// </summary>
        private bool suppressNavigationOnDnD(ViewItem targetLocation)
        {
            return (((((DNDConfiguration.SuppressNavigationOnDragDrop.isTrue() && (targetLocation != null)) && !targetLocation.Equals(this._currentLocation)) || this.m_parent.getModel().isHomeView()) || this.m_parent.getModel().isOffice365TeamsAndGroupsView()));
        }

        static SideBarDropListener()
        {
            Log = Logger.getLogger(ikvm.@internal.ClassLiteral<SideBarDropListener>.Value.getName());
        }

        internal SideBarDropListener(SideBarViewPart parent, SidebarModel model) : base(parent, model)
        {
        }

        private bool isOutlookItem(DropTargetEvent @event)
        {
            try
            {
                // Any exception from the plugin chain is logged and counted as not an Outlook
                // item.
                return (extensions.ExtensionsHelper.getSidebarPluginsChain().getEventsHandler().isOutlookItem(@event));
            }
            catch (global::System.Exception exception)
            {
                Log.log(Level.SEVERE, "Checking Outlook item caused an exception.", exception);
                return false;
            }
        }

        public override void dragOver(DropTargetEvent @event)
        {
            base.dragOver(@event);
            TreeItem targetTreeItem = base.getTargetTreeItem(@event);
            // Reference comparison: only moving to a different tree item (or to or from none)
            // restarts the hover timer.
            if (!ReferenceEquals(targetTreeItem, this._hoveredItem))
            {
                Log.fine(JTextUtil.format("hovered item changed to item={0}", new object[] { targetTreeItem }));
                this._hoveredItem = targetTreeItem;
                this._enterDragTime = @event.time;
                this._activateSecondaryAction = false;
                this.cleanToolTip();
                if ((targetTreeItem != null) && (targetTreeItem.getData() is BaseViewItem))
                {
                    this._activeHoverHandler = DragDropActionsFactory.create(this.m_parent, (BaseViewItem)targetTreeItem.getData());
                }
                else
                {
                    this._activeHoverHandler = null;
                }
            }
            else
            {
                Log.fine("try activate Secondary action");
                // Reached on repeated dragOver over the same item. The secondary action never
                // activates for internal drags.
                if (((this._activeHoverHandler != null) && this.toolTipDelayPassed(@event, this._activeHoverHandler.getDelay())) && (this._activeHoverHandler.shouldAppear(@event) && !this.isInternal(@event)))
                {
                    this._activateSecondaryAction = true;
                    this.showTooltip(@event, this._activeHoverHandler.getToolTipHeaderText(), this._activeHoverHandler.getToolTipText(), targetTreeItem, this._activeHoverHandler.getToolTipImage());
                    Log.fine("Secondary action activated");
                }
            }
        }

        public override void dragEnter(DropTargetEvent @event)
        {
            // Snapshot of the location used as the fallback target for this whole drag, taken with
            // the hover state reset before the base class runs.
            this._currentLocation = this.m_parent.getCurrentLocation();
            this._hoveredItem = null;
            this._activateSecondaryAction = false;
            this._activeHoverHandler = null;
            this.cleanToolTip();
            base.dragEnter(@event);
        }

        public override void dragLeave(DropTargetEvent @event)
        {
            base.dragLeave(@event);
        }

        public override void drop(DropTargetEvent @event)
        {
            // The move request is read before detail is
            // cleared, because detail is then used as the answer returned to the drag source.
            bool usePluginMove = @event.detail == DND.DROP_MOVE;
            // Every early return below leaves detail at DROP_NONE, so the source treats the drop as not
            // done and keeps its items.
            @event.detail = DND.DROP_NONE;
            LogUtils.LogMethod(Log, Level.FINER, "drop", "starting", new object[0]);
            // A null target is ruled out through resolveTarget, which gives null for it.
            BaseViewItem targetItem = this.getTargetItem(@event);
            if (isTeamChannelTarget(targetItem))
            {
                UsageConfiguration.Increment(UsageInfo.DropOnTeamChannel);
            }
            // A favorite target is resolved to its location; any other non-ViewItem target makes
            // the drop return with DROP_NONE.
            ViewItem currLoc = (targetItem is ViewItem) ? (ViewItem)targetItem : this.resolveTarget(targetItem);
            if (currLoc == null)
            {
                return;
            }
            BaseViewItem item = null;
            // Captured only so the error dialog can name the document whose new version failed.
            if ((this._activeHoverHandler != null) && this._activateSecondaryAction)
            {
                item = this._activeHoverHandler.getItem();
            }
            LogUtils.LogMethod(Log, Level.FINER, "drop", "resolved item.", new object[] { currLoc.getAccessUrl() });
            // Re-activates the parent view 50 ms later, whatever the outcome of the drop.
            JUIUtil.asyncExec(50L, new ActivateParentRunnable(this));
            try
            {
                if (@event.data == null)
                {
                    throw new UploadOperationFailedException(SideBarMessages.CannotSaveItem, "");
                }
                java.util.List dnDFolderNames = this.getDnDFolderNames(@event);
                bool suppressNavigationOnDND = this.suppressNavigationOnDnD(currLoc);
                // Dropped folders are refused when enterprise content is hidden or folder drag and
                // drop is off. The folder hook is shown only in the first case.
                if (JColl.hasElements(dnDFolderNames) && (!JUIUtil.showEnterpriseContent() || DNDConfiguration.FolderDragAnDrop.isFalse()))
                {
                    if (!JUIUtil.showEnterpriseContent())
                    {
                        this.m_parent.displayHook(null, "folder");
                    }
                    return;
                }
                // A single Outlook folder, dropped where folder creation is not disabled, is
                // pasted by a background job scheduled in 50 ms. The source is told COPY at once.
                if (JColl.hasSingleElement(dnDFolderNames) && ((string)dnDFolderNames.get(0)).StartsWith("Outlook:\\", global::System.StringComparison.Ordinal) && JTextUtil.isFalse(currLoc, "folder.NoFolderCreation"))
                {
                    PasteFolderJob job = new PasteFolderJob(this, true, currLoc, dnDFolderNames, suppressNavigationOnDND);
                    job.schedule(50L);
                    @event.detail = DND.DROP_COPY;
                    return;
                }
                // The plugin handler turns the event data into the list of upload items.
                java.util.List folders = extensions.ExtensionsHelper.getSidebarPluginsChain().getEventsHandler().handleDropEvent(@event, currLoc, this.m_parent, false);
                ViewItem target = currLoc;
                if ((this._activeHoverHandler != null) && this._activateSecondaryAction)
                {
                    // onDrop returning false stops the drop with DROP_NONE. If it returns true,
                    // the target is re-read from the parent.
                    bool activate = this._activeHoverHandler.onDrop(this.m_parent, @event, folders);
                    Log.fine(JTextUtil.format("onDrop executed shouldContinue={0}", new object[] { java.lang.Boolean.valueOf(activate) }));
                    if (!activate)
                    {
                        return;
                    }
                    target = this.m_parent.getCurrentLocation();
                }
                else if (this.isInternal(@event) && usePluginMove)
                {
                    // An internal move is pasted in copy mode, with the first item's provider data
                    // marked as a cut. Because of this the source is told COPY.
                    usePluginMove = false;
                    if (JColl.hasElements(folders) && ((UploadFileData)folders.get(0)).getProviderInternalData() != null)
                    {
                        ((UploadFileData)folders.get(0)).getProviderInternalData().setCutOperation();
                    }
                }
                else if (usePluginMove && DNDConfiguration.NonBlockingMoveEmailsMode.isTrue() && JUIUtil.EMBEDDED_WINDOW)
                {
                    // In non-blocking move mode inside an embedded window, every item is tagged
                    // DragMoveWithObvaro and pasted in copy mode. The source therefore gets COPY
                    // rather than MOVE.
                    usePluginMove = false;
                    Iterator iterator = folders.iterator();
                    while (iterator.hasNext())
                    {
                        IUploadItemData data = (IUploadItemData)iterator.next();
                        data.UploadMethod = UploadMethod.DragMoveWithObvaro;
                    }
                }
                bool uploadSucceeded = this.m_parent.paste(target, folders, usePluginMove, dnDFolderNames, suppressNavigationOnDND, targetItem);
                if (uploadSucceeded && usePluginMove)
                {
                    @event.detail = DND.DROP_MOVE;
                }
                else
                {
                    @event.detail = DND.DROP_COPY;
                }
            }
            catch (UnsupportedDropSourceException exception)
            {
                // Only logged; no dialog is shown.
                Log.log(Level.WARNING, "Unsupported drop source: " + exception.getMessage());
            }
            catch (global::System.Exception exception2)
            {
                // A null or empty message falls back to the internal-error text. With a
                // secondary-action item, the message is wrapped in the new-version-failed text
                // naming that item.
                Log.log(Level.SEVERE, "Drop failed", exception2);
                string message = java.lang.Throwable.instancehelper_getMessage(exception2);
                if (JTextUtil.IsNullOrEmpty(message))
                {
                    message = SideBarMessages.InternalError;
                }
                if (item != null)
                {
                    message = JTextUtil.format(SideBarMessages.NewVersionFailed, new object[] { item.getName() }) + JTextUtil.NewLine + CommonMessages.MoreDetails + message;
                }
                JUIUtil.openErrorMessageBox(this.m_parent.getDocumentsDialogTitle(), message, this.m_parent.getDialogsShell());
            }
        }

        /// <summary>
        /// Only items that are IUploadMailData are changed: their upload method is set to
        /// DragDropToChannel and the move flag is stored under DeleteAfterUploadKey. Other items
        /// are left as they are.
        /// </summary>
        private void markAsChannelUpload(Office365TeamChannelViewItem channel, java.util.List files, bool move)
        {
            Iterator iterator = files.iterator();
            while (iterator.hasNext())
            {
                IUploadItemData item = (IUploadItemData)iterator.next();
                if (item is IUploadMailData)
                {
                    item.UploadMethod = UploadMethod.DragDropToChannel;
                    item.Properties.setProperty(DeleteAfterUploadKey, java.lang.Boolean.valueOf(move));
                }
            }
        }

        public sealed override void dispose()
        {
            base.dispose();
        }

        /// <summary>
        /// Run later through JUIUtil.asyncExec so the parent view regains activation after the
        /// drop.
        /// </summary>
        internal class ActivateParentRunnable : Runnable
        {
            internal SideBarDropListener listener;

            internal ActivateParentRunnable(SideBarDropListener sbdl)
            {
                this.listener = sbdl;
            }

            public virtual void run()
            {
                this.listener.m_parent.activate();
            }
        }

        /// <summary>
        /// Carries the drop arguments for a single Outlook folder paste. The secondary-action state
        /// is read from the listener when the job runs, not when it is scheduled.
        /// </summary>
        internal class PasteFolderJob : SecondJob
        {
            internal SideBarDropListener listener;
            private readonly ViewItem currLoc;
            private readonly java.util.List dnDFolderNames;
            private readonly bool suppressNavigationOnDND;

            internal PasteFolderJob(SideBarDropListener sbdl, bool jobOption, ViewItem currLoc, java.util.List dnDFolderNames, bool suppressNavigationOnDND) : base(jobOption)
            {
                this.listener = sbdl;
                this.currLoc = currLoc;
                this.dnDFolderNames = dnDFolderNames;
                this.suppressNavigationOnDND = suppressNavigationOnDND;
            }

            protected internal override void run()
            {
                // Only the first folder name is pasted. The hover handler is passed only while
                // secondary mode is still active, otherwise null.
                this.listener.m_parent.pasteFolder(this.currLoc, (string)this.dnDFolderNames.get(0), this.suppressNavigationOnDND, !this.listener._activateSecondaryAction ? null : this.listener._activeHoverHandler);
            }
        }
    }
}
