// Stand-in for org.eclipse.swt.widgets.Tree (hierarchy of TreeItems under TreeColumns, with selection state).
using System.Collections.Generic;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public class Tree : Composite
    {
        internal readonly List<TreeItem> items = new List<TreeItem>();
        internal readonly List<TreeColumn> columns = new List<TreeColumn>();
        private readonly List<TreeItem> selection = new List<TreeItem>();
        private bool headerVisible, linesVisible;
        private TreeItem topItem;
        private TreeColumn sortColumn;
        private int sortDirection;
        private int[] columnOrder;

        public Tree(Composite parent, int style) : base(parent, checkBits(style | SWT.H_SCROLL | SWT.V_SCROLL, SWT.SINGLE, SWT.MULTI, 0, 0, 0, 0)) { }

        internal static void insert(List<TreeItem> list, TreeItem item, int index)
        {
            if (index == -1) list.Add(item);
            else
            {
                if (index < 0 || index > list.Count) SWT.error(SWT.ERROR_INVALID_RANGE);
                list.Insert(index, item);
            }
        }

        internal void itemDisposed(TreeItem item)
        {
            selection.Remove(item);
            if (topItem == item) topItem = null;
        }

        /// <summary>Items as they show top to bottom: roots and the children of expanded items.</summary>
        internal List<TreeItem> visibleItems()
        {
            var r = new List<TreeItem>();
            void walk(List<TreeItem> l)
            {
                foreach (var i in l)
                {
                    r.Add(i);
                    if (i.expanded) walk(i.items);
                }
            }
            walk(items);
            return r;
        }

        public virtual TreeItem getItem(int index)
        {
            checkWidget();
            if (index < 0 || index >= items.Count) SWT.error(SWT.ERROR_INVALID_RANGE);
            return items[index];
        }

        public virtual TreeItem getItem(Point point)
        {
            checkWidget();
            if (point == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            var visible = visibleItems();
            int top = topItem != null ? System.Math.Max(0, visible.IndexOf(topItem)) : 0;
            if (point.y < getHeaderHeight()) return null;
            int row = (point.y - getHeaderHeight()) / getItemHeight() + top;
            return row >= 0 && row < visible.Count ? visible[row] : null;
        }

        public virtual int getItemCount() { checkWidget(); return items.Count; }
        public virtual TreeItem[] getItems() { checkWidget(); return items.ToArray(); }

        public virtual int indexOf(TreeItem item)
        {
            checkWidget();
            if (item == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            return items.IndexOf(item);
        }

        public virtual int getItemHeight() { checkWidget(); return new FontMetrics(getFont()).getHeight() + 4; }

        public virtual void removeAll()
        {
            checkWidget();
            foreach (var i in items.ToArray()) i.dispose();
            items.Clear();
            selection.Clear();
        }

        // ---- columns ----
        internal void addColumn(TreeColumn column, int index)
        {
            if (index == -1) index = columns.Count;
            if (index < 0 || index > columns.Count) SWT.error(SWT.ERROR_INVALID_RANGE);
            columns.Insert(index, column);
            columnOrder = null;
            if (columns.Count > 1)
                foreach (var i in allItems()) i.cells.insertColumn(index);
        }

        internal void removeColumn(TreeColumn column)
        {
            int index = columns.IndexOf(column);
            if (index < 0) return;
            columns.RemoveAt(index);
            columnOrder = null;
            foreach (var i in allItems()) i.cells.removeColumn(index);
            if (sortColumn == column) sortColumn = null;
        }

        private List<TreeItem> allItems()
        {
            var r = new List<TreeItem>();
            void walk(List<TreeItem> l) { foreach (var i in l) { r.Add(i); walk(i.items); } }
            walk(items);
            return r;
        }

        public virtual TreeColumn getColumn(int index)
        {
            checkWidget();
            if (index < 0 || index >= columns.Count) SWT.error(SWT.ERROR_INVALID_RANGE);
            return columns[index];
        }

        public virtual int getColumnCount() { checkWidget(); return columns.Count; }
        public virtual TreeColumn[] getColumns() { checkWidget(); return columns.ToArray(); }
        public virtual int indexOf(TreeColumn column) { checkWidget(); return columns.IndexOf(column); }

        public virtual int[] getColumnOrder()
        {
            checkWidget();
            if (columnOrder != null && columnOrder.Length == columns.Count) return (int[])columnOrder.Clone();
            var r = new int[columns.Count];
            for (int i = 0; i < r.Length; i++) r[i] = i;
            return r;
        }

        public virtual TreeColumn getSortColumn() { checkWidget(); return sortColumn; }
        public virtual void setSortColumn(TreeColumn column) { checkWidget(); sortColumn = column; }
        public virtual void setSortDirection(int direction)
        {
            checkWidget();
            if (direction == SWT.UP || direction == SWT.DOWN || direction == SWT.NONE) sortDirection = direction;
        }

        public virtual void setHeaderVisible(bool show) { checkWidget(); headerVisible = show; }
        public virtual int getHeaderHeight() { checkWidget(); return headerVisible ? new FontMetrics(getFont()).getHeight() + 8 : 0; }
        public virtual void setLinesVisible(bool show) { checkWidget(); linesVisible = show; }

        // ---- selection ----
        public virtual TreeItem[] getSelection() { checkWidget(); return selection.ToArray(); }
        public virtual int getSelectionCount() { checkWidget(); return selection.Count; }

        public virtual void select(TreeItem item)
        {
            checkWidget();
            if (item == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            if ((style & SWT.SINGLE) != 0) selection.Clear();
            if (!selection.Contains(item)) selection.Add(item);
        }

        public virtual void deselectAll() { checkWidget(); selection.Clear(); }
        public virtual void setSelection(TreeItem item) => setSelection(new[] { item });

        public virtual void setSelection(TreeItem[] items)
        {
            checkWidget();
            if (items == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            selection.Clear();
            if ((style & SWT.SINGLE) != 0 && items.Length > 1) return;
            foreach (var i in items)
                if (i != null && !i.isDisposed() && i.tree == this && !selection.Contains(i)) selection.Add(i);
        }

        public virtual TreeItem getTopItem() { checkWidget(); return topItem ?? (items.Count > 0 ? items[0] : null); }
        public virtual void setTopItem(TreeItem item) { checkWidget(); topItem = item; }
        public virtual void showItem(TreeItem item)
        {
            checkWidget();
            if (item == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            for (var p = item.parentItem; p != null; p = p.parentItem) p.expanded = true;
        }
        public virtual void showSelection() { checkWidget(); if (selection.Count > 0) showItem(selection[0]); }

        internal override Point preferredSize(int wHint, int hHint)
        {
            int w = 0;
            foreach (var c in columns) w += c.getWidth();
            var visible = visibleItems();
            if (columns.Count == 0)
                foreach (var i in visible) w = System.Math.Max(w, textSize(i.getText(), SWT.DEFAULT).x + 16 * (i.depth() + 1));
            return new Point(System.Math.Max(w, 64), System.Math.Max(visible.Count * getItemHeight() + getHeaderHeight(), 64));
        }

        public virtual void addSelectionListener(SelectionListener l) => addTypedListener(l, SWT.Selection, SWT.DefaultSelection);
        public virtual void addTreeListener(TreeListener l) => addTypedListener(l, SWT.Expand, SWT.Collapse);

        internal override void releaseChildren()
        {
            foreach (var i in items.ToArray()) if (!i.isDisposed()) i.dispose();
            foreach (var c in columns.ToArray()) if (!c.isDisposed()) c.dispose();
            base.releaseChildren();
        }
    }
}
