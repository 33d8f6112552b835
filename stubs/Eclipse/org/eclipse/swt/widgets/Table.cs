// Stand-in for org.eclipse.swt.widgets.Table (rows of TableItems under TableColumns, with selection and sorting state).
using System.Collections.Generic;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public class Table : Composite
    {
        internal readonly List<TableItem> items = new List<TableItem>();
        internal readonly List<TableColumn> columns = new List<TableColumn>();
        private readonly List<TableItem> selection = new List<TableItem>();
        private bool headerVisible, linesVisible;
        private int topIndex, itemHeight = -1;
        private int[] columnOrder;
        private TableColumn sortColumn;
        private int sortDirection;

        public Table(Composite parent, int style) : base(parent, checkBits(style | SWT.H_SCROLL | SWT.V_SCROLL, SWT.SINGLE, SWT.MULTI, 0, 0, 0, 0)) { }

        // ---- items ----
        internal void addItem(TableItem item, int index)
        {
            if (index == -1) items.Add(item);
            else
            {
                if (index < 0 || index > items.Count) SWT.error(SWT.ERROR_INVALID_RANGE);
                items.Insert(index, item);
            }
        }

        internal void removeItem(TableItem item)
        {
            items.Remove(item);
            selection.Remove(item);
        }

        public virtual TableItem getItem(int index)
        {
            checkWidget();
            if (index < 0 || index >= items.Count) SWT.error(SWT.ERROR_INVALID_RANGE);
            return items[index];
        }

        /// <summary>The row under the point, from the header height and the row height.</summary>
        public virtual TableItem getItem(Point point)
        {
            checkWidget();
            if (point == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            int row = (point.y - getHeaderHeight()) / getItemHeight() + topIndex;
            if (point.y < getHeaderHeight() || row < 0 || row >= items.Count) return null;
            return point.x >= 0 && point.x < System.Math.Max(width, 1) ? items[row] : null;
        }

        public virtual int getItemCount() { checkWidget(); return items.Count; }
        public virtual TableItem[] getItems() { checkWidget(); return items.ToArray(); }

        public virtual void setItemCount(int count)
        {
            checkWidget();
            count = System.Math.Max(0, count);
            while (items.Count > count) items[items.Count - 1].dispose();
            while (items.Count < count) new TableItem(this, SWT.NONE);
        }

        public virtual int indexOf(TableItem item)
        {
            checkWidget();
            if (item == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            return items.IndexOf(item);
        }

        public virtual int getItemHeight() { checkWidget(); return itemHeight > 0 ? itemHeight : new FontMetrics(getFont()).getHeight() + 4; }

        public virtual void remove(int index)
        {
            checkWidget();
            if (index < 0 || index >= items.Count) SWT.error(SWT.ERROR_INVALID_RANGE);
            items[index].dispose();
        }

        public virtual void removeAll()
        {
            checkWidget();
            foreach (var i in items.ToArray()) i.dispose();
            items.Clear();
            selection.Clear();
        }

        public virtual void clear(int index) { getItem(index).clear(); }
        public virtual void clearAll() { checkWidget(); foreach (var i in items) i.clear(); }

        // ---- columns ----
        internal void addColumn(TableColumn column, int index)
        {
            if (index == -1) index = columns.Count;
            if (index < 0 || index > columns.Count) SWT.error(SWT.ERROR_INVALID_RANGE);
            columns.Insert(index, column);
            if (columns.Count > 1) foreach (var i in items) i.cells.insertColumn(index);
            columnOrder = null;
        }

        internal void removeColumn(TableColumn column)
        {
            int index = columns.IndexOf(column);
            if (index < 0) return;
            columns.RemoveAt(index);
            foreach (var i in items) i.cells.removeColumn(index);
            if (sortColumn == column) sortColumn = null;
            columnOrder = null;
        }

        public virtual int getColumnCount() { checkWidget(); return columns.Count; }
        public virtual TableColumn[] getColumns() { checkWidget(); return columns.ToArray(); }

        public virtual int[] getColumnOrder()
        {
            checkWidget();
            if (columnOrder != null && columnOrder.Length == columns.Count) return (int[])columnOrder.Clone();
            var r = new int[columns.Count];
            for (int i = 0; i < r.Length; i++) r[i] = i;
            return r;
        }

        public virtual TableColumn getSortColumn() { checkWidget(); return sortColumn; }
        public virtual void setSortColumn(TableColumn column) { checkWidget(); sortColumn = column; }
        public virtual int getSortDirection() { checkWidget(); return sortDirection; }
        public virtual void setSortDirection(int direction)
        {
            checkWidget();
            if (direction == SWT.UP || direction == SWT.DOWN || direction == SWT.NONE) sortDirection = direction;
        }

        public virtual void setHeaderVisible(bool show) { checkWidget(); headerVisible = show; }
        public virtual int getHeaderHeight() { checkWidget(); return headerVisible ? new FontMetrics(getFont()).getHeight() + 8 : 0; }
        public virtual void setLinesVisible(bool show) { checkWidget(); linesVisible = show; }

        // ---- selection ----
        public virtual TableItem[] getSelection()
        {
            checkWidget();
            selection.Sort((a, b) => items.IndexOf(a).CompareTo(items.IndexOf(b)));
            return selection.ToArray();
        }

        public virtual int getSelectionCount() { checkWidget(); return selection.Count; }

        public virtual int getSelectionIndex()
        {
            checkWidget();
            int min = -1;
            foreach (var s in selection) { int i = items.IndexOf(s); if (min < 0 || i < min) min = i; }
            return min;
        }

        public virtual int[] getSelectionIndices()
        {
            checkWidget();
            var r = selection.ConvertAll(s => items.IndexOf(s));
            r.Sort();
            return r.ToArray();
        }

        public virtual void select(int index)
        {
            checkWidget();
            if (index < 0 || index >= items.Count) return;
            if ((style & SWT.SINGLE) != 0) selection.Clear();
            if (!selection.Contains(items[index])) selection.Add(items[index]);
        }

        public virtual void select(int[] indices)
        {
            checkWidget();
            if (indices == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            if ((style & SWT.SINGLE) != 0 && indices.Length > 1) return;
            foreach (var i in indices) select(i);
        }

        public virtual void deselectAll() { checkWidget(); selection.Clear(); }

        public virtual void setSelection(int index) { deselectAll(); select(index); }
        public virtual void setSelection(int[] indices) { deselectAll(); select(indices); }
        public virtual void setSelection(TableItem item) => setSelection(new[] { item });

        public virtual void setSelection(TableItem[] items)
        {
            checkWidget();
            if (items == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            deselectAll();
            if ((style & SWT.SINGLE) != 0 && items.Length > 1) return;
            foreach (var i in items)
                if (i != null && !i.isDisposed() && i.parent == this && !selection.Contains(i)) selection.Add(i);
        }

        public virtual int getTopIndex() { checkWidget(); return topIndex; }
        public virtual void setTopIndex(int index) { checkWidget(); topIndex = System.Math.Max(0, System.Math.Min(index, items.Count - 1)); }
        public virtual void showItem(TableItem item)
        {
            checkWidget();
            if (item == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            int i = items.IndexOf(item);
            if (i >= 0 && i < topIndex) topIndex = i;
        }
        public virtual void showSelection() { checkWidget(); if (selection.Count > 0) showItem(selection[0]); }

        internal override Point preferredSize(int wHint, int hHint)
        {
            int w = 0;
            foreach (var c in columns) w += c.getWidth();
            if (columns.Count == 0)
                foreach (var i in items) w = System.Math.Max(w, textSize(i.getText(), SWT.DEFAULT).x + 8);
            return new Point(System.Math.Max(w, 64), System.Math.Max(items.Count * getItemHeight() + getHeaderHeight(), 64));
        }

        public virtual void addSelectionListener(SelectionListener l) => addTypedListener(l, SWT.Selection, SWT.DefaultSelection);

        internal override void releaseChildren()
        {
            foreach (var i in items.ToArray()) if (!i.isDisposed()) i.dispose();
            foreach (var c in columns.ToArray()) if (!c.isDisposed()) c.dispose();
            base.releaseChildren();
        }
    }
}
