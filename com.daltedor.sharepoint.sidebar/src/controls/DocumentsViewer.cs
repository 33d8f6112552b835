/*
 * Shows the sidebar's documents and folders in a JFace tree and adds lookup, navigation,
 * highlighting and counting on top of it. The SidebarTableContentProvider passed to
 * setContentProvider serves key lookups, parent and path queries and item counts, so it must be
 * set before those methods are used. Adding or removing items and creating child widgets each
 * notify the registered TreeContentChange listeners. Elements in a marked set get a yellow
 * background, both when markItems runs and when their tree items are created later. Next and
 * previous navigation walks siblings in sorted order and steps into groups to reach ViewItems.
 */
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.patterns;
using com.daltedor.common.ui.widgets;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.model.content;
using com.daltedor.sharepoint.view;
using java.util.logging;
using org.eclipse.jface.viewers;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.@internal.win32;
using org.eclipse.swt.widgets;
using static com.daltedor.common.collections.JColl;

namespace com.daltedor.sharepoint.sidebar.controls {
    /// <summary>
    /// Extends the JFace TreeViewer. Several overrides wrap base behaviour with disposal checks or
    /// with extra expand, collapse and content-change events.
    /// </summary>
    public class DocumentsViewer : TreeViewer, com.daltedor.common.jface.viewers.@internal.IViewerEx {
        /// <summary>
        /// Created once in the static constructor with the class name and the lazily built caller
        /// id.
        /// </summary>
        private static readonly Logger Log;

        private static ikvm.@internal.CallerID _callerId;

        /// <summary>
        /// Null until setContentProvider runs; every delegating getter dereferences it.
        /// </summary>
        private SidebarTableContentProvider _itemsContainer;

        /// <summary>
        /// Elements to paint yellow: each updated item plus all of its ancestors, filled by
        /// setMarkedElements and read by markItems and createTreeItem.
        /// </summary>
        private java.util.HashSet _markedElements;

        /// <summary>
        /// Null when no filters are active, in which case getFilteredItemsCount falls back to the
        /// unfiltered item count.
        /// </summary>
        private java.lang.Integer _filteredItemsCount;

        /// <summary>
        /// Receives the BaseViewItems that were just added or whose widgets were just created, and
        /// null after a removal.
        /// </summary>
        public interface TreeContentChange {
            void onContentChange(BaseViewItem[] bviarr);
        }

        public virtual BaseViewItem getItemByKey(object key) {
            return _itemsContainer.getItemByKey(key);
        }

        /// <summary>
        /// Its publisher, cast to TreeContentChange, is how add, remove and createChildren raise
        /// events to listeners registered through addListener.
        /// </summary>
        private ListenerContainer _treeChangeListeners;

        internal sealed class ViewItemTransformer : Transformer {
            public BaseViewItem transform(object val) {
                // Tree widget items are unwrapped to their data first; anything that is then not a
                // BaseViewItem becomes null, and toBaseViewItems drops those nulls.
                val = !(val is Item) ? val : ((Item)val).getData();
                return !(val is BaseViewItem) ? null : (BaseViewItem)val;
            }

            object Transformer.transform(object obj) {
                return transform(obj);
            }
        }

        /// <summary>
        /// Accepts a mix of widget items and elements. For example, [a TreeItem holding item A, a
        /// plain string, item B] gives [A, B].
        /// </summary>
        public virtual BaseViewItem[] toBaseViewItems(object[] itemsOrElems) {
            return (BaseViewItem[])(object)(object[])removeNulls(collect(itemsOrElems, (Transformer)new ViewItemTransformer())).toArray((object[])new BaseViewItem[0]);
        }

        /// <summary>
        /// Flattens groups by recursing into each GroupByViewItem, so only ViewItems are returned.
        /// Filters listed in excludedFilters are skipped. On any exception the message is logged as
        /// SEVERE and null is returned, so callers must handle null.
        /// </summary>
        public virtual java.util.Collection getFilteredItems(object parent, ViewerFilter[] excludedFilters) {
            try {
                java.util.ArrayList items = new java.util.ArrayList();
                object[] children = getFilteredChildren(parent, excludedFilters);
                for (int i = 0; i < children.Length; i++) {
                    object child = children[i];
                    if (child is ViewItem) {
                        ((java.util.List)items).add((object)(ViewItem)child);
                    } else if (child is GroupByViewItem) {
                        ((java.util.List)items).addAll(getFilteredItems(child, excludedFilters));
                    }
                }
                return items;
            } catch (System.Exception ex) {
                Log.log(Level.SEVERE, new java.lang.StringBuilder("Exception in DocumentViewer.getFilteredItems: ").append(java.lang.Throwable.instancehelper_getLocalizedMessage(ex)).toString());
                return null;
            }
        }

        /// <summary>
        /// Selects without letting the base reveal anything, then shows the selected items from
        /// last to first, so the first selected item is shown last and ends up in view. Failures
        /// are logged as warnings and not rethrown.
        /// </summary>
        public override void setSelection(ISelection selection, bool reveal) {
            try {
                base.setSelection(selection, false);
                if (reveal && !getTree().isDisposed()) {
                    TreeItem[] selected = getTree().getSelection();
                    for (int i = selected.Length - 1; i >= 0; i--) {
                        getTree().showItem(selected[i]);
                    }
                }
            } catch (System.Exception) {
                Log.warning(new java.lang.StringBuilder("Failed selection of ").append((object)selection).toString());
            }
        }

        /// <summary>
        /// Changes only the widget selection, with reveal on, and skips the selection-changed
        /// notification that setSelection performs. Does nothing once the tree is disposed.
        /// </summary>
        public virtual void setSelectionOnlyInUI(java.util.List lstPaths) {
            Tree a = getTree();
            if (JUIUtil.notDisposed((Widget)a)) base.setSelectionToWidget(lstPaths, true);
            return;
        }

        /// <summary>
        /// Runs the viewer's selection update for a selection the caller already has, so selection
        /// listeners are notified.
        /// </summary>
        public virtual void fireSelectionChangedFromTreeSelection(ITreeSelection sel) {
            updateSelection((ISelection)sel);
        }

        public override void setContentProvider(IContentProvider provider) {
            base.setContentProvider(provider);
            // The cast throws if the provider is not a SidebarTableContentProvider, after the base
            // has already taken it.
            _itemsContainer = (SidebarTableContentProvider)(object)provider;
        }

        /// <summary>
        /// Calls the single-element overload for each entry, so each one also fires a tree-expanded
        /// event.
        /// </summary>
        public virtual void expandToLevel(object[] elementOrTreePaths, int level) {
            object[] a;
            int b = (a = elementOrTreePaths).Length;
            for (int c = 0; c < b; c++) {
                object d = a[c];
                expandToLevel(d, level);
            }
        }

        public virtual void collapseToLevel(object[] elementOrTreePaths, int level) {
            object[] a;
            int b = (a = elementOrTreePaths).Length;
            for (int c = 0; c < b; c++) {
                object d = a[c];
                collapseToLevel(d, level);
            }
        }

        /// <summary>
        /// Counts the visible ViewItems directly under parent, using each group's visible size.
        /// Example: with a filter active and children [ViewItem, group with 3 visible, ViewItem],
        /// the count is 1 + 3 + 1 = 5. It has to be called again whenever the filters or the
        /// content change.
        /// </summary>
        public virtual void setFilteredItemsCount(object parent) {
            if (isNullOrEmpty((object[])getFilters())) {
                _filteredItemsCount = null;
                return;
            }
            int a = 0;
            object[] b;
            int c = (b = (object[])this.getFilteredChildren(parent)).Length;
            for (int d = 0; d < c; d++) {
                object e = b[d];
                if (e is ViewItem) {
                    a++;
                } else {
                    if (e is GroupByViewItem) {
                        a += ((GroupByViewItem)e).getVisibleSize();
                    }
                }
            }
            _filteredItemsCount = java.lang.Integer.valueOf(a);
        }

        /// <summary>
        /// Returns the first column whose header text, or else whose TableVisibleColumn name,
        /// equals columnName. Returns -1 for a null name, a disposed tree or no match. Column data
        /// that is not a TableVisibleColumn makes the cast throw.
        /// </summary>
        public virtual int getTreeColumnIndex(string columnName) {
            if (columnName == null) {
                return -1;
            }
            Tree a = getTree();
            if (JUIUtil.notDisposed((Widget)a)) {
                TreeColumn[] b = a.getColumns();
                for (int c = 0; c < b.Length; c++) {
                    if (((Item)b[c]).getText() != null && java.lang.String.instancehelper_equals(((Item)b[c]).getText(), (object)columnName)) {
                        return c;
                    }
                    if (((Widget)b[c]).getData() != null && java.lang.String.instancehelper_equals(((TableVisibleColumn)(object)((Widget)b[c]).getData()).getName(true), (object)columnName)) {
                        return c;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// true paints every marked element yellow and false resets the background to null. Marked
        /// elements with no findable tree item are skipped. findControlItem may create the children
        /// of ancestors on the way.
        /// </summary>
        public virtual void markItems(bool mark) {
            bool a = mark;
            Color b = !a ? null : FabricColors.YellowHighlight.getColor();
            java.util.Iterator c = _markedElements.iterator();
            while (c.hasNext()) {
                BaseViewItem d = (BaseViewItem)(object)c.next();
                TreeItem e = findControlItem(d);
                if (e == null) {
                    continue;
                }
                e.setBackground(b);
            }
            return;
        }

        /// <summary>
        /// Replaces the marked set with each item found for updateIds plus its whole parent chain.
        /// Example: a document inside top-level folder F adds the document and F. Ids that match
        /// nothing add nothing. Nothing is repainted until markItems is called.
        /// </summary>
        public virtual void setMarkedElements(ViewItemsList elems, string[] updateIds) {
            _markedElements.clear();
            string[] a;
            int b = (a = updateIds).Length;
            for (int c = 0; c < b; c++) {
                string d = a[c];
                for (BaseViewItem e = elems.getViewItemById(d); e != null; e = (BaseViewItem)(object)getParentElement((object)e)) {
                    _markedElements.add(e);
                }
            }
        }

        /// <summary>
        /// Runs through JUIUtil.singleRedraw with CollapseAllRedraw, which collapses and then
        /// raises a collapse event for the whole control.
        /// </summary>
        public override void collapseAll() {
            JUIUtil.singleRedraw(getControl(), new CollapseAllRedraw(this));
        }

        /// <summary>
        /// Runs through JUIUtil.singleRedraw with ExpandAllRedraw, which expands and then raises an
        /// expand event for the whole control.
        /// </summary>
        public override void expandAll() {
            JUIUtil.singleRedraw(getControl(), new ExpandAllRedraw(this));
        }

        /// <summary>
        /// Tree items are created lazily, so an element may have no widget yet. In that case this
        /// finds its parent's item recursively, creates that item's children and searches again.
        /// Returns null when no ancestor has an item.
        /// </summary>
        public virtual TreeItem findControlItem(object element) {
            if (element == null) {
                return null;
            }
            TreeItem a = (TreeItem)(object)base.findItem(element);
            if (a != null) {
                return a;
            }
            object b;
            TreeItem c = findControlItem((object)((ITreeContentProvider)_itemsContainer).getParent(element));
            if (c != null) {
                createChildren((Widget)c);
                b = (object)base.findItem(element);
            } else {
                b = (object)a;
            }
            return (TreeItem)b;
        }

        /// <summary>
        /// Changes the item's state through a native TVM_SETITEM message on the tree handle rather
        /// than through the viewer. Throws IllegalArgumentException for a null or disposed item.
        /// </summary>
        public virtual void deselect(TreeItem item) {
            if (item == null) {
                throw new java.lang.IllegalArgumentException("item cannot be null");
            }
            if (item.isDisposed()) {
                throw new java.lang.IllegalArgumentException("item cannot be disposed");
            }
            TVITEM a = new TVITEM();
            a.mask = 24;
            a.stateMask = 2;
            a.hItem = item.handle;
            OS.SendMessage(getTree().handle, OS.TVM_SETITEM, 0L, a);
        }

        public virtual int getItemsCount() {
            return _itemsContainer.getItemsCount();
        }

        /// <summary>
        /// After the base expansion, fires tree-expanded with the first widget found for the
        /// element as the event's element. Nothing is fired if there is no widget.
        /// </summary>
        public override void expandToLevel(object elementOrTreePath, int level) {
            base.expandToLevel(elementOrTreePath, level);
            Widget a = (Widget)(object)JColl.firstOrDefault((object[])base.internalFindItems(elementOrTreePath));
            if (a != null) {
                this.fireTreeExpanded(new TreeExpansionEvent((AbstractTreeViewer)this, (object)a));
            }
            return;
        }

        /// <summary>
        /// After the base collapse, fires tree-collapsed with the first widget found as the event's
        /// element. Nothing is fired if there is no widget.
        /// </summary>
        public override void collapseToLevel(object elementOrTreePath, int level) {
            base.collapseToLevel(elementOrTreePath, level);
            Widget a = (Widget)(object)JColl.firstOrDefault((object[])base.internalFindItems(elementOrTreePath));
            if (a != null) {
                this.fireTreeCollapsed(new TreeExpansionEvent((AbstractTreeViewer)this, (object)a));
            }
        }

        /// <summary>
        /// Gives the nested redraw classes access to the base expandAll, because calling expandAll
        /// would recurse into the override.
        /// </summary>
        private void baseExpandAll() {
            base.expandAll();
        }

        /// <summary>
        /// Gives CollapseAllRedraw access to the base collapseAll, bypassing the override.
        /// </summary>
        private void baseCollapseAll() {
            base.collapseAll();
        }

        /// <summary>
        /// Runs inside the single-redraw callback. After the base expansion it calls
        /// handleTreeExpand with an event whose widget and item are both the control itself.
        /// </summary>
        internal sealed class ExpandAllRedraw : IOnSingleRedraw {
            private readonly DocumentsViewer _viewer;

            internal ExpandAllRedraw(DocumentsViewer viewer) {
                _viewer = viewer;
            }

            public void onSetRedraw(Control ctrl) {
                _viewer.baseExpandAll();
                Event e = new Event();
                e.widget = ctrl;
                e.item = ctrl;
                _viewer.handleTreeExpand(new TreeEvent(e));
            }
        }

        /// <summary>
        /// Mirrors ExpandAllRedraw for collapsing, calling handleTreeCollapse after the base
        /// collapse.
        /// </summary>
        internal sealed class CollapseAllRedraw : IOnSingleRedraw {
            private readonly DocumentsViewer _viewer;

            internal CollapseAllRedraw(DocumentsViewer viewer) {
                _viewer = viewer;
            }

            public void onSetRedraw(Control ctrl) {
                _viewer.baseCollapseAll();
                Event e = new Event();
                e.widget = ctrl;
                e.item = ctrl;
                _viewer.handleTreeCollapse(new TreeEvent(e));
            }
        }

        /// <summary>
        /// Built lazily on first use, which is from the static constructor.
        /// </summary>
        private static ikvm.@internal.CallerID getCallerId() {
            if (_callerId == null) _callerId = new LoggerCallerId();
            return _callerId;
        }

        /// <summary>
        /// Returns the next sibling of item, or else the next sibling of the nearest ancestor that
        /// has one. Example: for the last child of P, where P is the second of 3 top-level items,
        /// it returns the third top-level item.
        /// </summary>
        private TreeItem findNextItem(TreeItem item) {
            Tree a = item.getParent();
            TreeItem b = item.getParentItem();
            int c, d;
            if (b == null) {
                c = a.indexOf(item) + 1;
                d = a.getItemCount();
            } else {
                c = b.indexOf(item) + 1;
                d = b.getItemCount();
            }
            if (c == d) {
                // The last top-level item has nothing after it, so the walk ends with null.
                return item.getParentItem() == null ? null : findNextItem(item.getParentItem());
            }
            if (b == null) {
                return a.getItem(c);
            }
            return b.getItem(c);
        }

        /// <summary>
        /// direction is 1 or -1. The code locates cur among its siblings, sorted the same way the
        /// viewer sorts them, and steps by direction. Example: cur at index 2 of 5 with direction 1
        /// gives index 3. If the index falls out of range, or descending from the sibling finds
        /// nothing, the loop retries with the parent as cur. Reaching a BrowseUpItem returns null.
        /// </summary>
        private ViewItem getItem(object cur, int direction) {
            object parent;
            for (; cur != null; cur = parent) {
                parent = ((ITreeContentProvider)_itemsContainer).getParent(cur);
                TreePath parentPath = parent == null ? null : _itemsContainer.getPath((BaseViewItem)parent);
                SiblingComparator comparator = new SiblingComparator(this, parentPath);
                object[] siblings;
                if (parent != null) {
                    siblings = this.getSortedChildren(parent);
                } else {
                    // Top-level siblings are not read through getSortedChildren, so they are
                    // sorted here with a comparator built with a null parent path.
                    java.util.List topLevel = collect((java.lang.Iterable)_itemsContainer.getTopLevelChildren());
                    java.util.Collections.sort(topLevel, (java.util.Comparator)comparator);
                    siblings = topLevel.toArray();
                }
                // binarySearch needs siblings in comparator order, which is why both branches
                // above produce sorted arrays.
                int index = direction + java.util.Arrays.binarySearch(siblings, cur, (java.util.Comparator)comparator);
                if (isInRange(siblings, index)) {
                    object next = siblings[index];
                    while (next != null) {
                        if (next is ViewItem) {
                            return (ViewItem)next;
                        }
                        if (next is BrowseUpItem) {
                            return null;
                        }
                        object[] children = this.getSortedChildren(next);
                        // Descends through non-ViewItem nodes, such as groups, until a ViewItem is
                        // reached. With direction -1 on 3 children, 3 - 1 = 2, so the last
                        // child is taken; direction 1 takes the first child. An empty node yields null.
                        next = children.Length == 0 ? null : children[direction > 0 ? 0 : children.Length - 1];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Applies every viewer filter except the excluded ones to the raw children, in the order
        /// getFilters returns them. A null excludedFilters excludes nothing.
        /// </summary>
        protected internal virtual object[] getFilteredChildren(object parentElementOrTreePath, ViewerFilter[] excludedFilters) {
            object[] a = getRawChildren(parentElementOrTreePath);
            java.util.ArrayList b = new java.util.ArrayList((java.util.Collection)java.util.Arrays.asList((object[])this.getFilters()));
            java.util.List c = java.util.Arrays.asList((object[])(excludedFilters != null ? excludedFilters : new ViewerFilter[0]));
            ((java.util.List)b).removeAll((java.util.Collection)c);
            java.util.Iterator d = ((java.util.List)b).iterator();
            while (d.hasNext()) {
                ViewerFilter e = (ViewerFilter)(object)d.next();
                a = e.filter((Viewer)this, parentElementOrTreePath, a);
            }
            return a;
        }

        static DocumentsViewer() {
            Log = Logger.getLogger(ikvm.@internal.ClassLiteral<DocumentsViewer>.Value.getName(), getCallerId());
        }

        public DocumentsViewer(Tree tree)
            : base(tree) {
            _markedElements = new java.util.HashSet();
            // The listener container is typed to TreeContentChange, which is what lets its
            // publisher be cast to that interface.
            _treeChangeListeners = new ListenerContainer(ikvm.@internal.ClassLiteral<DocumentsViewer.TreeContentChange>.Value);
        }

        /// <summary>
        /// Listeners receive the added children after conversion to BaseViewItems.
        /// </summary>
        public override void add(object parentElementOrTreePath, object[] childElements) {
            base.add(parentElementOrTreePath, childElements);
            ((TreeContentChange)_treeChangeListeners.getPublisher()).onContentChange(toBaseViewItems(childElements));
        }

        /// <summary>
        /// Listeners receive null, not the removed elements.
        /// </summary>
        public override void remove(object parent, object[] elements) {
            base.remove(parent, elements);
            ((TreeContentChange)_treeChangeListeners.getPublisher()).onContentChange(null);
        }

        /// <summary>
        /// Looks only at widgets that already exist, so an element without a tree item reports
        /// false.
        /// </summary>
        public virtual bool hasChildren(object element) {
            Widget a = base.findItem(element);
            if (a != null && hasElements((object[])getChildren(a))) return true;

            return false;
        }

        public virtual java.util.Collection getTopLevelChildren() {
            return _itemsContainer.getTopLevelChildren();
        }

        public virtual int getFilteredItemsCount() {
            return _filteredItemsCount == null ? getItemsCount() : _filteredItemsCount.intValue();
        }

        /// <summary>
        /// Uses the provider's own total when it implements IViewItemsContainer, and the plain item
        /// count otherwise. getFolderItemCount below follows the same rule.
        /// </summary>
        public virtual int getTotalResultsCount() {
            return !((object)_itemsContainer is SidebarTableContentProvider.IViewItemsContainer) ? getItemsCount() : ((SidebarTableContentProvider.IViewItemsContainer)(object)_itemsContainer).getTotalResultsCount();
        }

        public virtual int getFolderItemCount() {
            return !((object)_itemsContainer is SidebarTableContentProvider.IViewItemsContainer) ? getItemsCount() : ((SidebarTableContentProvider.IViewItemsContainer)(object)_itemsContainer).getFolderItemCount();
        }

        /// <summary>
        /// Skipped when the parent or the tree is null or disposed. Marked elements are painted as
        /// their items are created, so the highlight survives later expansion.
        /// </summary>
        protected internal override void createTreeItem(Widget parent, object element, int index) {
            if (JUIUtil.isDisposedOrNull(parent) || JUIUtil.isDisposedOrNull((Widget)getTree())) {
                return;
            }
            base.createTreeItem(parent, element, index);
            if (_markedElements.contains(element)) {
                TreeItem a = findControlItem(element);
                if (a != null) {
                    a.setBackground(FabricColors.YellowHighlight.getColor());
                }
            }
        }

        protected internal override void createChildren(Widget widget) {
            Item[] a = getChildren(widget);
            // JFace's createChildren treats a first child with null data as a placeholder and
            // rebuilds the children. Clearing an error entry's data here makes the base fetch them
            // again.
            if (hasElements((object[])a) && ((Widget)a[0]).getData() is SidebarTreeContentProvider.ErrorEntryViewItem) {
                ((Widget)a[0]).setData((object)null);
            }
            base.createChildren(widget);
            ((TreeContentChange)_treeChangeListeners.getPublisher()).onContentChange(toBaseViewItems(getChildren(widget)));
        }

        /// <summary>
        /// Skips disposed trees and items. Exceptions are logged as SEVERE with an empty message
        /// and not rethrown.
        /// </summary>
        protected internal override void doUpdateItem(Item item, object element) {
            try {
                if (JUIUtil.notDisposed((Widget)getTree()) && JUIUtil.notDisposed((Widget)item)) {
                    base.doUpdateItem(item, element);
                }
            } catch (System.Exception ex) {
                Log.log(Level.SEVERE, "", ex);
            }
        }

        public virtual TreePath getPath(BaseViewItem item) {
            return _itemsContainer.getPath(item);
        }

        /// <summary>
        /// Expands through the base only, so unlike expandToLevel it fires no extra tree-expanded
        /// event.
        /// </summary>
        public virtual void rawExpandToLevel(object elementOrTreePath, int level) {
            base.expandToLevel(elementOrTreePath, level);
            return;
        }

        /// <summary>
        /// If any selected path is collapsed, every path is expanded one level; otherwise all are
        /// collapsed. Example: one expanded and one collapsed path leads to both being expanded. An
        /// empty selection collapses nothing.
        /// </summary>
        public virtual void toggleExpandCollapseSelection(ITreeSelection sel) {
            int a = 0;
            TreePath[] b;
            int c = (b = sel.getPaths()).Length;
            for (int d = 0; d < c; d++) {
                TreePath e = b[d];
                if (!this.getExpandedState((object)e)) {
                    a = 1;
                    break;
                }
            }
            if (a != 0) {
                expandToLevel((object[])sel.getPaths(), 1);
            } else {
                collapseToLevel((object[])sel.getPaths(), 1);
            }
            return;
        }

        /// <summary>
        /// Sends a native hit test at pt in control coordinates. It returns true only when an item
        /// is hit and the flag bit tested here is set in the result.
        /// </summary>
        public virtual bool hitTestItemButton(Point pt) {
            TVHITTESTINFO a = new TVHITTESTINFO();
            a.x = pt.x;
            a.y = pt.y;
            OS.SendMessage(getControl().handle, OS.TVM_HITTEST, 0L, a);
            if (a.hItem != 0L && (a.flags & 16) != 0) return true;
            return false;
        }

        /// <summary>
        /// Example: visible column 0 maps to tree column 1 when hrrView is false, and stays 0 when
        /// it is true.
        /// </summary>
        public static int getTreeColumnIndexFromVisibleColumnIndex(int visibleColumnIndex, bool hrrView) {
            bool a = hrrView;
            return !a ? visibleColumnIndex + 1 : visibleColumnIndex;
        }

        /// <summary>
        /// Follows the visual order: the first child if the item is expanded and has children,
        /// otherwise the next sibling, otherwise the next item after an ancestor through
        /// findNextItem.
        /// </summary>
        public virtual TreeItem getItemBelow(TreeItem item, bool sameLevel) {
            if (item.getExpanded() && item.getItemCount() > 0) {
                return item.getItem(0);
            }
            Tree b;
            int c;
            if (item.getParentItem() == null) {
                b = item.getParent();
                c = b.indexOf(item) + 1;
                return c >= b.getItemCount() ? null : b.getItem(c);
            }
            TreeItem d = item.getParentItem();
            int e = d.indexOf(item) + 1;
            if (e == d.getItemCount()) {
                return findNextItem(d);
            }
            return d.getItem(e);
        }

        public virtual ViewItem getNextItem(ViewItem item) {
            return getItem(item, 1);
        }

        public virtual ViewItem getPreviousItem(ViewItem item) {
            return getItem(item, -1);
        }

        public virtual java.util.Collection getFilteredItems(object parent) {
            return getFilteredItems(parent, (ViewerFilter[])null);
        }

        public virtual void addListener(DocumentsViewer.TreeContentChange listener) {
            _treeChangeListeners.addListener((object)listener);
        }

        /// <summary>
        /// Delegates to the viewer's sorter with the fixed parent path. Any sorter that is not a
        /// TreePathViewerSorter makes compare throw.
        /// </summary>
        internal sealed class SiblingComparator : java.util.Comparator {
            private readonly DocumentsViewer _viewer;

            private readonly TreePath _parentPath;

            internal SiblingComparator(DocumentsViewer viewer, TreePath parentPath) {
                _viewer = viewer;
                _parentPath = parentPath;
            }

            public int compare(object e1, object e2) {
                return ((TreePathViewerSorter)(object)_viewer.getSorter()).compare((Viewer)_viewer, _parentPath, e1, e2);
            }

            /// <summary>
            /// This and the following members forward to java.util.Comparator's default
            /// implementations with this comparator.
            /// </summary>
            public java.util.Comparator thenComparing(java.util.Comparator a) => java.util.Comparator.__n992a14a2cb15bee3f22bad92((java.util.Comparator)this, a);

            public java.util.Comparator reversed() => java.util.Comparator.__n0fc25931f46fc65a052dbe47((java.util.Comparator)this);

            public java.util.Comparator thenComparing(java.util.function.Function a, java.util.Comparator b) => java.util.Comparator.__n992a14a2cb15bee3f22bad92((java.util.Comparator)this, a, b);

            public java.util.Comparator thenComparing(java.util.function.Function a) => java.util.Comparator.__n992a14a2cb15bee3f22bad92((java.util.Comparator)this, a);

            public java.util.Comparator thenComparingInt(java.util.function.ToIntFunction a) => java.util.Comparator.__nb04b953c84fde04b7646fdaf((java.util.Comparator)this, a);

            public java.util.Comparator thenComparingLong(java.util.function.ToLongFunction a) => java.util.Comparator.__na9863834c1fecd6e3862a9ac((java.util.Comparator)this, a);

            public java.util.Comparator thenComparingDouble(java.util.function.ToDoubleFunction a) => java.util.Comparator.__nf585929e0bbd59de4c59f838((java.util.Comparator)this, a);

            bool java.util.Comparator.equals(object a) => java.lang.Object.instancehelper_equals((object)this, a);
        }

        /// <summary>
        /// Empty caller id handed to the logger at class initialisation.
        /// </summary>
        private sealed class LoggerCallerId : ikvm.@internal.CallerID {
            internal LoggerCallerId() {
            }
        }
    }
}
