/*
 * Handles drag-and-drop onto a sidebar tree of custom list items, so that dropped files can be
 * added to an item as attachments. While a drag moves over the tree, getTargetItem finds the tree
 * item under the cursor, highlights it and, after a delay, shows a tooltip saying whether that
 * item's library accepts attachments. handleEvent refuses the drop when attachments are disabled.
 * On drop, the sidebar plugins' event handler turns the event data into content, the parent view
 * pastes it into the item, and the paste result decides whether the drag source sees a move or a
 * copy. The fields _existingItem and _newItemChosen carry the tooltip state from one drag-over
 * event to the next.
 */
using System;


using System.Collections.Generic;



using com.daltedor.common;


using com.daltedor.common.jface.window;
using com.daltedor.sharepoint.services;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.sharepoint.sidebar.services;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.view;
using com.daltedor.common.jface;
using com.daltedor.common.collections;

using org.eclipse.swt.dnd;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar
{
    public class CustomListDropListener : BaseDropListener
    {
        /// <summary>
        /// Hides the base class logger with one named after this class, so this listener's messages
        /// are logged under their own name.
        /// </summary>
        internal static new java.util.logging.Logger Log;

        /// <summary>
        /// Icon for the "upload as attachment" tooltip; _imgNoAttachmentsEnabled is the icon used
        /// when the library has attachments disabled.
        /// </summary>
        private Image _img;
        private Image _imgNoAttachmentsEnabled;
        // The document the attachment tooltip is shown for, and whether the next document hovered
        // long enough gets the tooltip.
        private com.daltedor.contentlibrary.Document _existingItem;
        /// <summary>
        /// Starts true so that the first document hovered past the delay gets a tooltip.
        /// </summary>
        private bool _newItemChosen = true;

        static CustomListDropListener()
        {
            Log = java.util.logging.Logger.getLogger(ikvm.@internal.ClassLiteral<CustomListDropListener>.Value.getName());
        }

        public CustomListDropListener(SideBarViewPart parent, SidebarModel model) : base(parent, model)
        {
            _img = com.daltedor.common.FabricImages.__nd381123d0e1eae36953384c1.getImage();
            _imgNoAttachmentsEnabled = com.daltedor.common.FabricImages.__na9c3fca1b46f961b4b117abf.getImage();
        }

        /// <summary>
        /// The base class resolves the target. For a ViewItem whose library lacks the
        /// EnableAttachments flag, the drop is refused and only scrolling feedback is shown.
        /// </summary>
        protected internal override BaseViewItem handleEvent(DropTargetEvent @event)
        {
            BaseViewItem targetItem = base.handleEvent(@event);
            if (targetItem != null)
            {
                if (targetItem is ViewItem)
                {
                    if (!((com.daltedor.utils.IPropertiesBase)((ViewItem)targetItem).getLibrary()).isTrue("library.schema.EnableAttachments"))
                    {
                        @event.detail = DND.DROP_NONE;
                        @event.feedback = DND.FEEDBACK_SCROLL;
                    }
                }
            }

            return targetItem;
        }

        /// <summary>
        /// Any highlight left over from an earlier drag is cleared before the base class handles
        /// the enter; dragLeave does the same on exit.
        /// </summary>
        public override void dragEnter(DropTargetEvent @event)
        {
            unhighlightItem();
            base.dragEnter(@event);
        }

        public override void dragLeave(DropTargetEvent @event)
        {
            unhighlightItem();
            base.dragLeave(@event);
        }

        public override void drop(DropTargetEvent @event)
        {
            // The requested operation is saved before detail is reset to DROP_NONE. Every early
            // return or exception therefore reports no drop to the source, so a move never deletes
            // the source data unless the paste below succeeds.
            int move = @event.detail == DND.DROP_MOVE ? 1 : 0;
            @event.detail = DND.DROP_NONE;
            Log.finer("CustomListListener starting drop");

            // A null result means the cursor was not over a custom list item from an outside drag
            // (see getTargetItem).
            ViewItem targetItem = (ViewItem)getTargetItem(@event);
            if (targetItem == null)
            {
                return;
            }

            Log.finer(JTextUtil.format("CustomListListener drop resolved item {0}", new string[] { targetItem.getAccessUrl() }));

            // Item was found, now add the dropped content to the target item
            m_parent.activate();

            try
            {
                // Handled by the general catch below, which logs the failure and opens an error
                // dialog.
                if (@event.data == null)
                {

                    throw new UploadOperationFailedException(SideBarMessages.CannotSaveItem, "");
                }

                // A drop that contains folders, or one onto a library with attachments disabled,
                // is skipped, and detail stays DROP_NONE.
                java.util.List dnDFolderNames = getDnDFolderNames(@event);
                if (!JColl.hasElements(dnDFolderNames) && ((com.daltedor.utils.IPropertiesBase)targetItem.getLibrary()).isTrue("library.schema.EnableAttachments"))
                {
                    int forceFolderFlatten = 0;
                    // Only a CustomListItemViewItem gets a paste; for any other item
                    // forceFolderFlatten stays 0 and the drop is reported as a copy.
                    if (targetItem is CustomListItemViewItem)
                    {
                        java.util.List eventContent = ExtensionsHelper.getSidebarPluginsChain().getEventsHandler().handleDropEvent(@event, targetItem, m_parent, false);
                        forceFolderFlatten = m_parent.paste(targetItem, eventContent, move != 0, null) ? 1 : 0;
                    }

                    // Example: a move whose paste returns true reports DROP_MOVE, so the source
                    // may remove its data; a failed paste or a plain copy reports DROP_COPY.
                    if (forceFolderFlatten != 0 && move != 0)
                    {
                        @event.detail = DND.DROP_MOVE;
                    }
                    else
                    {
                        @event.detail = DND.DROP_COPY;
                        return;
                    }
                }
            }
            catch (UnsupportedDropSourceException e)
            {
                // An unsupported source is only logged as a warning; the user sees no dialog.
                Log.log(java.util.logging.Level.WARNING, "Unsupported drop source: " + e.getMessage());

            }
            catch (System.Exception e)
            {
                Log.log(java.util.logging.Level.SEVERE, "cl drop failed", e);

                // The exception message is shown to the user, with a generic internal-error text
                // when it is null or empty.
                string msg = java.lang.Throwable.instancehelper_getMessage(e);
                if (JTextUtil.IsNullOrEmpty(msg))
                {
                    msg = SideBarMessages.InternalError;
                }

                JUIUtil.openErrorMessageBox(m_parent.getDocumentsDialogTitle(), msg, m_parent.getDialogsShell());
            }
        }

        /// <summary>
        /// Only a CustomListItemViewItem reached by a drag from outside the tree is returned. Every
        /// other case falls through to the reset at the end and yields null.
        /// </summary>
        protected internal override BaseViewItem getTargetItem(org.eclipse.swt.dnd.DropTargetEvent @event)
        {
            // determine new TreeItem target for drop
            TreeItem targetTreeItem = getTargetTreeItem(@event);
            BaseViewItem targetItem = targetTreeItem == null ? null : (BaseViewItem)targetTreeItem.getData();

            if (targetTreeItem != null)
            {
                if (targetItem is ViewItem)
                {
                    ViewItem target = (ViewItem)targetItem;

                    // Event coordinates are in display space, so they are converted to the tree's
                    // own coordinates to place the tooltip 10 pixels to the right of and below the
                    // cursor.
                    Point pt = targetTreeItem.getParent().toControl(@event.x, @event.y);

                    if (this.isInternal(@event) || ((Widget)targetTreeItem).getData() is FolderItem || ((Widget)targetTreeItem).getData() is BrowseUpItem)
                    {
                        if (((Widget)targetTreeItem).getData() is FolderItem)
                        {
                            highlightItem((TreeItem)targetTreeItem);
                        }
                    }
                    else
                    {
                        if (((Widget)targetTreeItem).getData() is CustomListItemViewItem)
                        {

                            com.daltedor.contentlibrary.Document existingDoc = ((DocumentItem)((Widget)targetTreeItem).getData()).getDocument();
                            // A tooltip appears once the drag has been over the tree longer than
                            // ITEM_TOOLTIP_DELAY and no tooltip is showing. Example: hovering
                            // document A past the delay shows A's tooltip; more events over A
                            // change nothing; moving to B hides it and sets _newItemChosen back to
                            // true. Because _enterDragTime is not reset, the next event over B
                            // shows B's tooltip at once.
                            if (_enterDragTime != 0 && @event.time - _enterDragTime > ITEM_TOOLTIP_DELAY && _newItemChosen)
                            {
                                _newItemChosen = false;
                                _existingItem = existingDoc;

                                string targetFileName = JFileUtil.shortenFileName(((DocumentItem)((Widget)targetTreeItem).getData()).getName(), 55);
                                if (((com.daltedor.utils.IPropertiesBase)target.getLibrary()).isTrue("library.schema.EnableAttachments"))
                                {
                                    this._tooltip = (CustomizedToolTip)new CustomizedToolTip(((org.eclipse.swt.events.TypedEvent)@event).display.getCursorControl(), 1, true, SideBarMessages.UploadAsAttachment, targetFileName, _img);
                                }
                                else
                                {
                                    // The cursor shows that attachments
                                    // cannot be dropped here.
                                    @event.detail = DND.DROP_NONE;
                                    this._tooltip = (CustomizedToolTip)new CustomizedToolTip(((org.eclipse.swt.events.TypedEvent)@event).display.getCursorControl(), 1, true, SideBarMessages.AttachmentsFeatureIsDisabled, "", _imgNoAttachmentsEnabled);
                                }
                                ((com.daltedor.common.jface.window.ToolTip)this._tooltip).show(new Point(pt.x + 10, pt.y + 10));
                                highlightItem(targetTreeItem);
                            }
                            else
                            {
                                // Reference comparison: the tooltip is dropped only when the
                                // cursor is now over a different document than the one it was
                                // shown for.
                                if (_existingItem != existingDoc && !_newItemChosen)
                                {
                                    if (_tooltip != null)
                                    {
                                        ((com.daltedor.common.jface.window.ToolTip)_tooltip).hide();
                                        _tooltip = null;
                                    }
                                    _newItemChosen = true;
                                    unhighlightItem();
                                }
                            }
                            return target;
                        }
                    }
                }
            }
            // Reached for no tree item, non-ViewItem data, internal drags, folders and browse-up
            // entries, so any tooltip and highlight from an earlier item are removed.
            _existingItem = null;
            unhighlightItem();
            if (_tooltip != null)
            {
                ((com.daltedor.common.jface.window.ToolTip)_tooltip).hide();
                _tooltip = null;
            }
            return null;
        }
    }
}
