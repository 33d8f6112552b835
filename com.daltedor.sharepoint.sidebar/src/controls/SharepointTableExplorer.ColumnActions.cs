/*
 * Provides the column-related behavior of a tree-based explorer. A paint listener draws
 * sync-status overlay icons over item images. An accessibility adapter gets each item's text from
 * the explorer's label provider. Sort, filter, clear-filter and visible-columns actions share a
 * base class that stores the explorer, column, menu group and optional image, and that registers
 * the explorer's base location for tracking. The filter, clear-filter and visible-columns actions
 * record the current focus before acting and return focus to the explorer afterwards. A scroll
 * helper captures the horizontal scroll position, later restores it, and queues a reflective
 * scroll-width refresh followed by a redraw.
 */
using System;
using com.daltedor.common;
using com.daltedor.contentlibrary.fileSystem;
using com.daltedor.contentlibrary.syncoffline;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.view;
using org.eclipse.jface.viewers;
using org.eclipse.jface.window;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.controls
{
    public partial class SharepointTableExplorer : SharepointExplorer, SidebarModelChangedListener
    {
        internal class SyncOverlayPainter : object, Listener
        {
            /// <summary>
            /// Only PaintItem events are acted on, and each guard below returns early, so the
            /// original cell drawing is left as it is whenever there is nothing to overlay.
            /// </summary>
            public virtual void handleEvent(Event @event)
            {
                if (@event.type == SWT.PaintItem)
                {
                    var item = (TreeItem)@event.item;
                    if (item == null) return;

                    // The image is read for the column being painted, so a cell with no icon never
                    // gets an overlay.
                    var img = item.getImage(@event.index);
                    if (img == null) return;

                    var data = @event.item.getData();
                    // Only document, folder and library items carry a library and full URL to
                    // decorate; any other data returns before the cast to ViewItem.
                    if (!(data is DocumentItem) && !(data is FolderItem) && !(data is LibraryItem)) return;

                    var di = (ViewItem)data;
                    // lib stays null for any library that is not an FsLibrary, which always routes
                    // the item to the else branch.
                    var lib = di.getLibrary() is FsLibrary ? (FsLibrary)di.getLibrary() : null;
                    // Used for OneDrive files
                    Image overlayImage;
                    if (lib != null && OfflineSyncOperation.isOneDriveClientInstalled() && OfflineSyncHelper.isOneDriveLocation(lib.getPathWithoutSchema()))
                    {
                        overlayImage = OneDriveDecorator.getOverlayImage(JFileUtil.removeProtocol(di.getFullUrl(), "file:///"));
                    }
                    //SkyDrive or SkyDrivePro
                    else
                    {
                        overlayImage = SkyDriveProDecorator.getOverlayImage(JFileUtil.removeProtocol(di.getFullUrl(), "file:///"));
                    }

                    if (overlayImage == null) return;

                    // A nonzero x is shifted left by the event width, for example x=40 and
                    // width=16 draw at 24, while x=0 stays at 0.
                    int x = @event.x != 0 ? @event.x - @event.width : @event.x;

                    // The overlay is aligned with the bottom of the item image: a 16-pixel image
                    // with an 8-pixel overlay is drawn at y+8.
                    @event.gc.drawImage(overlayImage, x, @event.y + (img.getBounds().height - overlayImage.getBounds().height));
                }
            }
        }

        internal partial class ExplorerAccessibleAdapter : TreeAccessibleAdapter
        {
            /// <summary>
            /// Keeps the explorer so getText can reach its label provider.
            /// </summary>
            internal ExplorerAccessibleAdapter(SharepointTableExplorer ste, Tree tree) : base(tree)
            {
                this._explorer = ste;
            }

            /// <summary>
            /// The item's data object, not its visible label, is what the label provider turns into
            /// accessibility text.
            /// </summary>
            protected internal override string getText(TreeItem item)
            {
                return SharepointTableExplorer.accessLabelProvider(this._explorer).getAccessibilityText(
                    ((Widget)item).getData());
            }
        }

        [ActionInformation(new object[]
        {
            (byte)64,
            "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation;",
            "type",
            new object[]
            {
                (byte)101,
                "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionType, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;",
                "Read"
            }
        })]
        internal partial class ClearAllColumnFiltersAction : ColumnAction
        {
            // Focus is read before the filters are cleared, so focus goes back to the explorer
            // only if some control had focus when the action started.
            protected internal override void trackedRun()
            {
                var tree = JUIUtil.getCurrentFocus();
                ste.clearFilters();
                if (tree != null)
                {
                    ste.setFocus();
                }
            }
        }

        [ActionInformation(new object[]
        {
            (byte)64,
            "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation;",
            "type",
            new object[]
            {
                (byte)101,
                "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionType, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;",
                "Read"
            }
        })]
        internal partial class ClearColumnFilterAction : ColumnAction
        {
            protected internal override void trackedRun()
            {
                // A missing column ends the action at once, including the focus restore.
                if (_column == null) return;
                var tree = JUIUtil.getCurrentFocus();
                // A null result means the column has no filter, so removeFilter is skipped but
                // focus is still restored.
                var filter = SharepointTableExplorer.accessColumnFilter(ste, _column);
                if (filter != null)
                {
                    ste.removeFilter(filter, _column);
                }

                if (tree != null)
                {
                    ste.setFocus();
                }
            }
        }

        internal abstract partial class ColumnAction : TrackableAction, ContextMenuAction.WithFabricImage
        {
            /// <summary>
            /// The image is optional: with null, no image descriptor is set and getFabricImage
            /// returns null.
            /// </summary>
            public ColumnAction(SharepointTableExplorer ste, TreeColumn column, ColumnMenuGroup group, string text,
                FabricImages image) : base(text)
            {
                _explorer = ste;
                _column = column;
                _group = group;
                _fabricImage = image;
                if (_fabricImage != null)
                {
                    setImageDescriptor(_fabricImage.getDescriptor(ImgType.General));
                }

                // Every column action registers the explorer's base location through trackItem at
                // construction time.
                trackItem(ste.getNavigationContent().getBaseLocation());
            }

            public virtual string getMenuGroup()
            {
                // Java enum toString gives the constant name, such as "Filter", which serves as
                // the menu group key.
                return _group.toString();
            }

            public virtual FabricImages getFabricImage()
            {
                return _fabricImage;
            }
        }

        public sealed partial class ColumnMenuGroup : java.lang.Enum
        {
            public static SharepointTableExplorer.ColumnMenuGroup Sort
            {
                get { return _sort; }
            }

            public static SharepointTableExplorer.ColumnMenuGroup Filter
            {
                get { return _filter; }
            }

            public static SharepointTableExplorer.ColumnMenuGroup VisibleColumns
            {
                get { return _visibleColumns; }
            }

            /// <summary>
            /// Returns a fresh copy so callers cannot reorder or replace the shared _values array.
            /// </summary>
            public static SharepointTableExplorer.ColumnMenuGroup[] values()
            {
                var value = _values;
                SharepointTableExplorer.ColumnMenuGroup[] value2 = new SharepointTableExplorer.ColumnMenuGroup[value.Length];
                Array.Copy(value, 0, value2, 0, value.Length);
                return value2;
            }

            /// <summary>
            /// The name must match a constant exactly, such as "Sort", and unknown names make
            /// Enum.valueOf throw.
            /// </summary>
            public static SharepointTableExplorer.ColumnMenuGroup valueOf(string str)
            {
                return (SharepointTableExplorer.ColumnMenuGroup)java.lang.Enum.valueOf
                    (ikvm.@internal.ClassLiteral<SharepointTableExplorer.ColumnMenuGroup>.Value, str);
            }

            /// <summary>
            /// Creates exactly four constants with ordinals 0 to 3, and _values keeps that order
            /// for values().
            /// </summary>
            static ColumnMenuGroup()
            {
                _sort = new SharepointTableExplorer.ColumnMenuGroup("Sort", 0);
                _filter = new SharepointTableExplorer.ColumnMenuGroup("Filter", 1);
                _visibleColumns = new SharepointTableExplorer.ColumnMenuGroup("VisibleColumns", 2);
                _dgj = new SharepointTableExplorer.ColumnMenuGroup("dgj", 3);
                _values = new SharepointTableExplorer.ColumnMenuGroup[4]
                {
                    _sort,
                    _filter,
                    _visibleColumns,
                    _dgj
                };
            }

            /// <summary>
            /// The private constructor limits instances to the four created in the static
            /// initializer.
            /// </summary>
            private ColumnMenuGroup(string str, int i) : base(str, i)
            {
                System.GC.KeepAlive(this);
            }
        }

        internal partial class HScrollFixer : object
        {
            /// <summary>
            /// Does nothing below the OS version threshold unless the window is embedded, and does
            /// nothing when the tree is gone or no position was captured.
            /// </summary>
            private void fix()
            {
                if (org.eclipse.swt.@internal.win32.OS.WIN32_MAJOR < 6L && !JUIUtil.EMBEDDED_WINDOW)
                {
                    return;
                }

                if (notAlive() || notInit())
                {
                    return;
                }

                // The position captured in the constructor is restored first; the scroll-width
                // refresh then runs later on the UI queue.
                this._explorer.getTree().getHorizontalBar().setSelection(this._sel);

                JUIUtil.asyncExec((java.lang.Runnable)new SharepointTableExplorer.HScrollFixer.ScrollWidthRunnable(this));
            }

            /// <summary>
            /// The second argument is ignored; this overload just delegates to the single-argument
            /// constructor.
            /// </summary>
            internal HScrollFixer(SharepointTableExplorer ste, SharepointTableExplorer.HScrollFixer stehsf)
                : this(ste)
            {
            }

            /// <summary>
            /// _sel starts at -1 so that, if the tree is not alive now, notInit later makes fix a
            /// no-op.
            /// </summary>
            internal HScrollFixer(SharepointTableExplorer ste)
            {
                this._explorer = ste;
                this._sel = -1;
                if (this.notAlive())
                {
                    return;
                }

                this._sel = ste.getTree().getHorizontalBar().getSelection();
            }

            private bool notAlive()
            {
                return this._explorer.getTree() == null ||
                       this._explorer.getTree().isDisposed() ||
                       this._explorer.getTree().getHorizontalBar() == null;
            }

            private bool notInit()
            {
                return this._sel == -1;
            }

            /// <summary>
            /// These static helpers let the nested runnable reach the fixer's private state.
            /// </summary>
            internal static void runFix(SharepointTableExplorer.HScrollFixer stehsf)
            {
                stehsf.fix();
            }

            internal static bool isNotAlive(SharepointTableExplorer.HScrollFixer stehsf)
            {
                return stehsf.notAlive();
            }

            internal static SharepointTableExplorer getExplorer(SharepointTableExplorer.HScrollFixer stehsf)
            {
                return stehsf._explorer;
            }

            internal partial class ScrollWidthRunnable : object, java.lang.Runnable
            {
                internal ScrollWidthRunnable(SharepointTableExplorer.HScrollFixer stehsf)
                {
                    this._fixer = stehsf;
                }

                /// <summary>
                /// Liveness is checked again because the tree may be disposed between queueing and
                /// running.
                /// </summary>
                public virtual void run()
                {
                    if (SharepointTableExplorer.HScrollFixer.isNotAlive(this._fixer))
                    {
                        return;
                    }

                    try
                    {
                        // getDeclaredMethod finds the non-public setScrollWidth, and setAccessible
                        // is needed before it can be invoked.
                        java.lang.reflect.Method method = ikvm.@internal.ClassLiteral<Tree>.Value.getDeclaredMethod("setScrollWidth",
                            new java.lang.Class[0]);
                        method.setAccessible(true);
                        method.invoke
                            (SharepointTableExplorer.accessTree(SharepointTableExplorer.HScrollFixer.getExplorer(this._fixer)),
                                new object[0]);
                    }
                    catch (Exception ex)
                    {
                        // A reflection failure is only logged, and the tree is still redrawn
                        // afterwards.
                        SharepointTableExplorer.accessLogger().log(java.util.logging.Level.SEVERE, "", ex);
                    }

                    Control widget = SharepointTableExplorer.HScrollFixer.getExplorer(this._fixer).getTree();
                    widget.redraw();
                }
            }
        }

        [ActionInformation(new object[]
        {
            (byte)64,
            "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation;",
            "type",
            new object[]
            {
                (byte)101,
                "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionType, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;",
                "Read"
            }
        })]
        internal partial class OpenVisibleColumnsAction : ColumnAction
        {
            protected internal override void trackedRun()
            {
                // Without a current location there is no site type to pass, so nothing opens and
                // focus is left alone.
                if (SharepointTableExplorer.accessNavigation(this.ste).getCurrentLocation() == null) return;
                var currentFocus = JUIUtil.getCurrentFocus();
                // The site's server type name is given to the dialog, which receives no column.
                var currentSiteType = SharepointTableExplorer.accessNavigation(this.ste).getCurrentLocation().getSite().getString("site.ServerTypeName");
                var visibleColumnsDialog =
                    new VisibleColumnsDialog(this.ste.getShell(), currentSiteType);
                visibleColumnsDialog.open();
                if (currentFocus != null)
                {
                    this.ste.setFocus();
                }
            }
        }

        [ActionInformation(new object[]
        {
            (byte)64,
            "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation;",
            "type",
            new object[]
            {
                (byte)101,
                "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionType, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;",
                "Read"
            }
        })]
        internal partial class SetColumnFilterAction : ColumnAction
        {
            // The existing column filter, if any, becomes a one-element array, or null when the
            // column is unfiltered.
            protected internal override void trackedRun()
            {
                var tree = JUIUtil.getCurrentFocus();
                ViewerFilter viewerFilter = SharepointTableExplorer.accessColumnFilter(this.ste, _column);
                ViewerFilter[] existingFilters = (viewerFilter == null)
                    ? null
                    : (new ViewerFilter[] {viewerFilter});
                java.util.Set sortedSetWithCustomComparison =
                    ColumnViewerFilter.getSortedSetWithCustomComparison();
                // filterSelectionData fills the sorted set with the column's values, and its
                // boolean result is passed on to the dialog as selectData != 0.
                int selectData = (this.ste.filterSelectionData(_tc, sortedSetWithCustomComparison, existingFilters)
                    ? 1
                    : 0);
                FilterColumnDialog dialog = FilterColumnDialogFactory.getDialog(this.ste.getShell(), _tc,
                    sortedSetWithCustomComparison, viewerFilter, selectData != 0);
                if (dialog.open() == Window.OK)
                {
                    ColumnViewerFilter filter = dialog.getFilter();
                    // When the old and new filters are both null there is nothing to change;
                    // otherwise both are handed to changeViewerFilter.
                    if (viewerFilter != null || filter != null)
                    {
                        ste.changeViewerFilter(filter, viewerFilter, _column);
                    }
                }

                if (tree != null)
                {
                    ste.setFocus();
                }
            }
        }

        [ActionInformation(new object[]
        {
            (byte)64,
            "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation;",
            "type",
            new object[]
            {
                (byte)101,
                "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionType, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;",
                "Read"
            }
        })]
        internal partial class SortColumnAction : ColumnAction
        {
            // Sorting uses the stored direction and, unlike the filter actions, neither records
            // nor restores focus.
            protected internal override void trackedRun()
            {
                ste.performSortSelection(_column, _direction);
            }
        }
    }
}
