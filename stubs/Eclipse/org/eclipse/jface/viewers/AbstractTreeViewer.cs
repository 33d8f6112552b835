// Stand-in for org.eclipse.jface.viewers.AbstractTreeViewer (JFace): a structured viewer over an SWT Tree: items are made lazily (a blank child stands for children not yet made), expanded, collapsed and kept in step on refresh
using org.eclipse.swt;
using System.Collections.Generic;
using org.eclipse.swt.events;
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.viewers
{
    public abstract class AbstractTreeViewer : ColumnViewer
    {
        public const int ALL_LEVELS = -1;

        internal Tree tree;
        private readonly org.eclipse.core.runtime.ListenerList treeListeners = new org.eclipse.core.runtime.ListenerList();
        private int autoExpandLevel;

        protected AbstractTreeViewer() { }

        public override Control getControl() => tree;

        public override void setContentProvider(IContentProvider provider)
        {
            if (!(provider is ITreeContentProvider)) throw new java.lang.IllegalArgumentException("Tree viewers need an ITreeContentProvider");
            base.setContentProvider(provider);
        }

        protected internal override void hookControl(Control control)
        {
            base.hookControl(control);
            var l = new ExpandListener(this);
            control.addListener(SWT.Expand, l);
            control.addListener(SWT.Collapse, l);
        }

        private sealed class ExpandListener : java.lang.Object, Listener
        {
            private readonly AbstractTreeViewer owner;
            internal ExpandListener(AbstractTreeViewer owner) { this.owner = owner; }
            public void handleEvent(Event e)
            {
                if (e.type == SWT.Expand) owner.handleTreeExpand(new TreeEvent(e));
                else owner.handleTreeCollapse(new TreeEvent(e));
            }
        }

        // --- listeners ---

        public virtual void addTreeListener(ITreeViewerListener listener) => treeListeners.add(listener);

        protected internal virtual void fireTreeCollapsed(TreeExpansionEvent @event)
        {
            foreach (ITreeViewerListener l in treeListeners.getListeners())
                org.eclipse.core.runtime.SafeRunner.run(new Notify(() => l.treeCollapsed(@event)));
        }

        protected internal virtual void fireTreeExpanded(TreeExpansionEvent @event)
        {
            foreach (ITreeViewerListener l in treeListeners.getListeners())
                org.eclipse.core.runtime.SafeRunner.run(new Notify(() => l.treeExpanded(@event)));
        }

        protected internal virtual void handleTreeExpand(TreeEvent @event)
        {
            createChildren(@event.item);
            object data = @event.item.getData();
            if (data != null) fireTreeExpanded(new TreeExpansionEvent(this, data));
        }

        protected internal virtual void handleTreeCollapse(TreeEvent @event)
        {
            object data = @event.item.getData();
            if (data != null) fireTreeCollapsed(new TreeExpansionEvent(this, data));
        }

        // --- items ---

        protected internal virtual Item[] getChildren(Widget widget)
        {
            if (widget is TreeItem ti) return ti.getItems();
            if (widget is Tree t) return t.getItems();
            return null;
        }

        protected internal virtual Item newItem(Widget parent, int style, int index)
        {
            if (parent is TreeItem ti) return index >= 0 ? new TreeItem(ti, style, index) : new TreeItem(ti, style);
            return index >= 0 ? new TreeItem((Tree)parent, style, index) : new TreeItem((Tree)parent, style);
        }

        private static bool getExpanded(Item item) => item is TreeItem ti && ti.getExpanded();

        private static void setExpanded(Item item, bool expanded) => (item as TreeItem)?.setExpanded(expanded);

        private static Item getParentItem(Item item) => (item as TreeItem)?.getParentItem();

        /// <summary>The element a widget stands for: the viewer's root for the tree itself.</summary>
        private object elementOf(Widget widget) => widget is Item ? widget.getData() : getRoot();

        private object parentOf(Widget widget) => widget is Item item ? (object)getTreePathFromItem(item) : getRoot();

        protected internal virtual void createTreeItem(Widget parent, object element, int index)
        {
            Item item = newItem(parent, SWT.NULL, index);
            updateItem(item, element);
            updatePlus(item, element);
        }

        /// <summary>Makes the real children of the widget once (replacing the blank child that stood for them).</summary>
        protected internal virtual void createChildren(Widget widget)
        {
            Item[] items = getChildren(widget);
            if (items == null || (items.Length > 0 && items[0].getData() != null)) return;
            object element = elementOf(widget);
            if (element == null && widget is Item) return;
            foreach (Item dummy in items) dummy.dispose();
            object[] children = getSortedChildren(widget is Item ? parentOf(widget) : element);
            foreach (object child in children) createTreeItem(widget, child, -1);
        }

        protected internal virtual bool isExpandable(object elementOrTreePath)
        {
            object element = elementOrTreePath is TreePath p ? p.getLastSegment() : elementOrTreePath;
            if (getContentProvider() is ITreeContentProvider cp) return cp.hasChildren(element);
            return false;
        }

        /// <summary>Gives a collapsed item a blank child when its element has children, or takes the children away when it has none.</summary>
        protected internal virtual void updatePlus(Item item, object element)
        {
            bool hasPlus = getChildren(item).Length > 0;
            bool needsPlus = isExpandable(element);
            if (hasPlus == needsPlus) return;
            if (needsPlus) newItem(item, SWT.NULL, -1);
            else
                foreach (Item child in getChildren(item))
                {
                    disassociateAll(child);
                    child.dispose();
                }
        }

        protected internal virtual void updateItem(Widget widget, object element) => doUpdateItem(widget, element, true);

        protected internal override void doUpdateItem(Widget widget, object element, bool fullMap)
        {
            if (!(widget is Item item)) return;
            if (fullMap) associate(element, item);
            else { item.setData(element); mapElement(element, item); }
            doUpdateItem(item, element);
        }

        protected internal virtual void doUpdateItem(Item item, object element) => applyLabels(item, element, tree.getColumnCount());

        private void disassociateAll(Item item)
        {
            foreach (Item child in getChildren(item)) disassociateAll(child);
            if (item.getData() != null) disassociate(item);
        }

        protected internal virtual TreePath getTreePathFromItem(Item item)
        {
            var segments = new LinkedList<object>();
            for (Item i = item; i != null; i = getParentItem(i)) segments.AddFirst(i.getData());
            return new TreePath(new List<object>(segments).ToArray());
        }

        // --- raw children (the input's elements at the top, an element's children below) ---

        protected internal override object[] getRawChildren(object parentElementOrTreePath)
        {
            object parent = parentElementOrTreePath is TreePath p ? (p.getSegmentCount() == 0 ? getRoot() : p.getLastSegment()) : parentElementOrTreePath;
            if (parent == null) return new object[0];
            if (equals(parent, getRoot())) return base.getRawChildren(parent);
            if (getContentProvider() is ITreeContentProvider cp) return cp.getChildren(parent) ?? new object[0];
            return new object[0];
        }

            protected internal override object[] getFilteredChildren(object parentElementOrTreePath)
        {
            object[] result = getRawChildren(parentElementOrTreePath);
            foreach (ViewerFilter f in getFilters())
                result = parentElementOrTreePath is TreePath p ? f.filter(this, p, result) : f.filter(this, parentElementOrTreePath, result);
            return result;
        }

    protected internal override object[] getSortedChildren(object parentElementOrTreePath)
        {
            object[] result = getFilteredChildren(parentElementOrTreePath);
            ViewerComparator comparator = getComparator();
            if (comparator != null)
            {
                result = (object[])result.Clone();
                if (comparator is TreePathViewerSorter tps)
                    tps.sort(this, parentElementOrTreePath as TreePath ?? (equals(parentElementOrTreePath, getRoot()) ? TreePath.EMPTY : new TreePath(new[] { parentElementOrTreePath })), result);
                else comparator.sort(this, result);
            }
            return result;
        }

        protected internal virtual object getParentElement(object elementOrTreePath)
        {
            if (elementOrTreePath is TreePath p) return p.getParentPath().getLastSegment();
            return (getContentProvider() as ITreeContentProvider)?.getParent(elementOrTreePath);
        }

        // --- finding and expanding items ---

        protected internal override Widget doFindInputItem(object element) => equals(element, getRoot()) ? tree : null;

        protected internal virtual Widget[] internalFindItems(object parentElementOrTreePath)
        {
            if (parentElementOrTreePath is TreePath path)
            {
                Widget w = internalFindItem(path);
                return w == null ? new Widget[0] : new[] { w };
            }
            return findItems(parentElementOrTreePath);
        }

        private Widget internalFindItem(TreePath path)
        {
            if (path.getSegmentCount() == 0) return tree;
            Widget w = tree;
            for (int i = 0; i < path.getSegmentCount() && w != null; i++)
            {
                createChildren(w);
                w = internalFindChild(w, path.getSegment(i));
            }
            return w;
        }

        private Widget internalFindChild(Widget parent, object element)
        {
            foreach (Item item in getChildren(parent)) if (item.getData() != null && equals(item.getData(), element)) return item;
            return null;
        }

        protected internal virtual Widget internalGetWidgetToSelect(object elementOrTreePath) =>
            elementOrTreePath is TreePath path ? internalFindItem(path) : findItem(elementOrTreePath);

        /// <summary>The widget of the element, making the items of its ancestors as needed (and expanding them when asked).</summary>
        protected internal virtual Widget internalExpand(object elementOrPath, bool expand)
        {
            if (elementOrPath == null) return null;
            Widget w = internalGetWidgetToSelect(elementOrPath);
            if (w == null)
            {
                if (equals(elementOrPath, getRoot())) return tree;
                object parent = getParentElement(elementOrPath);
                if (parent != null)
                {
                    Widget pw = elementOrPath is TreePath p ? internalExpand(p.getParentPath(), false) : internalExpand(parent, false);
                    if (pw != null)
                    {
                        createChildren(pw);
                        w = internalFindChild(pw, elementOrPath is TreePath tp ? tp.getLastSegment() : elementOrPath);
                    }
                }
                else
                {
                    createChildren(tree);
                    w = internalFindChild(tree, elementOrPath is TreePath tp ? tp.getLastSegment() : elementOrPath);
                }
            }
            if (expand && w is Item it)
                for (Item item = getParentItem(it); item != null; item = getParentItem(item))
                    if (!getExpanded(item)) setExpanded(item, true);
            return w;
        }

        public virtual void expandAll() => expandToLevel(ALL_LEVELS);

        public virtual void expandToLevel(int level) => expandToLevel(getRoot(), level);

        public virtual void expandToLevel(object elementOrTreePath, int level)
        {
            Widget w = internalExpand(elementOrTreePath, true);
            if (w != null) internalExpandToLevel(w, level);
        }

        protected internal virtual void internalExpandToLevel(Widget widget, int level)
        {
            if (level != ALL_LEVELS && level <= 0) return;
            if (widget is Item item && item.getData() != null && !isExpandable(item.getData())) return;
            createChildren(widget);
            if (widget is Item i) setExpanded(i, true);
            if (level == ALL_LEVELS || level > 1)
                foreach (Item child in getChildren(widget)) internalExpandToLevel(child, level == ALL_LEVELS ? ALL_LEVELS : level - 1);
        }

        public virtual void collapseAll()
        {
            if (getRoot() != null) internalCollapseToLevel(tree, ALL_LEVELS);
        }

        public virtual void collapseToLevel(object elementOrTreePath, int level)
        {
            Widget w = internalGetWidgetToSelect(elementOrTreePath);
            if (w != null) internalCollapseToLevel(w, level);
        }

        protected internal virtual void internalCollapseToLevel(Widget widget, int level)
        {
            if (level != ALL_LEVELS && level <= 0) return;
            if (widget is Item item) setExpanded(item, false);
            if (level == ALL_LEVELS || level > 1)
                foreach (Item child in getChildren(widget))
                    if (child.getData() != null) internalCollapseToLevel(child, level == ALL_LEVELS ? ALL_LEVELS : level - 1);
        }

        public virtual bool getExpandedState(object elementOrTreePath) => internalGetWidgetToSelect(elementOrTreePath) is Item item && getExpanded(item);

        public virtual void setExpandedState(object elementOrTreePath, bool expanded)
        {
            if (internalExpand(elementOrTreePath, false) is Item item)
            {
                if (expanded) createChildren(item);
                setExpanded(item, expanded);
            }
        }

        public virtual TreePath[] getExpandedTreePaths()
        {
            var result = new List<object>();
            collectExpanded(tree, result, true);
            return result.ConvertAll(o => (TreePath)o).ToArray();
        }

        private void collectExpanded(Widget widget, List<object> result, bool paths)
        {
            foreach (Item item in getChildren(widget))
                if (getExpanded(item) && item.getData() != null)
                {
                    result.Add(paths ? (object)getTreePathFromItem(item) : item.getData());
                    collectExpanded(item, result, paths);
                }
        }

        public virtual void setExpandedTreePaths(TreePath[] treePaths)
        {
            foreach (TreePath p in treePaths) if (internalExpand(p, true) is Item item) { createChildren(item); setExpanded(item, true); }
        }

        // --- adding and removing elements ---

        public virtual void add(object parentElementOrTreePath, object childElement) => add(parentElementOrTreePath, new[] { childElement });

        public virtual void add(object parentElementOrTreePath, object[] childElements)
        {
            if (childElements.Length == 0) return;
            foreach (Widget w in internalFindItems(parentElementOrTreePath)) internalAdd(w, parentElementOrTreePath, childElements);
        }

        /// <summary>Inserts the elements that pass the filters at their sorted places; a collapsed item only gets its blank child.</summary>
        protected internal virtual void internalAdd(Widget widget, object parentElementOrTreePath, object[] childElements)
        {
            if (widget is Item ti && !getExpanded(ti))
            {
                bool needDummy = isExpandable(parentElementOrTreePath);
                bool haveDummy = false;
                foreach (Item item in getChildren(ti))
                {
                    if (item.getData() != null) { disassociateAll(item); item.dispose(); }
                    else if (needDummy && !haveDummy) haveDummy = true;
                    else item.dispose();
                }
                if (!haveDummy && needDummy) newItem(ti, SWT.NULL, -1);
                return;
            }
            object[] filtered = childElements;
            foreach (ViewerFilter f in getFilters()) filtered = f.filter(this, parentElementOrTreePath, filtered);
            ViewerComparator comparator = getComparator();
            foreach (object element in filtered)
            {
                Item[] items = getChildren(widget);
                bool exists = false;
                int index = items.Length;
                for (int i = 0; i < items.Length; i++)
                {
                    object data = items[i].getData();
                    if (data == null) continue;
                    if (equals(data, element)) { exists = true; updateItem(items[i], element); break; }
                    if (comparator != null && index == items.Length && comparator.compare(this, element, data) < 0) index = i;
                }
                if (exists) continue;
                if (items.Length > 0 && items[0].getData() == null) { items[0].dispose(); index = global::System.Math.Max(0, index - 1); }
                createTreeItem(widget, element, index >= getChildren(widget).Length ? -1 : index);
            }
        }

        public virtual void remove(object elementOrTreePath) => remove(new[] { elementOrTreePath });

        public virtual void remove(object[] elementsOrTreePaths)
        {
            foreach (object e in elementsOrTreePaths)
                foreach (Widget w in internalFindItems(e))
                    if (w is Item item) removeItem(item);
        }

        public virtual void remove(object parentElementOrTreePath, object[] elements)
        {
            foreach (Widget parent in internalFindItems(parentElementOrTreePath))
                foreach (object e in elements)
                    if (internalFindChild(parent, e) is Item item) removeItem(item);
        }

        private void removeItem(Item item)
        {
            Item parent = getParentItem(item);
            disassociateAll(item);
            item.dispose();
            if (parent != null && !parent.isDisposed() && getChildren(parent).Length == 0 && parent.getData() != null)
                updatePlus(parent, parent.getData());
        }

        // --- refresh ---

        protected internal override void inputChanged(object input, object oldInput)
        {
            preservingSelection(() =>
            {
                tree.removeAll();
                unmapAllElements();
                tree.setData(getRoot());
                createChildren(tree);
                if (autoExpandLevel != 0) internalExpandToLevel(tree, autoExpandLevel);
            });
        }

        protected internal override void internalRefresh(object element) => internalRefresh(element, true);

        protected internal override void internalRefresh(object element, bool updateLabels)
        {
            if (element == null || equals(element, getRoot()))
            {
                internalRefreshStruct(tree, getRoot(), updateLabels);
                return;
            }
            foreach (Widget w in internalFindItems(element)) internalRefreshStruct(w, element, updateLabels);
        }

        private void internalRefreshStruct(Widget widget, object element, bool updateLabels)
        {
            if (widget.isDisposed()) return;
            if (widget is Item item && updateLabels) doUpdateItem(item, element);
            updateChildren(widget, element, updateLabels);
            foreach (Item child in getChildren(widget))
            {
                object data = child.getData();
                if (data != null && !child.isDisposed()) internalRefreshStruct(child, data, updateLabels);
            }
        }

        /// <summary>Brings the widget's items in line with the element's (sorted, filtered) children, reusing items in place.</summary>
        private void updateChildren(Widget widget, object parent, bool updateLabels)
        {
            if (widget is Item ti && !getExpanded(ti))
            {
                internalAdd(ti, parent, new object[0]);
                return;
            }
            Item[] items = getChildren(widget);
            if (items.Length > 0 && items[0].getData() == null && widget is Item) return;
            var expanded = new HashSet<object>();
            foreach (Item item in items) if (item.getData() != null && getExpanded(item)) expanded.Add(item.getData());
            object[] children = getSortedChildren(widget is Item it ? (object)getTreePathFromItem(it) : parent);
            int min = global::System.Math.Min(items.Length, children.Length);
            for (int i = 0; i < min; i++)
            {
                Item item = items[i];
                object old = item.getData();
                if (old != null && equals(old, children[i]))
                {
                    if (old != children[i]) associate(children[i], item);
                    continue;
                }
                foreach (Item sub in getChildren(item)) { disassociateAll(sub); sub.dispose(); }
                if (old != null) disassociate(item);
                setExpanded(item, false);
                updateItem(item, children[i]);
                updatePlus(item, children[i]);
                if (expanded.Contains(children[i])) { createChildren(item); setExpanded(item, true); }
            }
            for (int i = min; i < items.Length; i++) { disassociateAll(items[i]); items[i].dispose(); }
            for (int i = min; i < children.Length; i++)
            {
                createTreeItem(widget, children[i], -1);
                if (expanded.Contains(children[i]) && internalFindChild(widget, children[i]) is Item made) { createChildren(made); setExpanded(made, true); }
            }
        }

        // --- selection ---

        public override ISelection getSelection()
        {
            if (tree == null || tree.isDisposed()) return TreeSelection.EMPTY;
            var paths = new List<TreePath>();
            foreach (TreeItem item in tree.getSelection()) if (item.getData() != null) paths.Add(getTreePathFromItem(item));
            return new TreeSelection(paths.ToArray());
        }

        protected internal override java.util.List getSelectionFromWidget()
        {
            var list = new java.util.ArrayList();
            foreach (TreeItem item in tree.getSelection()) if (item.getData() != null) list.add(item.getData());
            return list;
        }

        protected internal override void setSelectionToWidget(ISelection selection, bool reveal)
        {
            if (selection is ITreeSelection ts)
            {
                var list = new java.util.ArrayList();
                foreach (TreePath p in ts.getPaths()) list.add(p);
                setSelectionToWidget(list, reveal);
            }
            else base.setSelectionToWidget(selection, reveal);
        }

        protected internal override void setSelectionToWidget(java.util.List v, bool reveal)
        {
            if (v == null) { tree.deselectAll(); return; }
            var items = new List<TreeItem>();
            for (int i = 0; i < v.size(); i++)
                if (internalExpand(v.get(i), true) is TreeItem item) items.Add(item);
            tree.setSelection(items.ToArray());
            if (reveal && items.Count > 0) tree.showItem(items[0]);
        }
    }
}
