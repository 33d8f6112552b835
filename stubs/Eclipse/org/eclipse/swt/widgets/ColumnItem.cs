// Helper of the SWT stand-in (no SWT counterpart): what a TableColumn and a TreeColumn share (header width, alignment,
// resizing and tool tip of a column of their parent P, and pack over the parent's rows).
using System.Collections.Generic;
using org.eclipse.swt.events;

namespace org.eclipse.swt.widgets
{
    public abstract class ColumnItem<P> : Item where P : Composite
    {
        internal readonly P parent;
        private int width, alignment;
        private bool resizable = true, moveable;
        private string toolTipText;

        internal ColumnItem(P parent, int style) : base(parent, checkBits(style, SWT.LEFT, SWT.CENTER, SWT.RIGHT, 0, 0, 0))
        {
            this.parent = parent;
            alignment = this.style & (SWT.LEFT | SWT.CENTER | SWT.RIGHT);
        }

        /// <summary>The column's place among the parent's columns and the cells of the parent's rows.</summary>
        internal abstract int columnIndex();
        internal abstract IEnumerable<Cells> rows();

        public virtual P getParent() { checkWidget(); return parent; }
        public virtual int getWidth() { checkWidget(); return width; }

        /// <summary>Sets the width; a change sends Resize to the column's listeners.</summary>
        public virtual void setWidth(int width)
        {
            checkWidget();
            if (width < 0 || width == this.width) return;
            this.width = width;
            sendEvent(SWT.Resize);
        }

        public virtual void setAlignment(int alignment)
        {
            checkWidget();
            if ((alignment & (SWT.LEFT | SWT.RIGHT | SWT.CENTER)) != 0) this.alignment = alignment & (SWT.LEFT | SWT.RIGHT | SWT.CENTER);
        }

        public virtual bool getResizable() { checkWidget(); return resizable; }
        public virtual void setResizable(bool resizable) { checkWidget(); this.resizable = resizable; }
        public virtual void setMoveable(bool moveable) { checkWidget(); this.moveable = moveable; }
        public virtual void setToolTipText(string text) { checkWidget(); toolTipText = text; }

        /// <summary>Widest of the header and the cells of this column.</summary>
        public virtual void pack()
        {
            checkWidget();
            int index = columnIndex();
            int w = parent.textSize(text, SWT.DEFAULT).x + (image != null ? image.getBounds().width + 4 : 0);
            foreach (var cells in rows())
            {
                var img = cells.getImage(index);
                w = System.Math.Max(w, parent.textSize(cells.getText(index), SWT.DEFAULT).x + (img != null ? img.getBounds().width + 4 : 0));
            }
            setWidth(w + 12);
        }

        public virtual void addSelectionListener(SelectionListener l) => addTypedListener(l, SWT.Selection, SWT.DefaultSelection);
    }
}
