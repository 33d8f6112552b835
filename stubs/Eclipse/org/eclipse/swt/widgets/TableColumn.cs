// Stand-in for org.eclipse.swt.widgets.TableColumn (header text/image, width and alignment of a Table column).
using org.eclipse.swt.events;

namespace org.eclipse.swt.widgets
{
    public class TableColumn : Item
    {
        private readonly Table parent;
        private int width, alignment;
        private bool resizable = true;
        private string toolTipText;

        public TableColumn(Table parent, int style) : this(parent, style, -1) { }

        public TableColumn(Table parent, int style, int index) : base(parent, checkBits(style, SWT.LEFT, SWT.CENTER, SWT.RIGHT, 0, 0, 0))
        {
            this.parent = parent;
            alignment = this.style & (SWT.LEFT | SWT.CENTER | SWT.RIGHT);
            parent.addColumn(this, index);
        }

        public virtual Table getParent() { checkWidget(); return parent; }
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

        public virtual void setResizable(bool resizable) { checkWidget(); this.resizable = resizable; }
        public virtual void setToolTipText(string text) { checkWidget(); toolTipText = text; }

        /// <summary>Widest of the header and the cells of this column.</summary>
        public virtual void pack()
        {
            checkWidget();
            int index = parent.columns.IndexOf(this);
            int w = parent.textSize(text, SWT.DEFAULT).x + (image != null ? image.getBounds().width + 4 : 0);
            foreach (var item in parent.items)
            {
                var img = item.cells.getImage(index);
                w = System.Math.Max(w, parent.textSize(item.cells.getText(index), SWT.DEFAULT).x + (img != null ? img.getBounds().width + 4 : 0));
            }
            setWidth(w + 12);
        }

        public virtual void addSelectionListener(SelectionListener l) => addTypedListener(l, SWT.Selection, SWT.DefaultSelection);

        internal override void releaseParent() => parent.removeColumn(this);
    }
}
