// Stand-in for org.eclipse.nebula.widgets.grid.Grid (Nebula widgets): a grid of items with columns and per-item heights, drawn by itself
using org.eclipse.swt;
using System.Collections.Generic;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.nebula.widgets.grid
{
    public class Grid : Canvas
    {
        internal readonly List<GridItem> items = new List<GridItem>();
        internal readonly List<GridColumn> columns = new List<GridColumn>();
        private readonly List<GridItem> selection = new List<GridItem>();
        private int itemHeight;
        private bool linesVisible;
        private int topIndex;
        private GridItem focusItem;

        public Grid(Composite parent, int style) : base(parent, style)
        {
            itemHeight = new FontMetrics(getFont()).getHeight() + 3;
        }

        public virtual int getItemHeight() => itemHeight;

        public virtual void setItemHeight(int height)
        {
            if (height < 1) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            itemHeight = height;
            redraw();
        }

        public virtual void setLinesVisible(bool linesVisible)
        {
            this.linesVisible = linesVisible;
            redraw();
        }

        public virtual int getItemCount() => items.Count;

        /// <summary>Adds blank items or disposes items from the end until there are count.</summary>
        public virtual void setItemCount(int count)
        {
            while (items.Count > count) items[items.Count - 1].dispose();
            while (items.Count < count) new GridItem(this, SWT.NONE);
        }

        public virtual GridItem[] getItems() => items.ToArray();

        public virtual GridItem getItem(int index)
        {
            if (index < 0 || index >= items.Count) SWT.error(SWT.ERROR_INVALID_RANGE);
            return items[index];
        }

        /// <summary>The item at the point (client coordinates, from the top item down), or null.</summary>
        public virtual GridItem getItem(Point point)
        {
            int y = 0;
            for (int i = topIndex; i < items.Count; i++)
            {
                int h = items[i].getHeight();
                if (point.y >= y && point.y < y + h) return items[i];
                y += h;
            }
            return null;
        }

        public virtual int indexOf(GridItem item) => items.IndexOf(item);

        internal void addItem(GridItem item, int index)
        {
            if (index < 0 || index > items.Count) items.Add(item);
            else items.Insert(index, item);
            redraw();
        }

        internal void removeItem(GridItem item)
        {
            items.Remove(item);
            selection.Remove(item);
            if (focusItem == item) focusItem = null;
            redraw();
        }

        public virtual void remove(int index) => getItem(index).dispose();

        public virtual void clear(int index, bool allChildren) => getItem(index).clear();

        public virtual void clearAll(bool allChildren)
        {
            foreach (GridItem item in items) item.clear();
        }

        public virtual int getSelectionIndex() => selection.Count == 0 ? -1 : items.IndexOf(selection[0]);

        public virtual void select(int index)
        {
            if (index < 0 || index >= items.Count) return;
            if ((getStyle() & SWT.MULTI) == 0) selection.Clear();
            if (!selection.Contains(items[index])) selection.Add(items[index]);
            redraw();
        }

        public virtual void setSelection(int index)
        {
            selection.Clear();
            select(index);
            if (index >= 0 && index < items.Count) showItem(items[index]);
        }

        public virtual void setFocusItem(GridItem item) { focusItem = item; }

        public virtual int getTopIndex() => topIndex;

        public virtual void setTopIndex(int index)
        {
            topIndex = global::System.Math.Max(0, global::System.Math.Min(index, items.Count - 1));
            redraw();
        }

        /// <summary>Scrolls so that the item is within the visible rows.</summary>
        public virtual void showItem(GridItem item)
        {
            int index = items.IndexOf(item);
            if (index < 0) return;
            if (index < topIndex) { setTopIndex(index); return; }
            int visibleHeight = getClientArea().height, y = 0;
            for (int i = topIndex; i <= index; i++) y += items[i].getHeight();
            while (y > visibleHeight && topIndex < index) y -= items[topIndex++].getHeight();
            redraw();
        }

        public virtual void addSelectionListener(org.eclipse.swt.events.SelectionListener listener) =>
            addListener(SWT.Selection, new TypedListener(listener));

        public override Point computeSize(int wHint, int hHint, bool changed)
        {
            int width = 0, height = 0;
            foreach (GridColumn c in columns) width += c.getWidth();
            foreach (GridItem item in items) height += item.getHeight();
            return new Point(wHint == SWT.DEFAULT ? width : wHint, hHint == SWT.DEFAULT ? height : hHint);
        }

        /// <summary>The bounds of an item's cell in client coordinates.</summary>
        internal Rectangle getCellBounds(GridItem item, int column)
        {
            int y = 0;
            for (int i = topIndex; i < items.Count && items[i] != item; i++) y += items[i].getHeight();
            int x = 0;
            for (int c = 0; c < column && c < columns.Count; c++) x += columns[c].getWidth();
            int width = column < columns.Count ? columns[column].getWidth() : getClientArea().width;
            return new Rectangle(x, y, width, item.getHeight());
        }
    }
}
