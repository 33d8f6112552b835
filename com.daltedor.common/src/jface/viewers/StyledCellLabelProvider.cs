using com.daltedor.common.jface.viewers.@internal;
using org.eclipse.jface.viewers;
using org.eclipse.swt;
using org.eclipse.swt.custom;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace com.daltedor.common.jface.viewers
{
    /// <summary>
    /// Table label provider of a tree viewer that draws chosen columns itself: update(element, column) puts the
    /// subclass' text and image (ITableLabelProvider) into the tree item, and the owner-draw columns
    /// (setOwnerDrawEnabled; -1 turns owner drawing on for the tree) are painted with the cell's style ranges and
    /// image offset (JFaceHelpers). Styles: COLORS_ON_SELECTION keeps style colours on selected rows, NO_FOCUS draws
    /// no focus frame.
    /// </summary>
    public abstract class StyledCellLabelProvider : java.lang.Object, IBaseLabelProvider
    {
        public const int COLORS_ON_SELECTION = 1;
        // SWT's event detail bits of EraseItem/PaintItem.
        private const int DetailSelected = 1 << 1, DetailFocused = 1 << 2, DetailForeground = 1 << 4;
        public const int NO_FOCUS = 1 << 1;

        private readonly int _style;
        private readonly IViewerEx _viewer;
        private readonly java.util.HashSet _ownerDrawColumns = new java.util.HashSet();
        private bool _ownerDraw;
        private Tree _tree;
        private Listener _listener;

        protected StyledCellLabelProvider(int style, IViewerEx viewer)
        {
            _style = style;
            _viewer = viewer;
        }

        public virtual void setOwnerDrawEnabled(int column, bool enabled)
        {
            if (column < 0)
                _ownerDraw = enabled;
            else if (enabled)
                _ownerDrawColumns.add(java.lang.Integer.valueOf(column));
            else
                _ownerDrawColumns.remove(java.lang.Integer.valueOf(column));
        }

        public virtual bool isOwnerDrawEnabled(int column)
        {
            return _ownerDraw && _ownerDrawColumns.contains(java.lang.Integer.valueOf(column));
        }

        /// <summary>Puts the element's text and image for the column into its tree item.</summary>
        public virtual void update(object element, int column)
        {
            TreeItem item = _viewer.findControlItem(element);
            if (item == null || item.isDisposed()) return;
            hook(item.getParent());
            ITableLabelProvider labels = this as ITableLabelProvider;
            if (labels == null) return;
            item.setText(column, labels.getColumnText(element, column) ?? "");
            item.setImage(column, labels.getColumnImage(element, column));
        }

        public virtual void dispose()
        {
            if (_tree != null && !_tree.isDisposed())
            {
                _tree.removeListener(SWT.EraseItem, _listener);
                _tree.removeListener(SWT.PaintItem, _listener);
            }
            _tree = null;
        }

        private void hook(Tree tree)
        {
            if (_tree == tree || !_ownerDraw) return;
            dispose();
            _tree = tree;
            _listener = new PaintListener(this);
            tree.addListener(SWT.EraseItem, _listener);
            tree.addListener(SWT.PaintItem, _listener);
        }

        private void onEvent(Event @event)
        {
            TreeItem item = (TreeItem)@event.item;
            if (!isOwnerDrawEnabled(@event.index)) return;
            if (@event.type == SWT.EraseItem)
            {
                // The text and image are drawn in PaintItem; the native drawing paints background and selection.
                @event.detail &= ~DetailForeground;
                if ((_style & NO_FOCUS) != 0) @event.detail &= ~DetailFocused;
                return;
            }
            paint(@event, item);
        }

        private void paint(Event @event, TreeItem item)
        {
            GC gc = @event.gc;
            Rectangle bounds = item.getBounds(@event.index);
            int x = bounds.x;
            Image image = item.getImage(@event.index);
            if (image != null)
            {
                Rectangle imageBounds = image.getBounds();
                int offset = JFaceHelpers.getImageOffset(item, @event.index);
                gc.drawImage(image, x + offset, bounds.y + System.Math.Max(0, (bounds.height - imageBounds.height) / 2));
                x += imageBounds.width + offset + 2;
            }
            string text = item.getText(@event.index);
            if (string.IsNullOrEmpty(text)) return;
            bool selected = (@event.detail & DetailSelected) != 0;
            TextLayout layout = new TextLayout(item.getDisplay());
            try
            {
                layout.setText(text);
                layout.setFont(item.getFont(@event.index));
                StyleRange[] ranges = JFaceHelpers.getStyleRanges(item, @event.index);
                if (ranges != null)
                {
                    foreach (StyleRange range in ranges)
                    {
                        if (range == null || range.start < 0 || range.start >= text.Length) continue;
                        TextStyle style = range;
                        if (selected && (_style & COLORS_ON_SELECTION) == 0)
                        {
                            style = (TextStyle)range.clone();
                            style.foreground = null;
                            style.background = null;
                        }
                        layout.setStyle(style, range.start, System.Math.Min(text.Length, range.start + range.length) - 1);
                    }
                }
                gc.setForeground(selected ? item.getDisplay().getSystemColor(SWT.COLOR_LIST_SELECTION_TEXT) : item.getForeground(@event.index));
                Rectangle textBounds = layout.getBounds();
                layout.draw(gc, x, bounds.y + System.Math.Max(0, (bounds.height - textBounds.height) / 2));
            }
            finally
            {
                layout.dispose();
            }
        }

        public virtual void addListener(ILabelProviderListener listener)
        {
        }

        public virtual void removeListener(ILabelProviderListener listener)
        {
        }

        public virtual bool isLabelProperty(object element, string property)
        {
            return false;
        }

        private sealed class PaintListener : java.lang.Object, Listener
        {
            private readonly StyledCellLabelProvider _owner;

            internal PaintListener(StyledCellLabelProvider owner) => _owner = owner;

            public void handleEvent(Event @event) => _owner.onEvent(@event);
        }
    }
}
