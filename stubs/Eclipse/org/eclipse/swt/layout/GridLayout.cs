// Stand-in for org.eclipse.swt.layout.GridLayout (places children in a grid of columns; a simplified version of
// SWT's algorithm: preferred cell sizes, spans, alignment and excess space given to grabbing columns/rows).
using System.Collections.Generic;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.layout
{
    public sealed class GridLayout : Layout
    {
        public int numColumns = 1, marginWidth = 5, marginHeight = 5, marginLeft, marginTop, marginRight, marginBottom,
            horizontalSpacing = 5, verticalSpacing = 5;
        public bool makeColumnsEqualWidth;

        public GridLayout() { }

        public GridLayout(int numColumns, bool makeColumnsEqualWidth)
        {
            this.numColumns = numColumns;
            this.makeColumnsEqualWidth = makeColumnsEqualWidth;
        }

        private sealed class Cell
        {
            public Control control;
            public GridData data;
            public int row, col, hSpan, vSpan, width, height;
        }

        private static int align(int a)
        {
            switch (a)
            {
                case SWT.CENTER: case GridData.CENTER: return GridData.CENTER;
                case SWT.RIGHT: case SWT.BOTTOM: case SWT.END: case GridData.END: return GridData.END;
                case SWT.FILL: return GridData.FILL;
                default: return GridData.BEGINNING;
            }
        }

        private List<Cell> place(Composite composite, bool flushCache, out int rows, out int cols)
        {
            cols = System.Math.Max(1, numColumns);
            var cells = new List<Cell>();
            var taken = new HashSet<long>();
            int r = 0, c = 0;
            foreach (var child in composite.getChildren())
            {
                var data = child.getLayoutData() as GridData ?? new GridData();
                if (data.exclude) continue;
                int hSpan = System.Math.Max(1, System.Math.Min(data.horizontalSpan, cols)), vSpan = System.Math.Max(1, data.verticalSpan);
                while (true)
                {
                    if (c + hSpan > cols) { r++; c = 0; }
                    bool free = true;
                    for (int k = 0; k < hSpan && free; k++) free = !taken.Contains(((long)r << 32) | (uint)(c + k));
                    if (free) break;
                    c++;
                }
                for (int i = 0; i < vSpan; i++)
                    for (int k = 0; k < hSpan; k++) taken.Add(((long)(r + i) << 32) | (uint)(c + k));
                var size = child.computeSize(data.widthHint, data.heightHint, flushCache);
                cells.Add(new Cell
                {
                    control = child, data = data, row = r, col = c, hSpan = hSpan, vSpan = vSpan,
                    width = System.Math.Max(size.x, data.minimumWidth) + data.horizontalIndent,
                    height = System.Math.Max(size.y, data.minimumHeight) + data.verticalIndent
                });
                c += hSpan;
            }
            rows = 0;
            foreach (var cell in cells) rows = System.Math.Max(rows, cell.row + cell.vSpan);
            return cells;
        }

        /// <summary>Sizes of columns (or rows): span-1 cells first, then spanning cells widen the last grabbing
        /// (or last) column they cover.</summary>
        private static int[] measure(List<Cell> cells, int count, bool horizontal, int spacing, out bool[] grab)
        {
            var sizes = new int[count];
            grab = new bool[count];
            foreach (var cell in cells)
            {
                int start = horizontal ? cell.col : cell.row, span = horizontal ? cell.hSpan : cell.vSpan;
                bool g = horizontal ? cell.data.grabExcessHorizontalSpace : cell.data.grabExcessVerticalSpace;
                if (span == 1)
                {
                    sizes[start] = System.Math.Max(sizes[start], horizontal ? cell.width : cell.height);
                    if (g) grab[start] = true;
                }
            }
            foreach (var cell in cells)
            {
                int start = horizontal ? cell.col : cell.row, span = horizontal ? cell.hSpan : cell.vSpan;
                if (span == 1) continue;
                bool g = horizontal ? cell.data.grabExcessHorizontalSpace : cell.data.grabExcessVerticalSpace;
                int have = (span - 1) * spacing, target = start + span - 1;
                for (int i = start; i < start + span && i < count; i++)
                {
                    have += sizes[i];
                    if (grab[i]) target = i;
                }
                if (g && !System.Array.Exists(grab, x => x)) grab[target] = true;
                int need = horizontal ? cell.width : cell.height;
                if (need > have && target < count) sizes[target] += need - have;
            }
            return sizes;
        }

        private static int total(int[] sizes, int spacing)
        {
            int t = 0;
            foreach (var s in sizes) t += s;
            return t + System.Math.Max(0, sizes.Length - 1) * spacing;
        }

        private static void distribute(int[] sizes, bool[] grab, int available)
        {
            int grabbing = 0;
            foreach (var g in grab) if (g) grabbing++;
            if (grabbing == 0) return;
            int extra = available, share, last = -1;
            for (int i = 0; i < sizes.Length; i++) if (grab[i]) last = i;
            share = extra / grabbing;
            for (int i = 0; i < sizes.Length; i++)
                if (grab[i]) sizes[i] = System.Math.Max(0, sizes[i] + share + (i == last ? extra - share * grabbing : 0));
        }

        protected internal override Point computeSize(Composite composite, int wHint, int hHint, bool flushCache)
        {
            var cells = place(composite, flushCache, out int rows, out int cols);
            var widths = measure(cells, cols, true, horizontalSpacing, out _);
            if (makeColumnsEqualWidth) equalize(widths);
            var heights = measure(cells, rows, false, verticalSpacing, out _);
            int w = total(widths, horizontalSpacing) + marginLeft + marginRight + 2 * marginWidth;
            int h = total(heights, verticalSpacing) + marginTop + marginBottom + 2 * marginHeight;
            return new Point(wHint != SWT.DEFAULT ? wHint : w, hHint != SWT.DEFAULT ? hHint : h);
        }

        private static void equalize(int[] sizes)
        {
            int max = 0;
            foreach (var s in sizes) max = System.Math.Max(max, s);
            for (int i = 0; i < sizes.Length; i++) sizes[i] = max;
        }

        protected internal override void layout(Composite composite, bool flushCache)
        {
            var area = composite.getClientArea();
            var cells = place(composite, flushCache, out int rows, out int cols);
            var widths = measure(cells, cols, true, horizontalSpacing, out var grabCols);
            var heights = measure(cells, rows, false, verticalSpacing, out var grabRows);
            int left = area.x + marginLeft + marginWidth, top = area.y + marginTop + marginHeight;
            int availW = area.width - marginLeft - marginRight - 2 * marginWidth;
            int availH = area.height - marginTop - marginBottom - 2 * marginHeight;
            if (makeColumnsEqualWidth)
            {
                int each = cols > 0 ? System.Math.Max(0, (availW - (cols - 1) * horizontalSpacing) / cols) : 0;
                for (int i = 0; i < cols; i++) widths[i] = each;
            }
            else distribute(widths, grabCols, availW - total(widths, horizontalSpacing));
            distribute(heights, grabRows, availH - total(heights, verticalSpacing));
            foreach (var cell in cells)
            {
                int x = left, y = top, cw = (cell.hSpan - 1) * horizontalSpacing, ch = (cell.vSpan - 1) * verticalSpacing;
                for (int i = 0; i < cell.col; i++) x += widths[i] + horizontalSpacing;
                for (int i = 0; i < cell.row; i++) y += heights[i] + verticalSpacing;
                for (int i = cell.col; i < cell.col + cell.hSpan; i++) cw += widths[i];
                for (int i = cell.row; i < cell.row + cell.vSpan && i < rows; i++) ch += heights[i];
                x += cell.data.horizontalIndent; cw -= cell.data.horizontalIndent;
                y += cell.data.verticalIndent; ch -= cell.data.verticalIndent;
                int w = System.Math.Min(cell.width - cell.data.horizontalIndent, cw), h = System.Math.Min(cell.height - cell.data.verticalIndent, ch);
                switch (align(cell.data.horizontalAlignment))
                {
                    case GridData.CENTER: x += System.Math.Max(0, (cw - w) / 2); break;
                    case GridData.END: x += System.Math.Max(0, cw - w); break;
                    case GridData.FILL: w = cw; break;
                }
                switch (align(cell.data.verticalAlignment))
                {
                    case GridData.CENTER: y += System.Math.Max(0, (ch - h) / 2); break;
                    case GridData.END: y += System.Math.Max(0, ch - h); break;
                    case GridData.FILL: h = ch; break;
                }
                cell.control.setBounds(x, y, System.Math.Max(0, w), System.Math.Max(0, h));
            }
        }

        public override string toString() =>
            "GridLayout {numColumns=" + numColumns + " makeColumnsEqualWidth=" + makeColumnsEqualWidth + " marginWidth=" + marginWidth +
            " marginHeight=" + marginHeight + " horizontalSpacing=" + horizontalSpacing + " verticalSpacing=" + verticalSpacing + "}";
    }
}
