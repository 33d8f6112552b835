// Stand-in for org.eclipse.swt.widgets.TableItem (a Table row: per-column text/image/colours, checked state).
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public class TableItem : Item
    {
        internal readonly Table parent;
        internal readonly Cells cells = new Cells();
        private bool @checked, grayed;
        private Color background, foreground;
        private Font font;

        public TableItem(Table parent, int style) : this(parent, style, -1) { }

        public TableItem(Table parent, int style, int index) : base(parent, style)
        {
            this.parent = parent;
            parent.addItem(this, index);
        }

        public virtual Table getParent() { checkWidget(); return parent; }

        internal void clear()
        {
            for (int i = 0; i < System.Math.Max(1, parent.columns.Count); i++) { cells.setText(i, null); cells.setImage(i, null); }
            text = "";
            image = null;
            @checked = grayed = false;
        }

        public override string getText() => getText(0);
        public virtual string getText(int index) { checkWidget(); return cells.getText(index); }
        public override void setText(string text) => setText(0, text);

        public virtual void setText(int index, string text)
        {
            checkWidget();
            if (text == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            cells.setText(index, text);
            if (index == 0) this.text = text;
        }

        public virtual void setText(string[] strings)
        {
            checkWidget();
            if (strings == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            for (int i = 0; i < strings.Length; i++) if (strings[i] != null) setText(i, strings[i]);
        }

        public override Image getImage() => getImage(0);
        public virtual Image getImage(int index) { checkWidget(); return cells.getImage(index); }
        public override void setImage(Image image) => setImage(0, image);

        public virtual void setImage(int index, Image image)
        {
            checkWidget();
            if (image != null && image.isDisposed()) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            cells.setImage(index, image);
            if (index == 0) this.image = image;
        }

        public virtual bool getChecked() { checkWidget(); return (parent.style & SWT.CHECK) != 0 && @checked; }
        public virtual void setChecked(bool value) { checkWidget(); if ((parent.style & SWT.CHECK) != 0) @checked = value; }
        public virtual bool getGrayed() { checkWidget(); return (parent.style & SWT.CHECK) != 0 && grayed; }
        public virtual void setGrayed(bool value) { checkWidget(); if ((parent.style & SWT.CHECK) != 0) grayed = value; }

        public virtual void setBackground(Color color) { checkWidget(); background = color; }
        public virtual void setForeground(Color color) { checkWidget(); foreground = color; }
        public virtual void setFont(Font font) { checkWidget(); this.font = font; }

        /// <summary>Row bounds across the columns (column 0 when the table has none).</summary>
        public virtual Rectangle getBounds()
        {
            checkWidget();
            int row = parent.items.IndexOf(this) - parent.getTopIndex();
            int w = 0;
            foreach (var c in parent.columns) w += c.getWidth();
            if (parent.columns.Count == 0) w = parent.textSize(text, SWT.DEFAULT).x;
            return new Rectangle(0, parent.getHeaderHeight() + row * parent.getItemHeight(), w, parent.getItemHeight());
        }

        public virtual Rectangle getBounds(int index)
        {
            checkWidget();
            int row = parent.items.IndexOf(this) - parent.getTopIndex(), x = 0;
            if (parent.columns.Count == 0)
                return index == 0 ? getBounds() : new Rectangle(0, 0, 0, 0);
            if (index < 0 || index >= parent.columns.Count) return new Rectangle(0, 0, 0, 0);
            foreach (var o in parent.getColumnOrder())
            {
                if (o == index) break;
                x += parent.columns[o].getWidth();
            }
            return new Rectangle(x, parent.getHeaderHeight() + row * parent.getItemHeight(), parent.columns[index].getWidth(), parent.getItemHeight());
        }

        internal override void releaseParent() => parent.removeItem(this);
    }
}
